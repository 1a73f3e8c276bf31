/*
 * Checks chunk building and dropping, seeded terrain, persistence across a restart, SetBrick
 * routing between chunks, and the save-file formats. Each test starts on the base class's fresh
 * world and reads files through WorldFile, which searches the ApplicationData tree that the base
 * class redirects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
	static string WorldFile(string name)
	{
		string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		// Single throws unless exactly one file of that name exists anywhere below the root.
		return Directory.GetFiles(root, name, SearchOption.AllDirectories).Single();
	}

	[Fact]
	public void Chunks_are_built_one_by_one_around_the_player_and_far_ones_are_dropped()
	{
		Menu();
		Click("Spiel starten");
		Assert.True(FM.HasSeedFile());
		Assert.Equal(World.currentworld.seed, FM.LoadSeed());
		// The label counts built chunks out of 45. Five are expected after ten waits, and the full
		// load within another eighty.
		Assert.NotNull(Drawn("0 / 45 Chunks"));
		Run("wait 10");
		Assert.NotNull(Drawn("5 / 45 Chunks"));
		Run("wait 80");
		Assert.True(Io.Loaded);
		Assert.All(Chunk.chunks, c => Assert.True((c.transform.position - new Vector3(0, 0, 0)).magnitude < 75));
		// Moving 1000 away must drop every chunk near the start and build the one under the new
		// position.
		Run("at 1000 150 1000", "wait 10");
		Assert.DoesNotContain(Chunk.chunks, c => c.transform.position.x < 500);
		Assert.NotNull(Chunk.FindChunk(new Vector3(1000, 0, 1000)));
	}

	[Fact]
	public void One_seed_gives_the_same_land_and_neighbouring_chunks_meet()
	{
		FM.SaveSeed(1234);
		StartGame();
		byte[,,] first = Chunk.FindChunk(Cell(0, 0, 0)).map;
		// Cells -1 and 0 lie in different chunks, so ground heights within one block show that the
		// chunks meet.
		Assert.InRange(Math.Abs(Top(-1, 7) - Top(0, 7)), 0, 1);
		Assert.Equal(Chunk.Grundgestein, Block(3, 0, 3));
		Assert.Equal(Chunk.Gras, Block(3, Top(3, 3), 3));
		Assert.Equal(Chunk.Erde, Block(3, Top(3, 3) - 3, 3));
		Assert.Equal(Chunk.Gestein, Block(3, Top(3, 3) - 4, 3));
		Program.Start();
		StartGame();
		Assert.Equal(first, Chunk.FindChunk(Cell(0, 0, 0)).map);
	}

	[Fact]
	public void A_changed_chunk_the_inventory_and_the_position_come_back_on_the_next_start()
	{
		StartGame();
		int top = Stand(5, 5);
		Assert.True(Chunk.FindChunk(Cell(5, 0, 5)).SetBrick(0, Cell(5, top, 5)));
		Give(5, 3);
		Run("wait 5");
		Vector3 position = GameObject.Find("PlayerObj").transform.position;
		// Everything asserted below must survive the Quit and a fresh Program.Start.
		Application.Quit();
		Program.Start();
		StartGame();
		Assert.True(Chunk.FindChunk(Cell(5, 0, 5)).loaded);
		Assert.Equal(0, Block(5, top, 5));
		Assert.Equal(new[] { 5, 3 }, new[] { Io.Inventory[0].ItemId, Io.Inventory[0].Amount });
		Assert.Equal(position, GameObject.Find("PlayerObj").transform.position);
	}

	[Fact]
	public void SetBrick_goes_to_the_chunk_that_holds_the_cell_and_refuses_what_is_there_or_nowhere()
	{
		StartGame();
		int top = Top(-1, 4);
		Chunk origin = Chunk.FindChunk(Cell(0, 0, 0));
		Assert.True(origin.SetBrick(Chunk.Gestein, Cell(-1, top + 1, 4)));
		// Cell -1 falls in the western chunk at local index 19, so chunks are 20 wide. The origin
		// chunk's GetByte has no such index and throws, while SetBrick forwards the write.
		Assert.Equal(Chunk.Gestein, Chunk.FindChunk(Cell(-1, 0, 4)).map[19, top + 1, 4]);
		Assert.Throws<IndexOutOfRangeException>(() => origin.GetByte(Cell(-1, top + 1, 4)));
		// The write is refused here because the cell is now filled, and at 5000 because no chunk
		// holds that cell.
		Assert.False(origin.SetBrick(Chunk.Gestein, Cell(-1, top + 1, 4)));
		Assert.False(origin.SetBrick(Chunk.Gestein, Cell(5000, 10, 0)));
	}

	[Fact]
	public void Chunk_files_hold_a_line_a_block_with_y_outermost_then_x_then_z()
	{
		StartGame();
		int top = Top(2, 3);
		Chunk.FindChunk(Cell(0, 0, 0)).SetBrick(5, Cell(2, top + 1, 3));
		string[] rows = File.ReadAllLines(WorldFile("Chunk (0,0).ChunkDat"));
		Assert.Equal(20 * 20 * 300, rows.Length);
		Assert.Equal("5", rows[(top + 1) * 400 + 2 * 20 + 3]);
	}

	[Fact]
	public void The_inventory_position_and_seed_files_and_their_fallbacks()
	{
		FM.saveInventory(new[] { new ItemStack { ItemId = 3, Amount = 7, AktuellerZustand = 2, parameter = new[] { "x" } } });
		// Only the id, amount and AktuellerZustand are written; parameter is left out.
		Assert.Equal(new[] { "3|7|2" }, File.ReadAllLines(WorldFile("Inventory.WorldData")));
		File.AppendAllLines(WorldFile("Inventory.WorldData"), new[] { "kaputt" });
		// The unreadable appended line fills no slot, so 25 slots come back with only the first
		// one set.
		ItemStack[] loaded = FM.loadInventory();
		Assert.Equal(25, loaded.Length);
		Assert.Equal(7, loaded[0].Amount);
		Assert.Null(loaded[1]);

		// With no file the position is 0,300,0. A saved y of -5 reads back as 300, and a first
		// line with only two fields is passed over for 4,5,6.
		Assert.Equal(new Vector3(0, 300, 0), FM.GetPlayerPos());
		FM.SavePlayerPos(new Vector3(1, -5, 2));
		Assert.Equal(new Vector3(1, 300, 2), FM.GetPlayerPos());
		File.WriteAllLines(WorldFile("PlayerPosition.WorldData"), new[] { "1|2", "4|5|6", "7|8|9" });
		Assert.Equal(new Vector3(4, 5, 6), FM.GetPlayerPos());
		FM.SaveSeed(42);
		Assert.Equal(new[] { "42" }, File.ReadAllLines(WorldFile("seed.WorldData")));
		FM.ResetWorld();
		Assert.False(FM.InventoryFileExists());
	}
}
