/*
 * Tests the main menu from the intro on: starting and continuing a world, deleting it, the
 * settings, the credits and quitting. Results are checked through drawn labels, the output log,
 * saved preferences and the screen state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void The_intro_fades_with_its_sound_and_the_menu_and_music_come_after_ten_seconds()
	{
		// At 50 frames a second, 450 frames are 9 s: the intro and its fade but no music yet. 60
		// more pass ten seconds.
		Run("wait 450");
		Assert.Contains("sound Intro", Output.ToString());
		Assert.NotNull(Drawn("fadeOutTexture"));
		Assert.DoesNotContain("sound Musik", Output.ToString());
		Run("wait 60");
		Assert.NotNull(Drawn("Spiel starten"));
		Assert.Contains("sound Musik", Output.ToString());
	}

	[Fact]
	public void Spiel_starten_loads_the_game_and_with_a_saved_seed_Fortsetzen_does()
	{
		// With no saved seed there is no Fortsetzen button. After one start, Program.Start
		// restarts the program, and Fortsetzen loads the same seed.
		Menu();
		Assert.Null(Drawn("Fortsetzen"));
		Click("Spiel starten");
		Assert.Contains("load game", Output.ToString());
		int seed = World.currentworld.seed;
		Program.Start();
		Menu();
		Click("Fortsetzen");
		Run("wait 1");
		Assert.Equal(seed, World.currentworld.seed);
	}

	[Fact]
	public void X_asks_first_and_Ja_deletes_the_world_while_Nein_keeps_it()
	{
		// Saving a seed first gives the menu a world to delete.
		FM.SaveSeed(5);
		Menu();
		Click("X");
		Assert.NotNull(Drawn("Möchtest du die Welt wirklich löschen?"));
		Click("Nein");
		Run("wait 1");
		Assert.True(FM.HasSeedFile());
		Click("X");
		Click("Ja");
		Run("wait 1");
		Assert.False(FM.HasSeedFile());
		Assert.NotNull(Drawn("Spiel starten"));
	}

	[Fact]
	public void Settings_cycle_the_quality_set_the_sight_range_window_mode_and_resolution()
	{
		Menu();
		Click("Einstellungen");
		foreach (string name in new[] { "Mittel", "Gut", "Hervorragend", "Minimum" })
		{
			// Each click on the button labelled with the current level moves to the next, wrapping
			// from Hervorragend back to Minimum.
			Click("Grafikqualität: " + MainMenu.LOD[QualitySettings.GetQualityLevel()]);
			Assert.NotNull(Drawn("Grafikqualität: " + name));
		}
		Assert.NotNull(Drawn("Sichtweite: 5 Chunks"));
		Rect slider = Drawn("5").Rect;
		// A click a third of the way along the slider sets the sight range to 10.
		Run("click " + (int)(slider.width / 3) + " " + Middle(slider).Split(' ')[1]);
		Assert.Equal(10, PlayerPrefs.GetInt("sightview"));
		Click("Vollbild");
		Assert.True(Screen.fullScreen);
		Click("Fenstermodus");
		Click("Auflösung");
		Click("800x600");
		Assert.Equal(600, Screen.height);
		Click("Zurück");
		Click("Spiel starten");
		Run("wait 1");
		// In integer arithmetic 20 / 4 * 3 = 15, so 10 chunks give a range of 150.
		Assert.Equal(10 * (20 / 4 * 3), World.currentworld.viewRange);
	}

	[Fact]
	public void Credits_show_and_Zurueck_goes_back()
	{
		Menu();
		Click("Credits");
		Assert.Contains(Engine.Drawn, c => c.Kind == "Box" && c.Text.Contains("Blöcken"));
		Click("Zurück");
		Assert.NotNull(Drawn("Einstellungen"));
	}

	[Fact]
	public void The_red_cross_quits()
	{
		Menu();
		Click("RedCross");
		Assert.True(Engine.Quit);
		Assert.EndsWith("quit", Output.ToString().Trim());
	}
}
