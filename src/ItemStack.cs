/*
 * Serializable stack: an item id, its Amount, AktuellerZustand and string parameters.
 */
using System;

[Serializable]
public class ItemStack 
{
    public int ItemId;
    public int Amount;
    public int AktuellerZustand;
    public string[] parameter;
}
