/*
 * Runs a text script against the game: Main cuts comments from each input line, and Run splits the
 * rest into words and sends the command to Host, GUIHost or the game objects that Objects finds by
 * path. Describe and Score print an object's state and the player's counters. A command that
 * throws prints one "!" line and the loop goes on. Any errors that Host records during that
 * command are printed after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the host's part. It registers the scenes, loads scene 0 and runs one command a
/// line from standard input ('#' at the start or after a space starts a comment) until the input ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A comment starts at a '#' that begins the line or follows a space, so "Name#2" stays a name.
			int hash = line.IndexOf('#');
			while (hash > 0 && !char.IsWhiteSpace(line[hash - 1])) hash = line.IndexOf('#', hash + 1);
			// Tracing "Pin#2 # note": the '#' at index 3 follows 'n', so the search moves on to
			// the '#' at index 6, which follows a space, and the text is "Pin#2".
			string text = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
			if (text.Length == 0) continue;
			// Host.Errors is read from this count onwards, so each command prints only the script
			// errors that it caused.
			int errors = Host.Errors.Count;
			try { Run(text); }
			catch (Exception e) { Console.WriteLine("! " + text + ": " + e.Message); }
			foreach (string error in Host.Errors.Skip(errors)) Console.WriteLine("! script error: " + error);
		}
	}

	/// <summary>
	/// The invariant culture reads "0.5" the same way whatever the machine's locale is.
	/// </summary>
	private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>A path of names ("PinSet3/Pin7", "PinSet0/*"); "Name#2" picks the third of that name.</summary>
	private static List<GameObject> Objects(string path)
	{
		// A '#' at index 0 is not taken as a selector, so the whole path is looked up as the name.
		int hash = path.LastIndexOf('#');
		List<GameObject> found = Host.FindAll(hash > 0 ? path.Substring(0, hash) : path);
		if (hash > 0)
		{
			int index = int.Parse(path.Substring(hash + 1));
			// An index past the end gives an empty list, so the check below reports "no object"
			// for the whole path.
			found = index < found.Count ? new List<GameObject> { found[index] } : new List<GameObject>();
		}
		if (found.Count == 0) throw new ArgumentException("no object " + path);
		return found;
	}

	/// <summary>
	/// The third word names the other object, "Ball" by default, and only the first match is used.
	/// </summary>
	private static GameObject Other(string[] words) { return Objects(words.Length > 2 ? words[2] : "Ball")[0]; }

	public static void Run(string command)
	{
		// A null separator splits on any whitespace, and empty entries are dropped, so repeated
		// spaces are harmless.
		string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// rest keeps the inner spaces after the command word, so names that contain spaces work
		// for load, key, click, text and get.
		string rest = command.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "load": Application.LoadLevel(rest); break;
			case "frames": Host.Frames(int.Parse(words[1])); break;
			case "seconds": Host.Seconds(Number(words[1])); break;
			case "key": Host.PressKey(rest); break;
			case "axis": Host.SetAxis(words[1], Number(words[2])); break;
			case "click": GUIHost.Click(rest); break;
			case "text": GUIHost.SetText(rest); break;
			case "slider": GUIHost.SetSlider(Number(words[1])); break;
			case "enter":
			case "exit":
				// enter and exit share this branch; the flag is true only for enter.
				foreach (GameObject go in Objects(words[1])) Host.Trigger(go, Other(words), words[0] == "enter");
				break;
			case "hit":
				foreach (GameObject go in Objects(words[1])) Host.Collide(go, Other(words));
				break;
			case "tip":
				foreach (GameObject go in Objects(words[1])) go.transform.localEulerAngles = new Vector3(0, 90, 90);
				break;
			case "send":
				foreach (GameObject go in Objects(words[1])) go.SendMessage(words[2]);
				break;
			case "show":
				foreach (string shown in GUIHost.Transcript) Console.WriteLine(shown);
				break;
			case "get":
				foreach (GameObject go in Objects(rest)) Console.WriteLine(Describe(go));
				break;
			case "prefs":
				// Ordinal ordering keeps the listing the same whatever the culture.
				foreach (KeyValuePair<string, object> pref in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
					Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
				break;
			case "score": Console.WriteLine(Score()); break;
			default: throw new ArgumentException("unknown command");
		}
	}

	/// <summary>Position, rotation, scale, velocity, what is enabled or playing, a GUIText's text and a GUITexture's alpha.</summary>
	public static string Describe(GameObject go)
	{
		Transform t = go.transform;
		string line = go.name + " position=" + t.position + " rotation=" + t.eulerAngles + " scale=" + t.localScale;
		// Velocities are added only for objects that have a rigidbody.
		if (go.rigidbody) line += " velocity=" + go.rigidbody.velocity + " angularVelocity=" + go.rigidbody.angularVelocity + (go.rigidbody.isKinematic ? " kinematic" : "");
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponents(typeof(Component)))
		{
			string part = c.GetType().Name;
			// && binds tighter than ||, so each type test is paired with its own enabled check.
			if (c is Behaviour b && !b.enabled || c is Renderer r && !r.enabled || c is Collider col && !col.enabled) part += " off";
			if (c is AudioSource a && a.isPlaying) part += " playing";
			if (c is GUIText guiText) part += " \"" + guiText.text + "\"";
			if (c is GUITexture guiTexture) part += " alpha=" + guiTexture.color.a.ToString("0.###", CultureInfo.InvariantCulture);
			// One "playing" entry is added for each enabled state of the animation.
			if (c is Animation anim)
				foreach (AnimationState state in anim)
					if (state.enabled) part += " playing " + state.name;
			parts.Add(part);
		}
		return line + " [" + string.Join(", ", parts) + "]";
	}

	/// <summary>PlayerData's score, time bonus, held item and counters, and the game menu's state.</summary>
	public static string Score()
	{
		// The state shows "-" while no game menu exists.
		return string.Format(CultureInfo.InvariantCulture,
			"score={0} shown={1} timeBonus={2:0.000} item={3} coins={4}/{5} groups={6} sheep={7} run={8} nextPinSet={9} state={10}",
			PlayerData.GetScore(), PlayerData.displayScore, PlayerData.GetTimeBonus(), PlayerData.playerActionItem,
			PlayerData.collectedCoinCount, PlayerData.totalLevelCoinCount, PlayerData.coinGroupCollectedCount,
			PlayerData.sheepHitCount, PlayerData.runNumber, PlayerData.nextPinSet, GameMenu.gameMenu ? GameMenu.gameMenu.state.ToString() : "-");
	}
}
