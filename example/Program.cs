// The example program: plays Unity's part for the game. It builds the scene, then reads commands
// from standard input, one a line, and runs frames as they ask.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string Usage = "commands: press NAME | click X Y | drag X1 Y1 X2 Y2 | wait SECONDS | show";

	public static void Main ()
	{
		// The LIGHTPUZZLE_PREFS environment variable, when set, names the file that PlayerPrefs
		// reads and writes; otherwise it is .lightpuzzle-prefs in the user's home folder.
		PlayerPrefs.path = Environment.GetEnvironmentVariable ("LIGHTPUZZLE_PREFS") ??
			Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".lightpuzzle-prefs");
		Scene.Build ();
		// One frame runs before any command, so the built scene's components get Awake and Start
		// first.
		Host.Frame ();
		Console.WriteLine (Usage);
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Run (string line)
	{
		// Repeated spaces give no empty words, and a blank line does nothing.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try {
			switch (w [0]) {
			case "press":
				Press (w [1]);
				break;
			case "click":
				Host.MouseDown (Number (w [1]), Number (w [2]));
				Host.MouseUp ();
				break;
			case "drag":
				Drag (Number (w [1]), Number (w [2]), Number (w [3]), Number (w [4]));
				break;
			case "wait":
				Host.Run (Number (w [1]));
				break;
			case "show":
				Console.Write (Host.View ());
				break;
			default:
				Console.WriteLine ("unknown command: " + w [0] + "; " + Usage);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine (Usage);
		}
	}

	static float Number (string s)
	{
		// Invariant culture, so 1.5 reads as one and a half in any locale.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static void Press (string name)
	{
		GameObject go = GameObject.Find (name);
		Button button = go == null ? null : go.GetComponent<Button> ();
		if (button == null) {
			Console.WriteLine ("no button named " + name + " on the screen");
			return;
		}
		button.onClick.Invoke ();
		Host.Frame ();
	}

	/// <summary>
	/// Press, move over four frames, release.
	/// </summary>
	static void Drag (float x1, float y1, float x2, float y2)
	{
		Host.MouseDown (x1, y1);
		// Four even steps: from (0,0) to (100,200) the mouse visits (25,50), (50,100), (75,150)
		// and (100,200), so a drag takes six frames with press and release.
		for (int i = 1; i <= 4; i++)
			Host.MouseMove (x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4);
		Host.MouseUp ();
	}
}
