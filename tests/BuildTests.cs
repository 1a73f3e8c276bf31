/*
 * Tests breaking, placing and dropping blocks through scripted input. Each test starts a game,
 * places the player with Stand and drives frames and keys through Run, then checks the world with
 * Block, the crack stage on the selection box, the output log and the dropped items. Waits are
 * counted in frames, and the HUD test in GameTests expects 50 frames a second, so "wait 50" is
 * about one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : Play
{
	/// <summary>
	/// Writes the brick id straight into the chunk that holds the cell, so a test can build the
	/// exact layout it needs before any input runs.
	/// </summary>
	static void Put(byte id, int x, int y, int z) { Chunk.FindChunk(Cell(x, y, z)).SetBrick(id, Cell(x, y, z)); }

	/// <summary>
	/// The crack stage is read from the name of the selection box's texture.
	/// </summary>
	static string Stage() { return Io.SelectedBlock.GetComponent<MeshRenderer>().material.mainTexture.name; }

	[Fact]
	public void Holding_the_button_breaks_a_block_after_its_time_with_cracks_a_sound_and_a_drop()
	{
		StartGame();
		int top = Stand(5, 5);
		// 25 frames are too few to break grass, so it stays and shows stage 4; 30 more, 55 in all,
		// finish it.
		Run("hold Mouse0", "wait 25");
		Assert.Equal(Chunk.Gras, Block(5, top, 5));
		Assert.Equal("DestroyStage4", Stage());
		Run("wait 30", "release Mouse0", "wait 1");
		Assert.Equal(0, Block(5, top, 5));
		Assert.Equal("DestroyStage0", Stage());
		Assert.Contains("sound Block", Output.ToString());
		Assert.Equal(1, Drops().Single().GetComponent<DroppedItem>().ItemInfo.ItemId);
	}

	[Fact]
	public void Stone_needs_the_pick_which_takes_time_off_bedrock_never_breaks_and_the_shovel_turns_grass_to_dirt()
	{
		StartGame();
		int top = Stand(5, 5);
		Put(Chunk.Gestein, 5, top, 5);
		// With no tool, 300 frames (six seconds) leave stone whole. With item 258 held, 45 frames
		// are still short and 55 break it.
		Run("hold Mouse0", "wait 300", "release Mouse0", "wait 1");
		Assert.Equal(Chunk.Gestein, Block(5, top, 5));
		Give(258, 1);
		Run("hold Mouse0", "wait 45");
		Assert.Equal(Chunk.Gestein, Block(5, top, 5));
		Run("wait 10", "release Mouse0", "wait 1");
		Assert.Equal(0, Block(5, top, 5));

		top = Stand(8, 8);
		Put(Chunk.Grundgestein, 8, top, 8);
		Run("hold Mouse0", "wait 300", "release Mouse0", "wait 1");
		// Bedrock outlasts the same 300 frames that break nothing else here.
		Assert.Equal(Chunk.Grundgestein, Block(8, top, 8));

		Give(259, 1);
		top = Stand(11, 11);
		// The shovel is the second item given and Alpha2 selects the second slot. A single frame's
		// hold turns grass into dirt and drops a grass item at the block's middle, x 11.5.
		Run("key Alpha2", "hold Mouse0", "wait 1", "release Mouse0", "wait 1");
		Assert.Equal(Chunk.Erde, Block(11, top, 11));
		Assert.Contains(Drops(), d => d.GetComponent<DroppedItem>().ItemInfo.ItemId == Chunk.Gras && (d.transform.position.x == 11.5f));
	}

	[Fact]
	public void A_right_click_places_the_block_before_the_face_but_not_next_to_the_player()
	{
		StartGame();
		// The player faces +x and the loop clears air at x 6 and 7, so the ray from the view
		// centre first meets the block put at x 8. The new grass goes on that block's near face,
		// at x 7.
		int top = Stand(5, 5, "1 0 0");
		for (int x = 6; x < 8; x++)
			for (int y = top + 1; y < top + 4; y++)
				Put(0, x, y, 5);
		Put(5, 8, top + 2, 5);
		Give(1, 2);
		Run("click 512 384 right");
		Assert.Equal(Chunk.Gras, Block(7, top + 2, 5));
		Assert.Equal(1, Io.Inventory[0].Amount);
		// Looking straight down would place into the cell at top + 1, next to the player, so
		// nothing is placed and the amount stays 1.
		Run("look 0 -1 0", "click 512 384 right");
		Assert.Equal(0, Block(5, top + 1, 5));
		Assert.Equal(1, Io.Inventory[0].Amount);
	}

	[Fact]
	public void A_drop_falls_and_spins_is_picked_up_after_two_seconds_nearby_and_vanishes_after_600()
	{
		StartGame();
		int top = Stand(5, 5);
		Give(2, 3);
		// Tab drops one of the three. After 50 frames the drop rests at top + 1.1 and has turned;
		// it is picked up only once 110 frames, more than two seconds, have passed.
		Run("key Tab", "wait 50");
		GameObject drop = Drops().Single();
		Assert.Equal(top + 1.1f, drop.transform.position.y, 3);
		Assert.NotEqual(Quaternion.identity, drop.transform.rotation);
		Assert.Equal(2, Io.Inventory[0].Amount);
		Run("wait 60");
		Assert.Equal(3, Io.Inventory[0].Amount);
		Assert.Contains("sound Aufheben", Output.ToString());
		Assert.Empty(Drops());

		Run("key Tab");
		// Standing at x 9 keeps the player out of reach. 29900 frames after the drop (598 s) it is
		// still there, and 200 more pass 600 s, so it is gone.
		Stand(9, 5);
		Run("wait 29900");
		Assert.Single(Drops());
		Run("wait 200");
		Assert.Empty(Drops());
	}

	[Fact]
	public void A_drop_that_does_not_fit_whole_leaves_the_rest_on_the_ground()
	{
		StartGame();
		Stand(5, 5);
		Give(1, 97);
		Give(257, 24);
		// Two of the five bring slot 0 from 97 to 99, and with the 24 tools taking a slot each,
		// the other 3 stay on the ground.
		Io.DropItem(1, 5, 0, null, GameObject.Find("PlayerObj").transform.position);
		Run("wait 110");
		Assert.Equal(99, Io.Inventory[0].Amount);
		Assert.Equal(3, Drops().Single().GetComponent<DroppedItem>().ItemInfo.Amount);
	}
}
