/*
 * Tests the inventory window, hotbar selection, dropping, crafting and the stacking rules by
 * driving clicks and keys, then checking Io.Inventory, the drawn GUI and the saved inventory. The
 * local Slot turns a stack into an id and amount pair for compact comparisons, beside the
 * inherited Slot(int) used in click and mouse lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : Play
{
	static int[] Slot(ItemStack s) { return new[] { s.ItemId, s.Amount }; }

	[Fact]
	public void The_inventory_gives_by_id_shows_the_slots_and_moves_swaps_and_stacks_them()
	{
		StartGame();
		// Opens the window and types id 1 and amount 10 into the two fields; Set then gives them
		// as one stack in slot 0.
		Run("key I", "click 76 13", "type 1", "click 76 37", "type 10");
		Click("Set");
		Assert.Equal(new[] { 1, 10 }, Slot(Io.Inventory[0]));
		Assert.NotNull(Drawn("BlockTexture (0, 0.94, 0.06, 0.06)"));
		Assert.NotNull(Drawn("x10"));
		// Hovering over a slot for one frame shows its name with the amount and its description.
		Run("mouse " + Slot(0), "wait 1");
		Assert.NotNull(Drawn("Gras x10"));
		Assert.NotNull(Drawn("Beschreibung: " + Io.Items[0].Description));

		// A click picks a stack up and a second click puts it down: onto an empty slot it moves,
		// and onto a filled one the two swap.
		Run("click " + Slot(0), "click " + Slot(7));
		Assert.Equal(new[] { 1, 10 }, Slot(Io.Inventory[7]));
		Give(2, 5);
		Run("click " + Slot(0), "click " + Slot(7));
		Assert.Equal(new[] { 2, 5 }, Slot(Io.Inventory[7]));
		Assert.Equal(new[] { 1, 10 }, Slot(Io.Inventory[0]));
		// Picking slot 7 up and putting it straight back leaves nothing carried, so the click on
		// slot 3 puts nothing there.
		Run("click " + Slot(7), "click " + Slot(7), "click " + Slot(3));
		Assert.Equal(0, Io.Inventory[3].ItemId);

		// Slot 0 holds 10, so 89 of the 90 fill it to 99 and 1 goes to slot 1; moving that 1 onto
		// the full stack leaves both as they were.
		Give(1, 90);
		Run("click " + Slot(1), "click " + Slot(0));
		Assert.Equal(new[] { 1, 99 }, Slot(Io.Inventory[0]));
		Assert.Equal(new[] { 1, 1 }, Slot(Io.Inventory[1]));
		// A right click on the empty slot 2 picks nothing up, so it stays empty.
		Run("click " + Slot(2) + " right", "click " + Slot(2));
		Assert.Equal(0, Io.Inventory[2].ItemId);

		Give(257, 1);
		Run("mouse " + Slot(2), "wait 1");
		Assert.Contains(Engine.Drawn, c => c.Text.EndsWith("Schaden: 5"));
		Run("key I");
		Assert.False(Io.showinventory);
		Run("key I", "key Escape");
		Assert.False(Io.showinventory || Io.showMenu);
	}

	[Fact]
	public void Keys_one_to_five_and_the_wheel_choose_the_hotbar_slot_and_the_frame_follows()
	{
		StartGame();
		float first = Drawn("SelectedSlotDesign").Rect.x;
		Run("key Alpha3");
		Assert.Equal(2, Io.selectedSlot);
		// Two hotbar steps, in integer then float arithmetic: 2 * 1024 = 2048, / 10 = 204, * 4 =
		// 816, / 5 = 163.2 from the first slot.
		Assert.Equal(first + 2 * 1024 / 10 * 4 / 5f, Drawn("SelectedSlotDesign").Rect.x, 1);
		Run("scroll -1");
		Assert.Equal(3, Io.selectedSlot);
		// The wheel wraps over the five slots: down from slot 4 gives 0, and up from 0 gives 4.
		Run("key Alpha5", "scroll -1");
		Assert.Equal(0, Io.selectedSlot);
		Run("scroll 1");
		Assert.Equal(4, Io.selectedSlot);
	}

	[Fact]
	public void Tab_drops_one_and_ctrl_tab_the_whole_stack_and_the_inventory_is_saved()
	{
		StartGame();
		Give(2, 5);
		Run("key Tab", "wait 1");
		Assert.Equal(4, Io.Inventory[0].Amount);
		Assert.Equal(1, Drops().Single().GetComponent<DroppedItem>().ItemInfo.Amount);
		// Holding LeftControl makes Tab drop the remaining 4 at once, and the saved inventory
		// already shows slot 0 empty.
		Run("hold LeftControl", "key Tab", "release LeftControl", "wait 1");
		Assert.Equal(0, Io.Inventory[0].ItemId);
		Assert.Contains(Drops(), d => d.GetComponent<DroppedItem>().ItemInfo.Amount == 4);
		Assert.Equal(0, FM.loadInventory()[0].ItemId);

		Give(16, 1);
		Run("key Tab", "wait 1");
		MeshRenderer drop = Drops().Single(d => d.GetComponent<DroppedItem>().ItemInfo.ItemId == 16).GetComponent<MeshRenderer>();
		Assert.Equal(new Vector2(0.9375f, 0.9375f), drop.material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void Crafting_shows_what_the_inventory_can_make_crafts_on_a_click_and_closes()
	{
		StartGame();
		Run("key I");
		Click("CraftingTexture");
		Assert.NotNull(Drawn("Keine Craftingrezepte"));
		Click("RedCross");
		Assert.False(Io.CraftingMenu);

		Give(5, 3);
		Run("key I");
		Click("CraftingTexture");
		// Three logs allow just one recipe, so one recipe button is drawn.
		Assert.Single(Engine.Drawn, c => c.Style == "TransparentTexture" && c.Kind == "Button");
		Run("mouse 70 70", "wait 1");
		Assert.NotNull(Drawn("Bretter x4"));
		Assert.NotNull(Drawn("Benötigt:\nHolz x1\n"));
		// One log makes 4 boards: slot 0 goes from 3 to 2 and the boards land in slot 1.
		Run("click 70 70");
		Assert.NotNull(Drawn("Crafted!"));
		Assert.Equal(new[] { 5, 2, 6, 4 }, new[] { Io.Inventory[0].ItemId, Io.Inventory[0].Amount, Io.Inventory[1].ItemId, Io.Inventory[1].Amount });
		// The message still shows after 60 frames. After 110, boards and logs together offer 3
		// recipes, and three fit without a scrollbar.
		Run("wait 60");
		Assert.NotNull(Drawn("Crafted!"));
		Run("wait 50");
		Assert.Equal(3, Engine.Drawn.Count(c => c.Style == "TransparentTexture" && c.Kind == "Button"));
		Assert.Null(Drawn("VerticalScrollbar"));

		// Eight recipes overflow the rows, so a scrollbar is drawn; a click near its bottom
		// scrolls to about the last row, 1.9 to 2.
		Io.CraftingRezepte = Enumerable.Repeat(Io.CraftingRezepte[0], 8).ToArray();
		Run("wait 1");
		Rect bar = Engine.Drawn.Single(c => c.Kind == "VerticalScrollbar").Rect;
		Run("click " + (int)(bar.x + 2) + " " + (int)(bar.y + bar.height - 2));
		Assert.InRange(Io.CurrentRow, 1.9f, 2);
	}

	[Fact]
	public void Crafting_takes_and_gives_nothing_when_the_result_does_not_fit()
	{
		StartGame();
		Give(5, 1);
		Give(6, 97);
		Give(257, 23);
		Run("key I");
		Click("CraftingTexture");
		// The recipe gives 4 boards, but slot 1 holds 97 (97 + 4 = 101, over 99) and the 23 tools
		// take a slot each, so the craft is refused and nothing is taken.
		Run("click 70 70");
		Assert.Null(Drawn("Crafted!"));
		Assert.Equal(new[] { 5, 1, 6, 97 }, Io.Inventory.Take(2).SelectMany(Slot));
	}

	[Fact]
	public void Stacks_fill_up_to_99_tools_and_weapons_take_a_slot_each_and_removal_goes_slot_by_slot()
	{
		StartGame();
		Give(1, 90);
		Give(1, 20);
		// 90 + 20 = 110 splits into 99 in slot 0 and 11 in slot 1.
		Assert.Equal(new[] { 99, 11 }, new[] { Io.Inventory[0].Amount, Io.Inventory[1].Amount });
		Give(257, 2);
		Give(258, 1);
		Assert.Equal(new[] { 257, 1, 257, 1, 258, 1 }, Io.Inventory.Skip(2).Take(3).SelectMany(Slot));

		// Removing 100 empties slot 0 first and takes 1 from slot 1. Asking for 11 of the 10 left
		// fails and takes nothing.
		Assert.True(Io.RemoveItemFromInventory(1, 100));
		Assert.Equal(new[] { 0, 0, 1, 10 }, Io.Inventory.Take(2).SelectMany(Slot));
		Assert.False(Io.RemoveItemFromInventory(1, 11));
		Assert.Equal(10, Io.Inventory[1].Amount);

		// 139 fills slot 1 from 10 to 99 and puts the other 50 in the empty slot 0. Removal then
		// starts at slot 0, leaving 47 there.
		Give(1, 139);
		Assert.True(Io.RemoveItemFromInventory(1, 3));
		Assert.Equal(new[] { 47, 99 }, new[] { Io.Inventory[0].Amount, Io.Inventory[1].Amount });
		// An amount of zero is refused.
		Assert.False(Io.AddItemToInventory(1, 0));
	}
}
