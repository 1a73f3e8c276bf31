/*
 * Main calls Start, which registers the scenes, clears Quit and the held keys and loads 'menu',
 * then hands each line to Run. Run turns a command into changes to the engine's input fields
 * (Held, Mouse, Scroll, Typed) and into frames run through Frames and Press. These fields keep
 * their values between commands, so a key stays held from 'hold' until 'release'. A command that
 * throws, such as one missing a word, only prints its message.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads the scene 'menu' and runs the frames (0.02 s each) from the commands
/// typed on standard input, one a line. The end of input quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while(!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		// Skipped when a script has already quit, so OnApplicationQuit is not sent twice.
		if(!Engine.Quit)
			Application.Quit();
	}

	public static void Start()
	{
		Scenes.Register();
		Engine.Quit = false;
		Engine.Held.Clear();
		Engine.Load("menu");
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Frames(int count)
	{
		// Stops early once a frame sets Quit, so a long 'wait' ends with the game.
		for(int i = 0; i < count && !Engine.Quit; i++)
			Engine.Frame();
	}

	// The key or button goes down for a frame, then up in the next.
	static void Press(KeyCode key)
	{
		Engine.Held.Add(key);
		Frames(1);
		Engine.Held.Remove(key);
		// GetMouseButtonUp is true only in this second frame, because heldBefore still holds the
		// key.
		Frames(1);
	}

	public static void Run(string line)
	{
		string[] word = line.Trim().Split(' ');
		switch(word[0])
		{
			case "wait":
				Frames(int.Parse(word[1]));
				break;
			case "key":
				Press(Enum.Parse<KeyCode>(word[1]));
				break;
			case "hold":
				Engine.Held.Add(Enum.Parse<KeyCode>(word[1]));
				break;
			case "release":
				Engine.Held.Remove(Enum.Parse<KeyCode>(word[1]));
				break;
			case "mouse":
				// The command counts y from the top, and Input from the bottom: 'mouse 100 50' at
				// height 768 stores y 718.
				Engine.Mouse = new Vector3(Number(word[1]), Screen.height - Number(word[2]), 0);
				break;
			case "click":
				Run("mouse " + word[1] + " " + word[2]);
				Frames(1);
				Press(word.Length > 3 && word[3] == "right" ? KeyCode.Mouse1 : KeyCode.Mouse0);
				break;
			case "scroll":
				Engine.Scroll = Number(word[1]);
				Frames(1);
				Engine.Scroll = 0;
				break;
			case "type":
				// Substring(4) drops 'type' and keeps inner spaces: 'type Welt 1' gives 'Welt 1'.
				Engine.Typed = line.Trim().Substring(4).TrimStart();
				Frames(1);
				break;
			case "at":
				GameObject.Find("PlayerObj").transform.position = new Vector3(Number(word[1]), Number(word[2]), Number(word[3]));
				break;
			case "look":
				GameObject.Find("Main Camera").transform.rotation = Quaternion.LookRotation(new Vector3(Number(word[1]), Number(word[2]), Number(word[3])));
				break;
			case "show":
				Engine.Drawn.ForEach(c => Console.WriteLine(c));
				break;
			case "objects":
				Engine.Objects.ForEach(o => Console.WriteLine(o.name + " " + o.transform.position + (o.activeSelf ? "" : " (inactive)")));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}
}
