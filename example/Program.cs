// The host's part, which Unity's player does on a device: builds the app's scene from the real scripts,
// runs its frames about 30 times a second and takes taps and typing from standard input, a command a line.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene once, then turns each line of input into taps, typing and other changes on what
/// is on screen; Main runs the frames and hands it one command at a time.
/// </summary>
public class Pda {
	/// <summary>
	/// Game time before which Main takes no new command; the "wait" command sets it, and Main keeps
	/// running frames until it is reached even after input has ended.
	/// </summary>
	public float waituntil;
	/// <summary>
	/// The mainhud's scrolltop, which the "scroll" command moves directly.
	/// </summary>
	readonly Scrollbar scrollbar;
	/// <summary>
	/// Kept only so that show can print its position.
	/// </summary>
	readonly GameObject player;

	/// <summary>The scene: objects are named after the fields that hold them; art is left blank.</summary>
	public Pda() {
		// Each object joins PlayerLoop.objects when made, and a script added to a live object gets
		// Awake at once, before its children or wiring exist; Start comes on the first frame,
		// after wire has filled its fields.
		GameObject bootup = add("bootup", null, typeof(Canvas), typeof(bootupscript));
		add("bootbutton", bootup, typeof(Button));
		GameObject pdaimage = add("PDAimage", bootup, typeof(Image), typeof(CanvasGroup));
		add("circularbooter", pdaimage, typeof(Image));
		add("percentage", pdaimage, typeof(Text));
		add("creditsimage", bootup, typeof(Image), typeof(CanvasGroup));
		add("hasagreed", bootup, typeof(Toggle));
		GameObject setup = add("setup", bootup, typeof(CanvasGroup));
		// Alpha 0 keeps setup and everything below it out of screen() and show until a script
		// raises it.
		setup.GetComponent<CanvasGroup>().alpha = 0;
		add("codetext", setup, typeof(Text));

		GameObject mainhud = add("mainhud", null, typeof(Canvas), typeof(sliders));
		mainhud.tag = "mainhud";
		add("loadingbar", mainhud, typeof(Image));
		add("wifibar", mainhud, typeof(Image));
		// A second object named codetext: wire searches below a script's own root first, so
		// scripts under bootup and under mainhud each get their own.
		add("codetext", mainhud, typeof(Text));
		scrollbar = add("scrolltop", mainhud, typeof(Scrollbar)).GetComponent<Scrollbar>();
		add("factoryresetimage", mainhud, typeof(CanvasGroup)).GetComponent<CanvasGroup>().alpha = 0;
		GameObject addpagesifnonescreen = add("addpagesifnonescreen", mainhud, typeof(CanvasGroup), typeof(additall));
		addpagesifnonescreen.GetComponent<CanvasGroup>().alpha = 0;
		GameObject addhud = add("addhud", null, typeof(Canvas), typeof(additall));
		addhud.GetComponent<Canvas>().enabled = false;
		// The same four buttons go under both menus; "tap" tells them apart only by their order on
		// screen.
		foreach (GameObject menu in new[] { addpagesifnonescreen, addhud }) {
			foreach (string button in new[] { "pings1", "databank1", "connect", "photobutton" }) {
				add(button, menu, typeof(Button));
			}
		}

		// A prefab is never live, so its scripts get no Awake, Start or Update and screen() skips
		// it; only the copies made further down take part.
		GameObject inventory = prefab("inventory", typeof(Canvas), typeof(inventorycode));
		add("addstuff", inventory, typeof(InputField));
		add("backpack", inventory, typeof(Toggle));
		add("apps", inventory, typeof(Toggle));
		add("switchbetween", inventory, typeof(Toggle)).GetComponent<Toggle>().isOn = true;
		add("image", inventory, typeof(Image), typeof(CanvasGroup));
		add("button", inventory, typeof(Button), typeof(CanvasGroup));
		for (int slot = 1; slot <= 32; slot++) {
			add("slot" + slot, inventory, typeof(Text));
		}
		add("contentimage", add("checklist", inventory), typeof(Image));
		// Tagged so that a script can find it with FindWithTag, which returns only live objects,
		// so it is found in the copy and never in this prefab.
		add("checklisteditor", inventory, typeof(InputField)).tag = "thething";
		GameObject generictoggle = prefab("generictoggle", typeof(Toggle), typeof(togglescript));
		add("thistext", generictoggle, typeof(Text));

		GameObject phototab = prefab("phototab1", typeof(Canvas), typeof(photoscript));
		add("rawimage", phototab, typeof(RawImage));
		add("photosdisplay", phototab);
		add("scroller", phototab, typeof(Scrollbar));
		// No object is named thiscanvas, so wire would leave this field null; it is set by hand
		// before wiring and wire keeps it, since it fills only null fields.
		phototab.GetComponent<photoscript>().thiscanvas = phototab.GetComponent<Canvas>();
		GameObject photo = prefab("photo", typeof(RawImage), typeof(photoprefab));
		add("photoname", photo, typeof(Text));
		photo.GetComponent<photoprefab>().thisprefab = photo.GetComponent<RawImage>();

		GameObject databanks = prefab("databanks", typeof(Canvas));
		GameObject pingsmaps = prefab("pingsmaps", typeof(Canvas));

		GameObject connector = prefab("connector", typeof(Canvas), typeof(PDAchat), typeof(PDAconnect));
		add("background", connector, typeof(Image)).tag = "network";
		GameObject chattext = add("chattext", connector, typeof(Text));
		add("usernameinput", connector, typeof(InputField));
		add("messageinput", connector, typeof(InputField));
		add("nameinput", connector, typeof(InputField)).tag = "nameinput";
		add("passwordinput", connector, typeof(InputField)).tag = "passwordinput";
		add("servers", connector).tag = "clientstuff";
		GameObject templates = add("templates", connector, typeof(CanvasGroup));
		// Hidden by alpha 0, so the server template under it is never tappable or shown; only
		// copies placed elsewhere appear.
		templates.GetComponent<CanvasGroup>().alpha = 0;
		GameObject serverprefab = add("serverprefab", templates, typeof(Button), typeof(Serverbutton));
		serverprefab.tag = "serverprefab";
		add("servername", serverprefab, typeof(Text));
		add("serverinfo", serverprefab, typeof(Text));
		add("serverstuff", connector, typeof(CanvasGroup));
		add("scrollerpic", connector);
		add("scroller", connector, typeof(ScrollRect));
		GameObject databankarticles = add("databankarticles", connector, typeof(CanvasGroup));
		databankarticles.GetComponent<CanvasGroup>().alpha = 0;
		add("content", databankarticles, typeof(Image));
		GameObject databankbuttons = prefab("databankbuttons", typeof(Button), typeof(Connectbutton));
		add("thistext", databankbuttons, typeof(Text));
		PDAchat chat = connector.GetComponent<PDAchat>();
		// text and net match no object's name, so wire could not fill them.
		chat.text = chattext.GetComponent<RectTransform>();
		chat.net = connector.GetComponent<PDAconnect>();

		// Both menus point at the same canvas, scrollbar and pages.
		foreach (additall menu in new[] { addpagesifnonescreen, addhud }.Select(g => g.GetComponent<additall>())) {
			menu.thiscanvas = addhud.GetComponent<Canvas>();
			menu.scrolltop = scrollbar;
			menu.pingscanvas = pingsmaps;
			menu.photos = phototab;
			menu.databank = databanks;
			menu.connect1 = connector;
		}
		sliders hud = mainhud.GetComponent<sliders>();
		hud.databank = databanks;
		hud.pings = pingsmaps;
		hud.photos = phototab;
		hud.connect = connector;
		// Runs after the hand-set fields, which it keeps; prefab roots are wired too, so the
		// copies made next start with these references, remapped to the copies where they point
		// inside the page.
		foreach (GameObject root in PlayerLoop.objects.Where(g => g.transform.parent == null).ToList()) {
			wire(root);
		}
		// The copies are live roots, so their scripts get Awake at once and Start on the next
		// frame, while the prefabs stay behind as untouched templates.
		hud.listofpages.AddRange(new[] { inventory, databanks, pingsmaps, phototab }.Select(g => UnityEngine.Object.Instantiate(g)));
		// Added after wiring, so no field of its scripts is filled by name.
		player = add("player", null, typeof(CharacterController), typeof(SimpleController));
	}

