/*
 * Base for the xUnit world tests, which drive the game only through Program.Run text commands such
 * as click, key, wait, at and look. Once per process a temp folder becomes XDG_CONFIG_HOME, and
 * each test's constructor then captures console output and calls Program.Start. Parallel runs are
 * off because Console and the static game state are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from the start, as the example does, on a world of its own.
public abstract class Play
{
	/// <summary>
	/// Runs once before any test. On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME, so
	/// saved files land in this folder, which is deleted recursively at exit.
	/// </summary>
	[ModuleInitializer]
	internal static void FreshFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "world-tests-" + Guid.NewGuid());
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(folder, true);
	}

	protected StringWriter Output = new StringWriter();

	protected Play()
	{
		Console.SetOut(Output);
		FM.ResetWorld();
		PlayerPrefs.SetInt("sightview", 0);
		Screen.SetResolution(1024, 768, false);
		QualitySettings.SetQualityLevel(0);
		Program.Start();
	}

	protected static PlayerIO Io { get { return PlayerIO.currentPlayerIO; } }

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	/// <summary>
	/// Matches on text or style and takes the latest drawn control. It gives null when nothing
	/// matches, and Click then throws.
	/// </summary>
	protected static Engine.Control Drawn(string text) { return Engine.Drawn.LastOrDefault(c => c.Text == text || c.Style == text); }

	protected static string Middle(Rect r) { return (int)(r.x + r.width / 2) + " " + (int)(r.y + r.height / 2); }

	protected static void Click(string text, string button = "") { Run("click " + Middle(Drawn(text).Rect) + button); }

	// The middle of inventory slot i, where PlayerIO lays the slots out in its window at 0,0.
	protected static string Slot(int i)
	{
		// The integer division happens before the float math, so a height of 768 gives w 576. Row
		// i/5 sits (4 - i/5) steps down, so slot 0 is in the lowest row with its middle at 70 500.
		float w = Screen.height / 4 * 3;
		return Middle(new Rect(w / 16 + i % 5 * w / 5.35f + w / 300, w / 16 + (4 - i / 5) * w / 5.35f + w / 300, w / 8 - w / 79, w / 8 - w / 79));
	}

	protected static void Menu() { Run("key Escape"); }

	protected static void StartGame()
	{
		Menu();
		Click(FM.HasSeedFile() ? "Fortsetzen" : "Spiel starten");
		for (int i = 0; i < 300 && !Io.Loaded; i++)
			Run("wait 1");
		Assert.True(Io.Loaded);
	}

	protected static Vector3 Cell(int x, int y, int z) { return new Vector3(x, y, z); }

	protected static byte Block(int x, int y, int z) { return Chunk.FindChunk(Cell(x, y, z)).GetByte(Cell(x, y, z)); }

	protected static int Top(int x, int z)
	{
		// Gives the highest y, counting down from 299, whose block byte is nonzero.
		int y = 299;
		while (Block(x, y, z) == 0)
			y--;
		return y;
	}

	// Stands on the ground at x,z, looking along the direction; gives the height of the ground block.
	protected static int Stand(int x, int z, string look = "0 -1 0")
	{
		int top = Top(x, z);
		// Centres the player two cells above the ground block. Stand(5, 5) over ground at 64 sends
		// at 5.5 66 5.5.
		Run("at " + x + ".5 " + (top + 2) + " " + z + ".5", "look " + look, "wait 1");
		return top;
	}

	protected static void Give(int id, int amount) { Assert.True(Io.AddItemToInventory(id, amount)); }

	protected static GameObject[] Drops() { return Engine.Objects.Where(o => o.GetComponent<DroppedItem>() != null).ToArray(); }
}
