/*
 * Tests the bunny, the pause menu, the HUD and the bird sounds by running frames and input, then
 * checking objects found by name, the drawn GUI calls and the output log.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	// Lands the bunny and puts the player above it, looking down at it.
	static Entity AboveTheBunny()
	{
		// 260 frames let the bunny fall and land. The player is then put 4 units above it, looking
		// down, so a click at the screen centre hits it.
		Run("wait 260");
		Transform bunny = GameObject.Find("Hase").transform;
		Assert.True(bunny.GetComponent<CharacterController>().isGrounded);
		Run("at " + bunny.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (int)(bunny.position.y + 4) + " " + bunny.position.z.ToString(System.Globalization.CultureInfo.InvariantCulture), "look 0 -1 0", "wait 6");
		return bunny.GetComponent<Entity>();
	}

	[Fact]
	public void A_click_hits_the_bunny_by_the_held_item_it_flashes_red_and_dies_into_its_drops()
	{
		StartGame();
		Entity bunny = AboveTheBunny();
		Run("click 512 384");
		// The first click takes one life, and the red flash is over within 5 frames.
		Assert.Equal(4, bunny.Leben);
		Assert.Equal(Color.red, bunny.GetComponent<SkinnedMeshRenderer>().material.color);
		Run("wait 5");
		Assert.Equal(Color.white, bunny.GetComponent<SkinnedMeshRenderer>().material.color);
		Give(258, 1);
		Run("click 512 384");
		Assert.Equal(3, bunny.Leben);
		Run("key Alpha2");
		Give(257, 1);
		// Alpha2 selects the slot of item 257, whose damage InventoryTests shows as 5. That is
		// more than the 3 lives left, so the bunny is destroyed and leaves item 260.
		Run("click 512 384", "wait 1");
		Assert.Null(GameObject.Find("Hase"));
		Assert.Contains(Drops(), d => d.GetComponent<DroppedItem>().ItemInfo.ItemId == 260);
	}

	[Fact]
	public void The_bunny_hops_and_turns_by_itself_and_is_gone_below_minus_100()
	{
		StartGame();
		Run("wait 260");
		Transform bunny = GameObject.Find("Hase").transform;
		float landed = bunny.position.y, highest = landed;
		// 600 frames, twelve seconds, are watched while the highest y is kept, to see at least one
		// hop above 0.3.
		for (int i = 0; i < 600; i++)
		{
			Run("wait 1");
			highest = System.Math.Max(highest, bunny.position.y);
		}
		Assert.True(highest > landed + 0.3f);
		Assert.NotEqual(Quaternion.identity, bunny.rotation);
		// Below -100 the bunny is destroyed within one frame.
		bunny.position = new Vector3(0, -101, 0);
		Run("wait 1");
		Assert.Null(GameObject.Find("Hase"));
	}

	[Fact]
	public void Escape_pauses_Zurueck_goes_on_and_Spiel_beenden_quits_and_saves_the_position()
	{
		StartGame();
		Stand(5, 5);
		Run("key Escape");
		Assert.True(Io.showMenu);
		Click("Zurück");
		Assert.False(Io.showMenu);
		Run("key Escape");
		Click("Spiel beenden");
		Assert.True(Engine.Quit);
		Assert.EndsWith("quit", Output.ToString().Trim());
		// Quitting saves the player's position, which FM.GetPlayerPos gives back unchanged.
		Assert.Equal(GameObject.Find("PlayerObj").transform.position, FM.GetPlayerPos());
	}

	[Fact]
	public void The_HUD_shows_the_frame_rate_the_crosshair_and_the_hotbar()
	{
		StartGame();
		Give(1, 10);
		Run("wait 60");
		// After 60 frames the counter reads 50 or 51, the rate that frames run at here.
		Assert.Contains(Engine.Drawn, c => Regex.IsMatch(c.Text, "^FPS: 5[01]$"));
		// The 38 by 38 crosshair is centred on 512, 384: 512 - 19 = 493 and 384 - 19 = 365.
		Assert.Equal("(493, 365, 38, 38)", Drawn("CursorText").Rect.ToString());
		Assert.NotNull(Drawn("InventoryBottom"));
		// Rect.ToString keeps two decimals, so the texture rect is matched in rounded form.
		Assert.NotNull(Drawn("BlockTexture (0, 0.94, 0.06, 0.06)"));
		Assert.NotNull(Drawn("x10"));
	}

	[Fact]
	public void Birds_sing_in_turn_every_six_and_a_half_seconds_while_playing()
	{
		StartGame();
		// 6.5 s is 325 frames: no bird by 320, Vogel1 by 330 and Vogel2 by 660, since it is due at
		// 650. With the inventory open, the third, due at 975, has not sung by 1060.
		Run("wait 320");
		Assert.DoesNotContain("sound Vogel", Output.ToString());
		Run("wait 10");
		Assert.Contains("sound Vogel1", Output.ToString());
		Run("wait 330");
		Assert.Contains("sound Vogel2", Output.ToString());
		Run("key I", "wait 400");
		Assert.Equal(2, Regex.Matches(Output.ToString(), "sound Vogel").Count);
	}
}
