using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It builds the kept objects, opens the loading scene and runs
/// frames on commands read one a line from standard input, or from the file named as the argument.
/// </summary>
public static class Program
{
	public static void Main( string[] args)
	{
		Scenes.Start();
		TextReader input = args.Length > 0 ? new StreamReader( args[0]) : Console.In;
		string line;
		while( (line = input.ReadLine()) != null)
		{
			string[] words = line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string result = words.Length > 0 ? Execute( words) : null;
			if( result != null)
				Console.WriteLine( result);
		}
	}

	static float Number( string word)
	{
		return float.Parse( word, CultureInfo.InvariantCulture);
	}

	// What the command did, or what is wrong with it.
	static string Execute( string[] words)
	{
		try
		{
			if( words[0] == "show")
				return Show();
			if( words[0] == "wait")
			{
				Engine.Run( Number( words[1]));
				return "> " + Application.loadedLevelName + " at " + Time.time.ToString( "0.00") + " s";
			}
			if( words[0] == "key")
			{
				Input.SetKey( (KeyCode)Enum.Parse( typeof(KeyCode), words[1]), words[2] == "down");
				return null;
			}
			if( Array.IndexOf( new[] { "click", "press", "drag", "move" }, words[0]) < 0)
				return "unknown command " + words[0];
			GameObject go = GameObject.Find( words[1]);
			if( go == null)
				return "no object named " + words[1];
			switch( words[0])
			{
				case "click": go.SendMessage( "OnClick"); return null;
				case "press": go.SendMessage( "OnPress", bool.Parse( words[2])); return null;
				case "drag": go.SendMessage( "OnDrag", new Vector2( Number( words[2]), Number( words[3]))); return null;
				default: go.transform.position = new Vector3( Number( words[2]), Number( words[3]), Number( words[4])); return null;
			}
		}
		catch( Exception e) when ( e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "bad command: " + string.Join( " ", words) + " (" + e.Message + ")";
		}
	}

	// The screen: the scene, each active label, each slider.
	static string Show()
	{
		var text = "[" + Application.loadedLevelName + "]";
		foreach( var label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			// Hidden UI is moved off-screen to x=1500.
			if( label.enabled && label.alpha > 0 && label.text != "" && label.transform.position.x < 1500)
				text += "\n  " + label.name + ": " + label.text.Replace( "\n", " | ");
		foreach( var slider in UnityEngine.Object.FindObjectsOfType<UISlider>())
			text += "\n  " + slider.name + ": " + slider.value.ToString( "0.00");
		return text;
	}
}