	static GameObject prefab(string name, params Type[] components) {
		var g = new GameObject(name) { isPrefab = true };
		return add(g, components);
	}

	static GameObject add(string name, GameObject parent, params Type[] components) {
		var g = new GameObject(name);
		// The parent is set before any component is added, so AddComponent's live check already
		// sees a prefab ancestor and sends no Awake.
		g.transform.parent = parent?.transform;
		return add(g, components);
	}

	static GameObject add(GameObject g, Type[] components) {
		foreach (Type type in components) {
			g.AddComponent(type);
		}
		return g;
	}

	/// <summary>Fills each script's empty fields with the object of that name below the script's root, else at the top.</summary>
	static void wire(GameObject root) {
		// Looks at every script below the root, parents first, and only at its public fields,
		// since GetFields is called without flags.
		foreach (MonoBehaviour script in root.hierarchy().SelectMany(g => g.GetComponents<MonoBehaviour>())) {
			foreach (FieldInfo f in script.GetType().GetFields().Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && f.GetValue(script) == null)) {
				// For example, sliders on mainhud has a field codetext: mainhud's own Text is
				// found first, ahead of the one under setup; a name found nowhere leaves null.
				GameObject g = root.hierarchy().FirstOrDefault(h => h.name == f.Name) ?? PlayerLoop.objects.FirstOrDefault(h => h.name == f.Name && h.transform.parent == null);
				// A GameObject field takes the object itself; any other field takes that object's
				// first component of the field's type, or null if it has none.
				f.SetValue(script, g == null || f.FieldType == typeof(GameObject) ? g : g.GetComponent(f.FieldType));
			}
		}
	}

	/// <summary>Under an enabled Canvas and under no CanvasGroup whose alpha is 0.</summary>
	static bool onscreen(GameObject g) {
		bool canvas = false;
		// Walks up to the root: one disabled Canvas or zero-alpha CanvasGroup anywhere above hides
		// the object, and at least one Canvas is needed, so a canvasless tree such as the player
		// never counts.
		for (Transform t = g.transform; t != null; t = t.parent) {
			Canvas c = t.gameObject.GetComponent<Canvas>();
			CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
			if (c != null && !c.enabled || group != null && group.alpha == 0) {
				return false;
			}
			canvas |= c != null;
		}
		return canvas;
	}

	static GameObject[] screen() {
		// Only live roots are searched, so prefabs and destroyed objects are skipped; the order,
		// roots as made and then parents first, is the order "tap" counts in.
		return PlayerLoop.objects.Where(g => g.transform.parent == null && g.live).SelectMany(g => g.hierarchy()).Where(onscreen).ToArray();
	}

	static T named<T>(string name) {
		GameObject g = screen().FirstOrDefault(h => h.name == name && h.GetComponent<T>() != null);
		// The exception is caught in run and reported as a "cannot" line.
		return g == null ? throw new Exception("no " + typeof(T).Name + " named " + name + " on screen") : g.GetComponent<T>();
	}

	/// <summary>Runs one command; returns what it prints, or null.</summary>
	public string run(string line) {
		// At most three parts, so everything after the second word stays whole: "type messageinput
		// hello there" gives words[2] = "hello there".
		string[] words = line.Trim().Split(' ', 3);
		try {
			switch (words[0]) {
				case "tap":
					// "tap connect 2" picks the second on-screen object with a script that has a
					// public parameterless method named connect, then calls it on every such
					// script there.
					int n = words.Length > 2 ? int.Parse(words[2]) : 1;
					Func<MonoBehaviour, MethodInfo> method = s => s.GetType().GetMethod(words[1], Type.EmptyTypes);
					GameObject target = screen().Where(g => g.GetComponents<MonoBehaviour>().Any(s => method(s) != null)).Skip(n - 1).FirstOrDefault();
					if (target == null) {
						return "nothing on screen has " + words[1] + (n > 1 ? " " + n : "");
					}
					foreach (MonoBehaviour s in target.GetComponents<MonoBehaviour>().Where(s => method(s) != null)) {
						// Invoke wraps what the method throws in a TargetInvocationException,
						// which is why the catch below reports the inner exception.
						method(s).Invoke(s, null);
					}
					return null;
				case "type":
					// With no text after the name, the field is emptied.
					named<InputField>(words[1]).text = words.Length > 2 ? words[2] : "";
					return null;
				case "toggle":
					Toggle toggle = named<Toggle>(words[1]);
					toggle.isOn = !toggle.isOn;
					return null;
				case "scroll":
					// The stub's Scrollbar clamps the value to 0..1, so "scroll 5" gives 1.
					scrollbar.value = float.Parse(words[1]);
					return null;
				case "axis":
					// The axis keeps this value on every frame until another "axis" command
					// changes it.
					Input.SetAxis(words[1], float.Parse(words[2]));
					return null;
				case "wait":
					// Measured in game time; Main runs frames but takes no new command until it
					// passes.
					waituntil = Time.time + float.Parse(words[1]);
					return null;
				case "show":
					return show();
				case "quit":
				// "quit" is normally handled by Main before it reaches here; a blank line does
				// nothing.
				case "":
					return null;
			}
			return "unknown command: " + words[0];
		}
		catch (Exception e) {
			// Also catches bad numbers and missing words, which show up as parse or index errors.
			return "cannot " + line.Trim() + ": " + (e.InnerException ?? e).Message;
		}
	}

	string show() {
		var said = new StringBuilder();
		// Only roots with an enabled Canvas are listed; hidden parts inside them are left out by
		// onscreen.
		foreach (GameObject root in PlayerLoop.objects.Where(g => g.transform.parent == null && g.live && g.GetComponent<Canvas>()?.enabled == true)) {
			said.AppendLine(root.name);
			foreach (GameObject g in root.hierarchy().Where(onscreen)) {
				foreach (Behaviour b in g.GetComponents<Behaviour>()) {
					// Each visible Behaviour is matched by type; a match that yields null, such as
					// an interactable button, prints nothing.
					string state = b switch {
						Text t => t.text.Replace("\n", " | "),
						InputField i => "[" + i.text + "]",
						Toggle t => t.isOn ? "on" : "off",
						Button button => button.interactable ? null : "not interactable",
						Image i => "fill " + i.fillAmount.ToString("0.##"),
						RawImage r => r.texture == null ? "no picture" : r.texture.width + "x" + r.texture.height,
						Scrollbar s => "value " + s.value.ToString("0.##") + " size " + s.size.ToString("0.##"),
						_ => null
					};
					if (state != null) {
						said.AppendLine("  " + g.name + ": " + state);
					}
				}
			}
		}
		said.Append("player: " + player.transform.position);
		return said.ToString();
	}

	public static void Main() {
		var pda = new Pda();
		var lines = new BlockingCollection<string>();
		// Reading runs on its own thread so frames keep running while no input arrives; the end of
		// input marks the queue complete.
		new Thread(() => {
			for (string line; (line = Console.ReadLine()) != null;) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		Stopwatch clock = Stopwatch.StartNew();
		// IsCompleted is true only once input has ended and every line has been taken, so the loop
		// also outlasts a pending wait.
		while (!lines.IsCompleted || Time.time < pda.waituntil) {
			// deltaTime is the real time since the last frame, sleep and command time included,
			// about 0.033 seconds or more.
			PlayerLoop.Frame((float)clock.Elapsed.TotalSeconds);
			clock.Restart();
			// At most one command per frame, and none while a wait is pending.
			if (Time.time >= pda.waituntil && lines.TryTake(out string line)) {
				if (line.Trim() == "quit") {
					// Breaking still reaches PlayerPrefs.Save below.
					break;
				}
				string said = pda.run(line);
				if (said != null) {
					Console.WriteLine(said);
				}
			}
			// About 30 frames a second.
			Thread.Sleep(33);
		}
		PlayerPrefs.Save();
	}
}
