/*
 * Serializable recipe: the ItemStack produced and the ItemStacks it requires.
 */
using System;

[Serializable]
public class CraftRecipe 
{
    public ItemStack ItemToCraft;
	public ItemStack[] RequieresItems;
	public string RecipeName = string.Empty;
}
