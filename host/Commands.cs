using System;
using System.Reflection;
using System.IO;
using UnityEngine;

/// <summary>
/// The typed commands: the name of a GameManager method that an NGUI button can send (one without
/// parameters), sent as the button sends it; wait SECONDS; tap X Y; drag X1 Y1 X2 Y2; screen;
/// slide NAME VALUE; pause; resume; quit.
/// </summary>
public static class Commands
{
	// What the game runs itself on a plug-in's answer, and no button sends: the paid Warden's
	// Quarters, and the handlers without parameters that GameManager.Start subscribes to the
	// billing, Google Play Games, AdMob and AdBuddiz events.
	static readonly string[] PluginAnswers = { "PurchasedWardensQuarters", "billingSupportedEvent", "licenseCheckFailedEvent",
		"receivedAdEvent", "dismissingScreenEvent", "DidShowAd", "DidHideAd", "DidClick" };

	// A drag moves the finger this many pixels a frame: slower than a fling, so the camera stays
	// where the finger is lifted.
	const float DragStep = 10;

	/// <summary>Runs one line; false once the game has quit.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string argument = words.Length > 1 ? words[1].Trim() : null;
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(argument));
				break;
			case "tap":
				string[] point = argument.Split(' ');
				Vector2 position = new Vector2(float.Parse(point[0]), float.Parse(point[1]));
				Engine.Touch(0, TouchPhase.Began, position);
				Engine.Frame();
				Engine.Touch(0, TouchPhase.Ended, position);
				Engine.Frame();
				break;
			case "drag":
				string[] ends = argument.Split(' ');
				Drag(new Vector2(float.Parse(ends[0]), float.Parse(ends[1])), new Vector2(float.Parse(ends[2]), float.Parse(ends[3])));
				break;
			case "screen":
				Screen(output);
				break;
			case "slide":
				int space = argument.LastIndexOf(' ');
				Slide(argument.Substring(0, space), float.Parse(argument.Substring(space + 1)), output);
				break;
			case "pause":
				Engine.Pause(true);
				break;
			case "resume":
				Engine.Pause(false);
				break;
			case "quit":
				Engine.Quit();
				return false;
			default:
				Press(words[0], argument, output);
				break;
		}
		return true;
	}

	static void Press(string method, string argument, TextWriter output)
	{
		MethodInfo info = null;
		foreach (MethodInfo candidate in typeof(GameManager).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if (candidate.Name == method && candidate.GetParameters().Length == 0)
				info = candidate;
		if (info == null || argument != null || Array.IndexOf(PluginAnswers, method) >= 0)
		{
			output.WriteLine("No such command or GameManager method: " + method + (argument == null ? "" : " (with one argument)"));
			return;
		}
		GameObject.Find("GameManager").SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	// A finger put down at the first point, moved to the second over frames and lifted there.
	static void Drag(Vector2 from, Vector2 to)
	{
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(to.x - from.x), Math.Abs(to.y - from.y)) / DragStep));
		Engine.Touch(0, TouchPhase.Began, from);
		Engine.Frame();
		for (int i = 1; i <= steps; i++)
		{
			Engine.Touch(0, TouchPhase.Moved, new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps));
			Engine.Frame();
		}
		Engine.Touch(0, TouchPhase.Ended, to);
		Engine.Frame();
	}

	// What a player would see: the texts of the active labels, and the active tappable objects
	// on screen with their tags and screen points.
	static void Screen(TextWriter output)
	{
		Camera camera = Camera.main;
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy)
				continue;
			UILabel label = (UILabel)go.GetComponent(typeof(UILabel));
			if (label != null && !string.IsNullOrEmpty(label.text))
				output.WriteLine(go.name + ": " + label.text.Replace("\n", " / "));
			BoxCollider box = (BoxCollider)go.GetComponent(typeof(BoxCollider));
			if (go.tag != "Untagged" && box != null && box.enabled)
			{
				Vector3 centre = go.transform.position + new Vector3(box.center.x * go.transform.localScale.x, box.center.y * go.transform.localScale.y, 0);
				Vector3 point = camera.WorldToScreenPoint(centre);
				if (point.x >= 0 && point.x <= UnityEngine.Screen.width && point.y >= 0 && point.y <= UnityEngine.Screen.height)
					output.WriteLine("[" + go.tag + "] " + go.name + " at " + Mathf.Round(point.x) + " " + Mathf.Round(point.y));
			}
		}
	}

	static void Slide(string name, float value, TextWriter output)
	{
		foreach (GameObject go in Engine.Objects)
			if (go.name == name && go.activeInHierarchy && go.GetComponent(typeof(UISlider)) != null)
			{
				((UISlider)go.GetComponent(typeof(UISlider))).sliderValue = value;
				return;
			}
		output.WriteLine("No slider named " + name);
	}
}
