// The start: plays the engine's part as a device would. Builds scene 0, runs frames at a fixed step and
// reads typed commands, one a line (see README.md).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
	/// <summary>
	/// The fixed step given to each Engine.Step; "wait 0.5" becomes round(0.5 / (1/30)) = 15
	/// frames, and "wait 0.01" rounds to 0 frames.
	/// </summary>
	public const float Frame = 1f / 30;
	readonly TextWriter output;

	/// <summary>Starts the program on the PlayerPrefs folder prefsDir: the scene table, then scene 0.</summary>
	public Host(string prefsDir, TextWriter output)
	{
		// Reset comes before the log handler and prefs folder are set, and the folder is set
		// before the scene table and scene 0 load, so whatever scene 0 reads comes from prefsDir.
		this.output = output;
		Engine.Reset();
		Engine.LogHandler = s => output.WriteLine(s);
		PlayerPrefs.Folder = prefsDir;
		Scenes.Register();
		Engine.LoadNow(0);
	}

	public bool Quit => Engine.QuitRequested;

	/// <summary>
	/// Stops early once a quit is requested; n of zero or less runs nothing.
	/// </summary>
	public void Frames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step(Frame); }

	/// <summary>Runs one command; false once the program has quit.</summary>
	public bool Run(string line)
	{
		// Splits into at most two parts, the command word and the rest, so "touch 10 20" gives
		// "touch" and "10 20".
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "tap": Tap(arg); break;
			case "touch":
				string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Input.Press(new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
				Frames(1);
				break;
			case "release": Input.Release(); Frames(1); break;
			case "key":
				if (arg == "escape") { Input.PressKey(KeyCode.Escape); Frames(1); }
				else output.WriteLine("unknown key " + arg);
				break;
			case "wait": Frames((int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Frame)); break;
			case "show": Show(); break;
			case "pref":
				// Prints the string value if GetString gives one, else the float unless it reads
				// NaN, else the int; a missing key prints "(none)".
				output.WriteLine(arg + " = " + (PlayerPrefs.HasKey(arg) ? PlayerPrefs.GetString(arg, null) ?? (PlayerPrefs.GetFloat(arg, float.NaN) is float f && !float.IsNaN(f) ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : PlayerPrefs.GetInt(arg).ToString()) : "(none)"));
				break;
			case "quit": Engine.Quit(); break;
			default: output.WriteLine("unknown command: " + w[0]); break;
		}
		// Prefs are saved here because returning false ends Main's loop, which skips its own final
		// save.
		if (Engine.QuitRequested) { PlayerPrefs.Save(); return false; }
		return true;
	}

	/// <summary>A touch and a click at the screen point of the active object name.</summary>
	public void Tap(string name)
	{
		// Find sees active objects only, so a hidden button reports as missing.
		GameObject g = GameObject.Find(name);
		if (g == null) { output.WriteLine("no active object named " + name); return; }
		Vector3? p = ScreenPoint(g);
		if (p == null) { output.WriteLine(name + " is not on any camera's screen"); return; }
		Input.Press(p.Value);
		Frames(1);
		Input.Release();
		Frames(2);
	}

	static Vector3? ScreenPoint(GameObject g)
	{
		ClickEventNode node = g.GetComponent<ClickEventNode>();
		// A ClickEventNode taps the midpoint of its two anchors' screen points: anchors at x 100
		// and 300 give x 200.
		if (node != null && node.guiCamera != null && node.posLP != null && node.posRP != null)
			return (node.guiCamera.WorldToScreenPoint(node.posLP.position) + node.guiCamera.WorldToScreenPoint(node.posRP.position)) / 2;
		// Deeper cameras are tried first, so the GUI camera (depth 1) wins over the main one (0);
		// a camera whose culling mask lacks the object's layer bit is skipped.
		foreach (Camera c in Camera.allCameras.OrderByDescending(c => c.depth))
		{
			if ((c.cullingMask & (1 << g.layer)) == 0) continue;
			Vector3 s = c.WorldToScreenPoint(g.transform.position);
			// The point must fall inside the screen and in front of the camera (z > 0); z is
			// dropped for the press.
			if (s.x >= 0 && s.y >= 0 && s.x <= Screen.width && s.y <= Screen.height && s.z > 0) return new Vector3(s.x, s.y, 0);
		}
		return null;
	}

	public void Show()
	{
		output.WriteLine("scenes: " + string.Join(", ", Engine.LoadedScenes));
		foreach (GameObject g in Engine.AllObjects.Where(g => g.activeInHierarchy))
		{
			TextMesh t = g.GetComponent<TextMesh>();
			if (t != null && !string.IsNullOrEmpty(t.text)) output.WriteLine("  " + g.name + ": " + t.text.Replace("\n", " | "));
		}
	}

	public static void Main(string[] args)
	{
		// The prefs folder comes from "--prefs dir" first, then PREFS_DIR, then ./saves.
		string prefs = args.Length > 1 && args[0] == "--prefs" ? args[1] : Environment.GetEnvironmentVariable("PREFS_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "saves");
		Directory.CreateDirectory(prefs);
		Host host = new Host(prefs, Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Run(line)) return;
		// Reached when input ends without a quit, so prefs are still written.
		PlayerPrefs.Save();
	}
}
