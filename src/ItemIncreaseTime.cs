/*
 * Serializable per-block entry; otherItemAmount starts at one unless set in the inspector.
 */
using System;

[Serializable]
public class ItemIncreaseTime 
{
    public int BlockID;
    public int IncreaseTimeBy;
    public bool ChangeBlockAfterDestroy;
    public int otherBlockId;
    public int otherItemID;
    public int otherItemAmount=1;
}
