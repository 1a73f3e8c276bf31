/*
 * Serializable per-item settings edited in the inspector, with Description shown as a multiline
 * box; IncreaseTimeAtBlock holds ItemIncreaseTime entries each naming a BlockID, and
 * DestroyWithoutIncreaseTime defaults to true.
 */
using System;
using UnityEngine;

[Serializable]

public class ItemDefine
{
    public string ItemName;
    public ItemType ItemTyp;
    [Multiline]
    public string Description;
    public BlockType BlockTyp;
    public int MaxZustand;
    public int AngriffsSchaden;
    public int DestroyTime;
    public ItemIncreaseTime[] IncreaseTimeAtBlock;
    public int FoodHealLife;
    
    public bool DestroyWithoutIncreaseTime = true;
    
    public enum BlockType
    {
        Blätter,
        Gestein,
        Wolle,
        Holz,
        Erze,
        Erzblock,
        Erde,
        Dekoration,
        Fahrzeuge,
        Undestroyable
    }
    
    public enum ItemType
    {
		Weapon,
        Werkzeug,
        Vehicle,
        Construct,
        Use,
		Crafting,
		Fuel,
		Essen,
        None
    }
} 
