// Starts the game, or with the argument "playground" the scene of the other components, and plays it
// from typed commands, one a line, until the input ends: wait SECONDS, click NAME, press NAME,
// release, move X Y, show.
using System;
using System.Globalization;
using UnityEngine;

if (args.Length > 0 && args [0] == "playground") {
	Scenes.Playground ();
} else {
	Scenes.Game ();
}
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	string argument = words.Length > 1 ? words [1] : string.Empty;
	try {
		switch (words.Length > 0 ? words [0] : string.Empty) {
		case "":
			break;
		case "wait":
			PlayerLoop.Run (Number (argument));
			break;
		case "click":
			PlayerLoop.Click (argument);
			break;
		case "press":
			PlayerLoop.Press (argument);
			break;
		case "release":
			PlayerLoop.Release ();
			break;
		case "move":
			string[] xy = argument.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			PlayerLoop.Move (Number (xy [0]), Number (xy [1]));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command " + words [0]);
			break;
		}
	} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
		Console.WriteLine (e.Message);
	}
}
// Unity keeps the preferences when the game quits.
PlayerPrefs.Save ();

static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

static void Show ()
{
	Console.WriteLine ($"time scale {Time.timeScale}, level {GameContext.currentLevel}, gold {GameContext.gold}, souls {GameContext.soul}, gems {GameContext.gem}");
	foreach (GameObject go in PlayerLoop.objects) {
		if (!go.activeInHierarchy) {
			continue;
		}
		string text = go.name + " " + go.transform.position;
		UILabel label = go.GetComponent<UILabel> ();
		Animator animator = go.GetComponent<Animator> ();
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
		UISprite uiSprite = go.GetComponent<UISprite> ();
		text += label == null ? string.Empty : " \"" + label.text.Replace ("\n", "\\n") + "\"";
		text += animator == null ? string.Empty : " animator " + animator.state;
		text += sprite == null ? string.Empty : " " + sprite.color;
		text += uiSprite == null ? string.Empty : " " + uiSprite.color;
		Console.WriteLine (text);
	}
}
