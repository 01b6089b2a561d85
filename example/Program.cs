// The start: does the engine's part (builds scenes, runs frames, feeds typed input) for the game scripts.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		Console.WriteLine("Commands: click <object name> | key <KeyCode> | type <text> | wait <seconds> | quit");
		string line;
		// Input ends on a quit request or at end of input, where ReadLine gives null.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			// Splitting into at most two parts keeps spaces inside the argument, so an object name
			// may contain spaces.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click":
					GameObject go = GameObject.Find(arg);
					if (go == null) Console.WriteLine("No active object named " + arg);
					else UICamera.Notify(go, "OnClick", null);
					Host.Frame();
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(arg, out key)) { Host.Press(key); Host.Frame(); Host.Frame(); }
					else Console.WriteLine("Unknown key " + arg);
					break;
				case "type":
					UIInput input = UnityEngine.Object.FindObjectOfType<UIInput>();
					if (input == null) Console.WriteLine("No text field is shown");
					else { input.value = arg; input.Submit(); }
					Host.Frame();
					break;
				case "wait":
					float seconds;
					// Invariant culture makes "0.5" parse the same on every system locale.
					if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
					else Console.WriteLine("Bad number " + arg);
					break;
				case "quit":
					return;
				// A blank line does nothing.
				case "":
					break;
				default:
					Console.WriteLine("Unknown command " + words[0]);
					break;
			}
		}
	}
}
