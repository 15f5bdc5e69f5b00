// A plain stand-in for the Unity engine's UI, not Unity itself: each part keeps its state for the scripts
// and the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {
	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}

	public class Text : Behaviour {
		public string text = "";
		public TextGenerator cachedTextGenerator => new TextGenerator(text);
	}

	public class TextGenerator {
		public int characterCount;
		public List<string> lines;

		public TextGenerator(string text) {
			characterCount = text.Length;
			// Lines are split only at newline characters, with no wrapping to the width, unlike
			// Unity's generator.
			lines = text.Split('\n').ToList();
		}
	}

	public class InputField : Behaviour {
		public string text = "";
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Scrollbar : Behaviour {
		float valuefield;
		public float size;
		public int numberOfSteps;

		public float value {
			get => valuefield;
			set => valuefield = Math.Clamp(value, 0, 1);
		}
	}

	public class ScrollRect : Behaviour {
		public RectTransform content;
	}

	public class Image : Behaviour {
		float fill = 1;

		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp(value, 0, 1);
		}
	}

	public class RawImage : Behaviour {
		public Texture texture;
		[NonSerialized] Material materialfield;

		public Material material => materialfield ??= new Material();
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour {
	}
}
