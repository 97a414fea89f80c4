// The start: registers the scenes, loads one and runs the typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Runs once, before Main first touches Host, so every scene is already registered when Boot
	/// asks for one by name or by build index.
	/// </summary>
	static Host() {
		Scenes.Register();
	}

	public static void Main(string[] args) {
		// The first argument names the scene. With no arguments, null goes to Engine.Boot, which
		// loads build index 0.
		Boot(args.Length > 0 ? args[0] : null);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) Command(line);
	}

	// Loads the scene and draws its first frame.
	public static void Boot(string scene) {
		Engine.Boot(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on every locale, whatever its decimal
	/// separator.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Command(string line) {
		// Dropping empty entries makes runs of spaces harmless. A blank line gives no words and
		// falls to case "".
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w[0]) {
				case "": break;
				case "wait":
					// Converts seconds into frames of 0.02 s, rounded: "wait 1" steps 50 frames
					// and "wait 0.1" steps 5. A zero or negative time steps none, and the loop
					// stops early once a frame quits.
					for (int i = (int)Math.Round(Number(w[1]) / 0.02); i > 0 && !Application.hasQuit; i--) Engine.Frame();
					break;
				case "press":
				case "release":
					// Key names match KeyCode members without regard to case. An unknown name
					// throws ArgumentException, which is caught below.
					Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[0] == "press");
					break;
				case "mouse": Input.SetMouse(Number(w[1]), Number(w[2])); break;
				case "touch": Input.SetTouch(new Vector2(Number(w[1]), Number(w[2]))); break;
				case "untouch": Input.SetTouch(null); break;
				case "screen": Screen.SetResolution((int)Number(w[1]), (int)Number(w[2]), false); break;
				case "seed": UnityEngine.Random.seed = int.Parse(w[1]); break;
				case "show": Show(); break;
				// Rejoins the remaining words, so a name with spaces such as "Main Camera" still
				// matches.
				case "where": Where(string.Join(" ", w.Skip(1))); break;
				default: Console.WriteLine("Unknown command: " + w[0]); break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException) {
			Console.WriteLine("Can't read: " + line);
		}
	}

	/// <summary>
	/// Flattens multi-line text so that each object prints on a single console line.
	/// </summary>
	static string OneLine(string text) { return text.Replace("\n", " / "); }

	// Prints the screen: texts and textures of the active objects, sprites, and this frame's GUI.
	static void Show() {
		foreach (GameObject g in Engine.objects.Where(o => o.live).ToList()) {
			if (g.guiText) Console.WriteLine("GUIText " + g.name + ": " + OneLine(g.guiText.text));
			TextMesh mesh = g.GetComponent<TextMesh>();
			if (mesh) Console.WriteLine("TextMesh " + g.name + ": " + OneLine(mesh.text));
			if (g.guiTexture) Console.WriteLine("GUITexture " + g.name);
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			// Any colour other than white prints as dimmed, such as the grey (0.5, 0.5, 0.5) level
			// buttons of the bricks select.
			if (sprite) Console.WriteLine("Sprite " + g.name + ": " + (sprite.sprite ? sprite.sprite.name : "none") + (sprite.color == Color.white ? "" : " (dimmed)"));
		}
		// GUI.drawn holds only what OnGUI drew in the last frame, because Engine.Frame clears it
		// before each OnGUI pass.
		foreach (string d in GUI.drawn) Console.WriteLine(d);
	}

	// Prints where each active object of that name is, its screen point, and its sound.
	static void Where(string name) {
		Camera cam = Camera.main;
		GameObject[] found = Engine.objects.Where(o => o.live && o.name == name).ToArray();
		if (found.Length == 0) Console.WriteLine("No active object named " + name);
		foreach (GameObject g in found) {
			Vector3 p = g.transform.position;
			string line = name + " at " + p;
			Vector3 s = cam ? cam.WorldToScreenPoint(p) : Vector3.zero;
			// The screen point is added only for an orthographic camera or a point in front of a
			// perspective one (z > 0). A point behind the camera has no usable screen position.
			if (cam && (cam.orthographic || s.z > 0)) line += FormattableString.Invariant($" screen {Math.Round(s.x)} {Math.Round(s.y)}");
			// Playback time is printed with two decimals, for example "sound playing at 1.00 s"
			// after 50 frames.
			if (g.audio) line += g.audio.isPlaying ? FormattableString.Invariant($" sound playing at {g.audio.time:0.00} s") : " sound stopped";
			Console.WriteLine(line);
		}
	}
}
