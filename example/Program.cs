/*
 * Runs one level from the command line. It builds the level's scene, stores Name=Value arguments
 * as prefs and runs the first frame. Then it plays each line of standard input as a command and
 * prints the labels and wind text that frame left behind. Reading stops at end of input or when
 * another level loads, and the prefs are printed last.
 */
using System;
using System.Globalization;
using UnityEngine;

// Does the engine's part: builds one level's scene and plays it frame by frame from typed commands.
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0 || Array.IndexOf(Scene.Levels, args[0]) < 0)
			return Usage();
		string level = args[0];
		// Build clears PlayerPrefs through Host.Reset, so the arguments are stored after it and
		// before the first frame, where Start reads them.
		Scene.Build(level);
		// Prefs go in before the scene starts, as the menus would leave them.
		for (int i = 1; i < args.Length; i++)
		{
			string[] pair = args[i].Split('=');
			if (pair.Length != 2 || pair[0] == "")
				return Usage();
			// 'WindMaxSpeed=2.5' is stored as the float 2.5 and 'Level=3' as the int 3; '1e3' has
			// no point and fails the int parse, so it ends in usage.
			if (pair[1].Contains('.') && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
				PlayerPrefs.SetFloat(pair[0], f);
			else if (int.TryParse(pair[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
				PlayerPrefs.SetInt(pair[0], n);
			else
				return Usage();
		}
		// The scene starts.
		Host.Frame(1 / 60f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Play(line))
			{
				Console.WriteLine("can't read '" + line + "': swipe X1 Y1 X2 Y2, click X Y, escape, pause, wait S or look");
				continue;
			}
			if (Application.loadedLevelName != level)
			{
				Console.WriteLine(Application.loadedLevelName);
				break;
			}
			// With labels 'Score : 0' and 'Time : 60' and wind text '1.23', the line reads 'Score
			// : 0 | Time : 60 | Wind : 1.23'.
			string shown = string.Join(" | ", Host.Labels);
			foreach (GameObject g in Host.Live())
				if (g.guiText != null && g.guiText.enabled)
					shown += " | Wind : " + g.guiText.text;
			Console.WriteLine(shown);
		}
		foreach (var entry in Host.Prefs())
			Console.WriteLine(entry.Key + "=" + Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
		return 0;
	}

	static int Usage()
	{
		Console.WriteLine("usage: LEVEL [Name=Value ...], LEVEL one of " + string.Join(", ", Scene.Levels) + "; a value with a point is a float, else an int");
		return 2;
	}

	// One command on the screen's pixels (1280 x 720, origin bottom-left); false when it can't be read.
	public static bool Play(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[words.Length];
		for (int i = 1; i < words.Length; i++)
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
				return false;
		// The key is the verb with its argument count, so 'click 640 390' becomes 'click 2', while
		// 'wait' alone becomes 'wait 0', matches no case and returns false.
		switch (words.Length == 0 ? "" : words[0] + " " + (words.Length - 1))
		{
			case "swipe 4":
			case "click 2":
				Host.Press(n[1], n[2]);
				Frames(1);
				// For a click the last two numbers are n[1] and n[2], so press and release fall on
				// one point. Each gets its own frame because Host.Frame clears the button flags at
				// its end.
				Host.Release(n[words.Length - 2], n[words.Length - 1]);
				Frames(1);
				return true;
			case "escape 0":
				Host.Hold(KeyCode.Escape);
				Frames(1);
				return true;
			case "pause 0":
				Host.Pause();
				return true;
			case "wait 1":
				Frames((int)Math.Round(n[1] * 60));
				return true;
			case "look 0":
				foreach (GameObject g in Host.Live())
					if (g.GetComponent(typeof(Collider)) != null)
						Console.WriteLine(g.name + " at " + g.transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + ", "
							+ g.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ", " + g.transform.position.z.ToString("F2", CultureInfo.InvariantCulture));
				return true;
		}
		return false;
	}

	// Frames of a sixtieth of a second, until another level is loaded.
	static void Frames(int count)
	{
		string level = Application.loadedLevelName;
		for (int i = 0; i < count && Application.loadedLevelName == level; i++)
			Host.Frame(1 / 60f);
	}
}
