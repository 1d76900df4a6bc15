// The example host: it does the engine's part for the game's scripts. It reads commands, one a
// line, builds each scene in code when it is loaded, runs frames and prints what happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	const string Usage = "commands: load SCENE | touch began|moved|ended X Y | click X Y | key Escape | move NAME X Y Z | wait SECONDS | show";

	static void Main ()
	{
		// Makes any number formatted or parsed without an explicit culture, in the host or in a
		// script, use a dot for decimals whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register ();
		Console.WriteLine (Usage);
		string line;
		while (!Engine.Quit && (line = Console.ReadLine ()) != null)
			Execute (line);
	}

	public static void Execute (string line)
	{
		// Runs of spaces count as one; a blank line gives no words, so FirstOrDefault is null and
		// the line is ignored without printing the usage text.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// A command that matches no case, or has the wrong number of words, falls out of the
			// switch to the usage line.
			switch (w.FirstOrDefault ()) {
			case null:
				return;
			case "load" when w.Length == 2:
				Engine.Load (w [1]);
				return;
			case "touch" when w.Length == 4:
				// Input holds until it is cleared, so each command clears it first; otherwise a
				// key or touch from the previous command would repeat.
				Input.Clear ();
				Input.touches.Add (new Touch { phase = Enum.Parse<TouchPhase> (w [1], true), position = new Vector2 (Number (w [2]), Number (w [3])) });
				Engine.Frame ();
				return;
			case "click" when w.Length == 3:
				Input.Clear ();
				// A click takes two frames at the same position: button down on the first, button
				// up on the second.
				Input.mousePosition = new Vector3 (Number (w [1]), Number (w [2]), 0);
				Input.buttonDown = true;
				Engine.Frame ();
				Input.Clear ();
				Input.buttonUp = true;
				Engine.Frame ();
				return;
			case "key" when w.Length == 2:
				Input.Clear ();
				var key = Enum.Parse<KeyCode> (w [1]);
				Input.held.Add (key);
				Input.pressed.Add (key);
				Engine.Frame ();
				return;
			case "move" when w.Length >= 5:
				// Everything between the command and the last three words is the name, so "move
				// Main Camera 1 2 3" finds "Main Camera".
				string name = string.Join (" ", w [1..^3]);
				var g = GameObject.Find (name);
				if (g == null)
					Engine.Out.WriteLine ("no active object " + name);
				else
					g.transform.position = new Vector3 (Number (w [^3]), Number (w [^2]), Number (w [^1]));
				return;
			case "wait" when w.Length == 2:
				Input.Clear ();
				// Seconds become frames at 30 a second, rounded: "wait 1" runs 30 frames, while
				// "wait 0.01" rounds to 0 and runs none.
				for (int i = (int) Math.Round (Number (w [1]) / Engine.Step); i > 0 && !Engine.Quit; i--)
					Engine.Frame ();
				return;
			case "show" when w.Length == 1:
				foreach (var root in Engine.Roots)
					Show (root.transform, "");
				foreach (var pref in Engine.Prefs)
					Engine.Out.WriteLine ("pref " + pref.Key + " = " + pref.Value);
				return;
			}
		} catch (ArgumentException) {
		} catch (FormatException) {
		}
		Engine.Out.WriteLine (Usage);
	}

	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);
	/// <summary>
	/// Prints at most two decimals and drops trailing zeros: 0.5 gives "0.5", 1 gives "1" and 0.333
	/// gives "0.33".
	/// </summary>
	static string Number (float value) => value.ToString ("0.##", CultureInfo.InvariantCulture);

	static void Show (Transform t, string indent)
	{
		var g = t.gameObject;
		// An inactive object is left out together with its whole subtree.
		if (!g.activeSelf)
			return;
		string s = indent + g.name + " " + t.position;
		var angles = t.eulerAngles;
		if (angles.x != 0 || angles.y != 0 || angles.z != 0)
			s += " rotation " + angles;
		if (g.GetComponent<Text> () is Text text)
			s += " text \"" + text.text + "\"";
		if (g.GetComponent<TextMesh> () is TextMesh mesh)
			s += " text \"" + mesh.text + "\"";
		if (g.GetComponent<SpriteRenderer> () is SpriteRenderer sprite)
			s += " alpha " + Number (sprite.color.a) + (sprite.enabled ? "" : " hidden");
		if (g.GetComponent<Image> () is Image image)
			s += " alpha " + Number (image.color.a) + " fill " + Number (image.fillAmount);
		if (g.GetComponent<Animation> ()?.isPlaying == true)
			s += " playing";
		if (g.GetComponent<Rigidbody> ()?.isKinematic == true)
			s += " kinematic";
		Engine.Out.WriteLine (s);
		for (int i = 0; i < t.childCount; i++)
			Show (t.GetChild (i), indent + "  ");
	}
}
