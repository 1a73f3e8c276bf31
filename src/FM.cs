/*
 * Saves the world as text files under .GodOfBlock in the user's application data folder: the seed,
 * the player position, the inventory and one file per chunk named after its GameObject. Every
 * method except ResetWorld first calls CreateMapPath so the World and Chunks folders exist;
 * ResetWorld deletes the whole World folder. Chunk files hold one block byte per line in y, then
 * x, then z order, sized by the current World's chunk dimensions, so loading and saving must agree
 * on both.
 */
using UnityEngine;
using System;
using System.IO;

public class FM : MonoBehaviour {

	/// <summary>
	/// Built once when the class is first used; every path below appends to it.
	/// </summary>
	static string appdatapath=Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"/.GodOfBlock";

	public static bool ChunkFileExists(Chunk chunk)
	{
		CreateMapPath();
		string path=appdatapath+"/World/Chunks/"+chunk.gameObject.name+".ChunkDat";
		if(File.Exists(path))
				return true;
			
		return false;
	}
	public static bool HasSeedFile()
	{
		CreateMapPath();
		string path=appdatapath+"/World/seed.WorldData";
		if(File.Exists(path))
				return true;
			
		return false;
	}
	public static void SaveSeed(int seed)
	{
		CreateMapPath();
		string path=appdatapath+"/World/seed.WorldData";
		string[] rows={seed+""};
		File.WriteAllLines(path,rows);
	}
	public static int LoadSeed()
	{
		CreateMapPath();
		string path=appdatapath+"/World/seed.WorldData";
		string[] rows=File.ReadAllLines(path);
		return int.Parse(rows[0]);
	}
   public static void CreateMapPath()
	{
		if(!Directory.Exists(appdatapath+"/World"))
			Directory.CreateDirectory(appdatapath+"/World");
		if(!Directory.Exists(appdatapath+"/World/Chunks"))
			Directory.CreateDirectory(appdatapath+"/World/Chunks");
	}
	
	public static byte[,,] LoadChunkMap(Chunk chunk)
	{
		CreateMapPath();
		
		// Returns null when the chunk has no file yet.
		if(!ChunkFileExists(chunk)) return null;
		
		string path=appdatapath+"/World/Chunks/"+chunk.gameObject.name+".ChunkDat";
		int chunkWidth=World.currentworld.chunkWidth;
		int chunkHeight=World.currentworld.chunkHeight;
		byte[,,] chunkmap=new byte[chunkWidth,chunkHeight,chunkWidth];
		string[] rows=File.ReadAllLines(path);
		int index=0;
		for(int y=0;y<chunkHeight;y++)
		for(int x=0;x<chunkWidth;x++)
		for(int z=0;z<chunkWidth;z++)
		{
			chunkmap[x,y,z]=(byte)int.Parse(rows[index]);
			index++;
		}
		return chunkmap;
	}
	
	public static bool SaveChunkMap(Chunk chunk)
	{
		CreateMapPath();
		string path=appdatapath+"/World/Chunks/"+chunk.gameObject.name+".ChunkDat";
		int chunkWidth=World.currentworld.chunkWidth;
		int chunkHeight=World.currentworld.chunkHeight;
		byte[,,] chunkmap=chunk.map;
		string[] rows=new string[chunkWidth*chunkWidth*chunkHeight];
		int index=0;
		for(int y=0;y<chunkHeight;y++)
		for(int x=0;x<chunkWidth;x++)
		for(int z=0;z<chunkWidth;z++)
		{
			rows[index]=chunkmap[x,y,z]+"";
			index++;
		}
		File.WriteAllLines(path,rows);
		return true;
	}
	
	public static bool saveInventory(ItemStack[] inv)
	{
		CreateMapPath();
		string path=appdatapath+"/World/Inventory.WorldData";
		string[] rows=new string[inv.Length];
		for(int i=0;i<inv.Length;i++)
		{
			// Each slot becomes id|amount|AktuellerZustand; the parameter array is not stored.
			rows[i]=inv[i].ItemId+"|"+inv[i].Amount+"|"+inv[i].AktuellerZustand;
		}
		File.WriteAllLines(path,rows);
		return true;
	}
	
	public static bool InventoryFileExists()
	{
		CreateMapPath();
		string path=appdatapath+"/World/Inventory.WorldData";
		
		if(File.Exists(path))
				return true;
			
		return false;
	}
	
	
	public static bool SavePlayerPos(Vector3 pos)
	{
		CreateMapPath();
		string path=appdatapath+"/World/PlayerPosition.WorldData";
		// A negative height is saved as 300, the same height GetPlayerPos returns when no valid
		// line exists.
		if(pos.y<0)
			pos.y=300;
		string[] rows={pos.x+"|"+pos.y+"|"+pos.z};
		File.WriteAllLines(path,rows);
		return true;
	}
	public static Vector3 GetPlayerPos()
	{
		CreateMapPath();
		string path=appdatapath+"/World/PlayerPosition.WorldData";
		
		if(File.Exists(path))
		{
		string[] rows=File.ReadAllLines(path);
		for(int i=0;i<rows.Length;i++)
		{
			string[] p=rows[i].Split('|');
			Vector3 v = new Vector3();
			// The first line with exactly three fields is used; both the write and the parse use
			// the current culture's number format.
			if(p.Length == 3)
			{
				v.x=float.Parse(p[0]);
				v.y=float.Parse(p[1]);
				v.z=float.Parse(p[2]);
				return v;
			}
		}
		}
		return new Vector3(0,300,0);
	}
	
	public static ItemStack[] loadInventory()
	{
		CreateMapPath();
		string path=appdatapath+"/World/Inventory.WorldData";
		
		if(File.Exists(path))
		{
		string[] rows=File.ReadAllLines(path);
		// Line i fills slot i; lines that do not split into three fields leave their slot null.
		ItemStack[] stack=new ItemStack[25];
		for(int i=0;i<rows.Length;i++)
		{
			string[] p=rows[i].Split('|');
			ItemStack s = new ItemStack();
			if(p.Length == 3)
			{
				s.ItemId=int.Parse(p[0]);
				s.Amount=int.Parse(p[1]);
				s.AktuellerZustand=int.Parse(p[2]);
				stack[i]=s;
			}
		}
		return stack;
		}
		return null;
	}
	
	public static void ResetWorld()
	{
		if(Directory.Exists(appdatapath+"/World"))
			Directory.Delete(appdatapath+"/World",true);
	}
}
