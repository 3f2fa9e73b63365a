// The console host: plays Unity's player and the phone for the game. It builds the scenes, runs frames of
// 1/30 s and turns one command a line from standard input into touches, swipes, tilts and key presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each frame advances 1/30 s of real time; wait turns seconds into a count of these frames.
	/// </summary>
	const float FRAME = 1f / 30f;

	public static int Main(string[] args)
	{
		// args: [data folder] [address that WWW uses instead of the one the code names]
		EngineHost.DataFolder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "runner-data");
		if (args.Length > 1) EngineHost.WwwBase = args[1];
		// The DataFolder setter above only drops PlayerPrefs' cached values, so the folder is
		// created here before any scene runs.
		Directory.CreateDirectory(EngineHost.DataFolder);
		// Start below looks the scene up among the registered builders and only logs an error for
		// an unknown name, so registration has to come first.
		Scenes.Register();
		// No frame runs before the first command, so "net off" can come before the Logo scene starts.
		EngineHost.Start("Logo");
		string line;
		// The loop ends when standard input ends, and Main then always returns 0.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without being echoed.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// The echo comes first, so whatever the command prints appears under its line.
			Console.WriteLine("> " + line);
			// A failing command (a bad number, a missing object, a missing "=") is printed as an
			// error, and the next line is still read.
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		return 0;
	}

	public static void Run(int frames)
	{
		// Frame multiplies the length by Time.timeScale, so with a time scale of 0 these frames
		// still pass real time but not game time.
		for (int i = 0; i < frames; i++) EngineHost.Frame(FRAME);
	}

	public static void Command(string line)
	{
		// Splitting into at most two parts keeps spaces inside the argument: "pick UI Root/List =
		// Hard" gives "pick" and "UI Root/List = Hard".
		string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "touch": Touch(arg); break;
			case "pick": Pick(arg); break;
			case "swipe": Swipe(arg); break;
			// Only x of the acceleration is set; it stays until the next tilt command.
			case "tilt": EngineHost.SetAcceleration(new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0f, 0f)); Run(1); break;
			case "key":
				// The name is matched without regard to case. The key is down for exactly one
				// frame, and its release is seen only by the next frame that runs.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
				EngineHost.SetKey(key, true); Run(1); EngineHost.SetKey(key, false); break;
			case "focus": EngineHost.Focus(arg == "on"); Run(1); break;
			// No frame runs, so the flag is read by whatever runs next.
			case "net": EngineHost.Internet = arg == "on"; break;
			// "wait 0.5" gives 0.5 / (1/30) = 15 frames; "wait 0" rounds to 0 and is raised to one
			// frame.
			case "wait": Run(Mathf.Max(1, Mathf.RoundToInt(float.Parse(arg, CultureInfo.InvariantCulture) / FRAME))); break;
			case "screen": PrintScreen(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	static GameObject FindActive(string path)
	{
		GameObject go = GameObject.Find(path);
		// A null result becomes an exception, so Main prints it as an error and keeps reading.
		if (go == null) throw new Exception("no active object at " + path);
		return go;
	}

	// A touch as NGUI's camera sends it: press, release, click; then one frame.
	static void Touch(string path)
	{
		GameObject go = FindActive(path);
		// With DontRequireReceiver, objects without these handlers are skipped silently. No frame
		// runs between press, release and click.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Run(1);
	}

	// "pick PATH = ITEM": the item chosen on an opened popup list.
	static void Pick(string arg)
	{
		// Without an "=", parts[1] throws; an object with no UIPopupList gives null and the
		// assignment throws. Main reports both.
		string[] parts = arg.Split('=');
		UIPopupList list = FindActive(parts[0].Trim()).GetComponent<UIPopupList>();
		list.value = parts[1].Trim();
		Run(1);
	}

	static void Swipe(string dir)
	{
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Vector3 delta = dir == "up" ? Vector3.up : dir == "down" ? Vector3.down : dir == "left" ? Vector3.left : dir == "right" ? Vector3.right : throw new Exception("swipe up|down|left|right");
		// Four held positions, one frame each, move a quarter of the screen height in thirds. With
		// a height of 480 the offsets are 0, 40, 80 and 120 px, then release at 120 px and one
		// more frame: five frames in all.
		for (int i = 0; i <= 3; i++)
		{
			EngineHost.SetMouse(true, start + delta * (Screen.height / 4f) * i / 3f);
			Run(1);
		}
		EngineHost.SetMouse(false, start + delta * (Screen.height / 4f));
		Run(1);
	}

	static IEnumerable<GameObject> All()
	{
		// Inactive objects are included, down to every descendant of each root.
		return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject);
	}

	static string PathOf(Transform t)
	{
		// Names are joined from the root down, as "Root/Panel/Label".
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static bool Under(Transform t, Transform root)
	{
		// True when t is root or lies below it; reaching a null parent ends the walk with false.
		return t != null && (t == root || Under(t.parent, root));
	}

	static void PrintScreen()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach (GameObject go in All().Where(g => g.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			// Line breaks in a label are printed as " / " so each label stays on one output line.
			if (label != null && !string.IsNullOrEmpty(label.text)) Console.WriteLine("  label  " + PathOf(go.transform) + ": " + label.text.Replace("\n", " / "));
			if (go.GetComponent<UIButton>() != null || go.GetComponent<UIImageButton>() != null) Console.WriteLine("  button " + PathOf(go.transform));
		}
		// The runner and world lines are printed only while Player.instance exists and is active.
		if (Player.instance == null || !Player.instance.gameObject.activeInHierarchy) return;
		Transform runner = Player.instance.transform;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  runner {0} at ({1:0.0}, {2:0.0}, {3:0.0}) facing {4}, distance {5:0.0}",
			Player.instance.state, runner.position.x, runner.position.y, runner.position.z, Player.lookDir, Player.moveDistance));
		// Colliders outside the runner's own tree are placed in the runner's local space. Those
		// ahead of it or up to 5 units behind are kept, and the 8 nearest are printed: local (1,
		// 0, -6) is dropped, (0, 0, 20) is kept.
		var near = All().Where(g => g.activeInHierarchy && g.GetComponent<Collider>() != null && !Under(g.transform, runner))
			.Select(g => new { g, p = runner.InverseTransformPoint(g.transform.position) })
			.Where(x => x.p.z > -5f).OrderBy(x => x.p.magnitude).Take(8);
		foreach (var x in near)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  world  {0} at right {1:0.0}, up {2:0.0}, ahead {3:0.0}", x.g.name, x.p.x, x.p.y, x.p.z));
	}
}
