/*
 * Register puts the two builders into Engine.Scenes, and Engine.Load runs one after emptying the
 * scene. Every Awake waits until the builder returns, so fields may be set after AddComponent in
 * any order. Game sets up the player with World, the camera with PlayerIO, the chunk and
 * dropped-item templates, the selection frame, the bird sounds and a bunny. ItemTable and Recipe
 * turn short arguments into the item and recipe data that PlayerIO gets.
 */
using UnityEngine;

/// <summary>
/// The scenes 'menu' and 'game' with the objects and inspector values that the scene files would
/// hold. Art and sounds are blank named placeholders; the styles are plain.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These keys are the names that Engine.Load and Application.LoadLevel take.
		Engine.Scenes["menu"] = Menu;
		Engine.Scenes["game"] = Game;
	}

	/// <summary>
	/// The stub prints and records objects by this name, as in 'sound Intro' or a DrawTexture's
	/// text.
	/// </summary>
	static T Named<T>(string name) where T : Object, new() { return new T { name = name }; }

	/// <summary>
	/// The name shows as the last word of a recorded control.
	/// </summary>
	static GUIStyle Style(string name) { return new GUIStyle { name = name }; }

	static void Menu()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>().clip = Named<AudioClip>("Musik");
		MainMenu main = menu.AddComponent<MainMenu>();
		main.introsound = Named<AudioClip>("Intro");
		main.Credits = "Ein kleines Spiel aus Blöcken.\nIdee, Programmierung, Grafik und Ton: das Team.";
		main.buttonstyle = Style("buttonstyle");
		main.boxstyle = Style("boxstyle");
		main.RedCross = Style("RedCross");
		main.Background = Named<Texture>("Background");
		main.fadeOutTexture = Named<Texture2D>("fadeOutTexture");
	}

	static void Game()
	{
		Texture blocks = Named<Texture>("BlockTexture"), items = Named<Texture>("ItemTexture");

		// Made a prefab before its components are added, so Awaken skips them: the template Chunk
		// never joins Chunk.chunks or chunkWaiting.
		GameObject chunk = Engine.Prefab(new GameObject("Chunk"));
		chunk.AddComponent<MeshFilter>();
		chunk.AddComponent<MeshRenderer>();
		chunk.AddComponent<MeshCollider>();

		GameObject player = new GameObject("PlayerObj");
		// Fall moves the player down 50 per second, that is 1 per 0.02 s frame, once the world has
		// loaded and the cursor is locked.
		player.transform.position = new Vector3(0, 300, 0);
		player.AddComponent<CharacterController>();
		World world = player.AddComponent<World>();
		world.chunkFab = chunk.AddComponent<Chunk>();
		world.ChunkList = new GameObject("ChunkList").transform;
		player.AddComponent<Fall>();

		GameObject camera = new GameObject("Main Camera");
		// 0.8 above the player's start.
		camera.transform.position = new Vector3(0, 300.8f, 0);
		camera.transform.parent = player.transform;
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		PlayerIO io = camera.AddComponent<PlayerIO>();
		io.Items = ItemTable();
		// Ids are table index + 1: 'Bretter', 6, 4, 5, 1 makes 4 of id 6 (Bretter) from 1 of id 5
		// (Holz); the Spitzhacke needs 3 of id 6 and 2 of id 5.
		io.CraftingRezepte = new CraftRecipe[] {
			Recipe("Bretter", 6, 4, 5, 1),
			Recipe("Spitzhacke", 258, 1, 6, 3, 5, 2),
			Recipe("Schwert", 257, 1, 3, 2, 5, 1),
			Recipe("Schaufel", 259, 1, 6, 1, 5, 1)
		};
		// Every slot holds an empty ItemStack, so no slot is null.
		io.Inventory = new ItemStack[25];
		for(int i = 0; i < io.Inventory.Length; i++)
			io.Inventory[i] = new ItemStack();
		io.GameSounds = new Sounds[] {
			new Sounds { SoundName = "Blöcke", File = Named<AudioClip>("Block") },
			new Sounds { SoundName = "Aufheben", File = Named<AudioClip>("Aufheben") }
		};
		io.BlockTexture = blocks;
		io.ItemTexture = items;
		io.InventoryBottom = Named<Texture>("InventoryBottom");
		io.CursorText = Named<Texture>("CursorText");
		io.SelectedSlotText = Named<Texture>("SelectedSlotText");
		io.LoadingTexture = Named<Texture>("LoadingTexture");
		io.InventoryDesign = Style("InventoryDesign");
		io.ItemInfoBoxDesign = Style("ItemInfoBoxDesign");
		io.SelectedSlotDesign = Style("SelectedSlotDesign");
		io.buttonstyle = Style("buttonstyle");
		io.boxstyle = Style("boxstyle");
		io.TransparentTexture = Style("TransparentTexture");
		io.CraftingTexture = Style("CraftingTexture");
		io.RedCross = Style("RedCross");
		io.BoxStyle = Style("BoxStyle");

		// Also a template, so its DroppedItem gets no messages; the body is 0.2 high with radius
		// 0.1.
		GameObject drop = Engine.Prefab(new GameObject("ItemDrop"));
		drop.AddComponent<MeshRenderer>();
		CharacterController dropBody = drop.AddComponent<CharacterController>();
		dropBody.height = 0.2f;
		dropBody.radius = 0.1f;
		io.ItemDrop = drop.AddComponent<DroppedItem>();
		io.ItemDrop.ItemInfo = new ItemStack();
		io.ItemDrop.BlockGrid = blocks;
		io.ItemDrop.ItemGrid = items;

		// Not a prefab, so this frame is in the scene and its DestroyBlock is woken.
		io.SelectedBlock = new GameObject("SelectedBlock");
		io.SelectedBlock.AddComponent<MeshRenderer>();
		DestroyBlock cracks = io.SelectedBlock.AddComponent<DestroyBlock>();
		// Ten stages: DestroyBlock takes floor(current / needed * 9), so 2 of 5 gives 3.6, stage
		// 3.
		cracks.DestroyStages = new Texture[10];
		for(int i = 0; i < cracks.DestroyStages.Length; i++)
			cracks.DestroyStages[i] = Named<Texture>("DestroyStage" + i);

		AmbientSound birds = camera.AddComponent<AmbientSound>();
		birds.BirdSounds = new AudioClip[] { Named<AudioClip>("Vogel1"), Named<AudioClip>("Vogel2") };

		new GameObject("DroppedItems");

		GameObject bunny = new GameObject("Hase");
		bunny.transform.position = new Vector3(4, 100, 4);
		bunny.AddComponent<SkinnedMeshRenderer>();
		// Length 1, so Animation.isPlaying holds for 1 s, 50 frames, after Play.
		bunny.AddComponent<Animation>().AddClip(new AnimationClip { name = "Walk", length = 1 }, "Walk");
		Entity entity = bunny.AddComponent<Entity>();
		entity.EntityTyp = Entity.EntityType.Hase;
		// Id 260 is items[259], Fleisch.
		entity.Drops = new ItemStack[] { new ItemStack { ItemId = 260, Amount = 1 } };
		bunny.AddComponent<Bunny>();
		bunny.GetComponent<CharacterController>().height = 0.5f;
		bunny.GetComponent<CharacterController>().radius = 0.25f;
	}

	static ItemDefine Item(string name, ItemDefine.ItemType type, ItemDefine.BlockType block, int destroyTime, string description)
	{
		// An empty array rather than null, so no entry leaves IncreaseTimeAtBlock null.
		return new ItemDefine { ItemName = name, ItemTyp = type, BlockTyp = block, DestroyTime = destroyTime, Description = description, IncreaseTimeAtBlock = new ItemIncreaseTime[0] };
	}

	// Items[id - 1]; the ids between are blank.
	public static ItemDefine[] ItemTable()
	{
		// 260 entries cover ids 1 to 260; the filler entries are of type None with empty names.
		ItemDefine[] items = new ItemDefine[260];
		for(int i = 0; i < items.Length; i++)
			items[i] = Item("", ItemDefine.ItemType.None, ItemDefine.BlockType.Dekoration, 0, "");
		items[0] = Item("Gras", ItemDefine.ItemType.Construct, ItemDefine.BlockType.Erde, 1, "Erde, auf der Gras wächst.");
		items[1] = Item("Erde", ItemDefine.ItemType.Construct, ItemDefine.BlockType.Erde, 1, "Lockere Erde.");
		items[2] = Item("Gestein", ItemDefine.ItemType.Construct, ItemDefine.BlockType.Gestein, 5, "Hartes Gestein, nur mit der Spitzhacke abzubauen.");
		// Of all the entries, only Gestein gets this set here.
		items[2].DestroyWithoutIncreaseTime = false;
		items[3] = Item("Grundgestein", ItemDefine.ItemType.Construct, ItemDefine.BlockType.Undestroyable, 0, "Der Boden der Welt, unzerstörbar.");
		items[4] = Item("Holz", ItemDefine.ItemType.Construct, ItemDefine.BlockType.Holz, 2, "Ein Stamm aus Holz.");
		items[5] = Item("Bretter", ItemDefine.ItemType.Construct, ItemDefine.BlockType.Holz, 2, "Aus Holz gesägte Bretter.");
		items[256] = Item("Schwert", ItemDefine.ItemType.Weapon, ItemDefine.BlockType.Dekoration, 0, "Eine scharfe Klinge.");
		items[256].AngriffsSchaden = 5;
		items[257] = Item("Spitzhacke", ItemDefine.ItemType.Werkzeug, ItemDefine.BlockType.Dekoration, 0, "Baut Gestein schneller ab.");
		// BlockID 3 is Gestein, the same id as Chunk.Gestein.
		items[257].IncreaseTimeAtBlock = new ItemIncreaseTime[] { new ItemIncreaseTime { BlockID = 3, IncreaseTimeBy = 4 } };
		items[258] = Item("Schaufel", ItemDefine.ItemType.Werkzeug, ItemDefine.BlockType.Dekoration, 0, "Sticht Gras ab und lässt Erde zurück.");
		// On block 1, Gras, with the block afterwards set to 2, Erde; otherItemID 1 is the id of
		// Gras.
		items[258].IncreaseTimeAtBlock = new ItemIncreaseTime[] { new ItemIncreaseTime { BlockID = 1, IncreaseTimeBy = 1, ChangeBlockAfterDestroy = true, otherBlockId = 2, otherItemID = 1 } };
		items[259] = Item("Fleisch", ItemDefine.ItemType.Essen, ItemDefine.BlockType.Dekoration, 0, "Rohes Fleisch, stillt den Hunger.");
		items[259].FoodHealLife = 2;
		return items;
	}

	// The result, then pairs of id and amount that it needs.
	static CraftRecipe Recipe(string name, int id, int amount, params int[] needs)
	{
		CraftRecipe recipe = new CraftRecipe { RecipeName = name, ItemToCraft = new ItemStack { ItemId = id, Amount = amount } };
		// Half the count, floored: an odd count drops its last number; (6, 3, 5, 2) gives 3 of id
		// 6 and 2 of id 5.
		recipe.RequieresItems = new ItemStack[needs.Length / 2];
		for(int i = 0; i < recipe.RequieresItems.Length; i++)
			recipe.RequieresItems[i] = new ItemStack { ItemId = needs[2 * i], Amount = needs[2 * i + 1] };
		return recipe;
	}
}
