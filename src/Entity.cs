/*
 * Holds an entity's life points, set from EntityTyp at start. RemoveLife subtracts damage and
 * tints the skinned mesh red; at zero or below it drops each ItemStack in Drops through PlayerIO
 * one unit above the entity and destroys it. Update restores the colour and removes entities below
 * y -100.
 */
using UnityEngine;

public class Entity : MonoBehaviour {
public EntityType EntityTyp;
public int Leben;
private float timer;
public ItemStack[] Drops;
	// Use this for initialization
	void Start () {
		SetMaxLife();
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y<-100)
			Destroy(gameObject);
		// RemoveLife zeroes timer, so the red tint lasts 0.1 seconds; past that the timer stops
		// counting and white is reapplied every frame.
		if(timer>=0.1f)
		{
		SkinnedMeshRenderer render= transform.GetComponentInChildren<SkinnedMeshRenderer>();
		if(render!=null)
			 render.material.color = Color.white;
		}
		else timer+=Time.deltaTime;
	}
	
	public void SetMaxLife()
	{
		if(EntityTyp==EntityType.Hase)
			Leben=5;
		else if(EntityTyp==EntityType.Kuh)
			Leben=15;
		else if(EntityTyp==EntityType.Wolf)
			Leben=20;
		else if(EntityTyp==EntityType.Schwein)
			Leben=15;
		else if(EntityTyp==EntityType.Wanderer)
			Leben=50;
		else if(EntityTyp==EntityType.Panzer)
			Leben=150;
		else if(EntityTyp==EntityType.Flugzeug)
			Leben=150;
		else if(EntityTyp==EntityType.Auto)
			Leben=100;
	}
	public void RemoveLife(int toremove)
	{
		Leben-=toremove;
		SkinnedMeshRenderer render= transform.GetComponentInChildren<SkinnedMeshRenderer>();
		if(render!=null)
			render.material.color = Color.red;
		timer=0;
		if(Leben<=0)
		{
			if(Drops.Length!=0)
			{
			Vector3 cordinates=new Vector3(transform.position.x,transform.position.y+1,transform.position.z);
			for(int i=0;i<Drops.Length;i++)
			PlayerIO.currentPlayerIO.DropItem(Drops[i].ItemId,Drops[i].Amount,Drops[i].AktuellerZustand,Drops[i].parameter,cordinates);
			}
		RemoveEntity();
		}
	}
	public void RemoveEntity()
	
	{
		Destroy(gameObject);		
	}
	public enum EntityType
	{
		Hase,
		Kuh,
		Wolf,
		Schwein,
		Wanderer,
		Panzer,
		Flugzeug,
		Auto
	}
}
