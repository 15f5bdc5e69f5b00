// A plain stand-in for the Unity engine's textures and camera, not Unity itself. Pixels run from the bottom
// row up, as in Unity, and PNG files from the top down, so a picture is saved the right way up.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {
	public class Texture : Object {
		public int width, height;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
		public Color[] GetPixels() => (Color[])pixels.Clone();

		public void Apply() {
		}

		/// <summary>Where the i-th pixel of the file, from the top, stands in pixels.</summary>
		int stored(int i) => (height - 1 - i / width) * width + i % width;

		public byte[] EncodeToPNG() {
			var bytes = new byte[pixels.Length * 4];
			for (int i = 0; i < pixels.Length; i++) {
				Color c = pixels[stored(i)];
				float[] channels = { c.r, c.g, c.b, c.a };
				for (int k = 0; k < 4; k++) {
					bytes[i * 4 + k] = (byte)MathF.Round(Math.Clamp(channels[k], 0, 1) * 255);
				}
			}
			var png = new MemoryStream();
			new ImageWriter().WritePng(bytes, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}

		/// <summary>Takes the image's size and pixels.</summary>
		public bool LoadImage(byte[] data) {
			ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			width = image.Width;
			height = image.Height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) {
				byte[] d = image.Data;
				pixels[stored(i)] = new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f);
			}
			return true;
		}
	}

	/// <summary>The device's camera: its frames are the picture in the file UNITY_WEBCAM_IMAGE names, else blank.</summary>
	public class WebCamTexture : Texture {
		Texture2D frame = new Texture2D(16, 16);

		public WebCamTexture() {
			width = height = 16;
		}

		public void Play() {
			string file = Environment.GetEnvironmentVariable("UNITY_WEBCAM_IMAGE");
			if (File.Exists(file)) {
				frame.LoadImage(File.ReadAllBytes(file));
			}
			width = frame.width;
			height = frame.height;
		}

		public Color[] GetPixels() => frame.GetPixels();
	}
}
