using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene on a temporary progress file and types commands into it.
/// </summary>
static class Game
{
	static StringWriter output;

	public static string Start (int cleared = 0, string prefs = null)
	{
		Host.Reset ();
		GameManager.instance = null;
		PlayerPrefs.path = prefs ?? Path.GetTempFileName ();
		if (cleared > 0)
			PlayerPrefs.SetInt ("clearedlevels", cleared);
		output = new StringWriter ();
		Console.SetOut (output);
		Scene.Build ();
		Host.Frame ();
		return PlayerPrefs.path;
	}

	/// <summary>
	/// Runs the commands and returns what the game printed; a printed exception fails the test.
	/// </summary>
	public static string Do (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (var c in commands)
			Program.Run (c);
		string printed = output.ToString ().Substring (from);
		Assert.DoesNotContain ("Exception", printed);
		return printed;
	}

	/// <summary>
	/// Screen pixels of a grid cell's centre, and of the i-th tray icon.
	/// </summary>
	public static string Cell (int col, int row) { return (50 + 100 * col) + " " + (950 - 100 * row); }
	public static string Icon (int i) { return (40 + 80 * i) + " 80"; }

	public static string Place (int icon, int col, int row) { return "drag " + Icon (icon) + " " + Cell (col, row); }

	public static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	public static bool Shown (string name) { return GameObject.Find (name) != null; }
	public static Vector3 At (string name) { return GameObject.Find (name).transform.position; }

	/// <summary>
	/// The view's line for an object, as the example's show prints it.
	/// </summary>
	public static string View (string name)
	{
		foreach (var line in Host.View ().Split ('\n'))
			if (line.TrimStart ().StartsWith (name + " "))
				return line;
		return null;
	}
}
