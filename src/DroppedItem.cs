/*
 * Turns an ItemStack into a pickup in the world. Start picks the block or item atlas and the tile
 * for the id, sizes the object and stops it colliding with the player and other drops. While the
 * cursor is locked it sinks each frame, spins when grounded and is lifted to y 150 if it falls
 * below zero. After two seconds it can be collected within 1.5 units of the player, and after 600
 * seconds it is destroyed.
 */
using UnityEngine;

public class DroppedItem : MonoBehaviour {
	public ItemStack ItemInfo;
	public Texture BlockGrid;
	public Texture ItemGrid;
	public static GameObject Player;
	private float isLaying;
	// Use this for initialization
	void Start () {
		if(ItemInfo.ItemId==0)
			Destroy(gameObject);
		if(Player==null)
			Player=GameObject.Find("PlayerObj");
		transform.parent=GameObject.Find("DroppedItems").transform;
		MeshRenderer render = GetComponent<MeshRenderer>();
		render.material.shader=Shader.Find("Transparent/Cutout/Diffuse");
		render.material.SetFloat("_Cutoff",0.1f);
		render.material.SetTextureScale ("_MainTex",new Vector2 (0.0625f,0.0625f));
		int itemid=ItemInfo.ItemId;
		// Ids above 256 use the item atlas as a thin flat card; subtracting 256 reuses the tile
		// math, so id 260 shows tile 3.
		if(ItemInfo.ItemId>256)
		{
			transform.localScale=new Vector3(0.5f,0.5f,0.0001f);
			render.material.SetTexture("_MainTex",ItemGrid);
			itemid-=256;
		}
		else
		{
			transform.localScale=new Vector3(0.2f,0.2f,0.2f);
			render.material.SetTexture("_MainTex",BlockGrid);
		}
		// The atlas is a 16 by 16 grid, each tile 0.0625 wide; tile itemid-1 lies in column
		// (itemid-1)%16 and row (itemid-1)/16 from the top.
		float x_texcoord=(0.0625f)*((itemid-1)%16);
		float y_texcoord=1-(0.0625f)*((itemid-1)/16+1);
		render.material.SetTextureOffset("_MainTex",new Vector2(x_texcoord,y_texcoord));
		gameObject.layer=2;
		Physics.IgnoreCollision(gameObject.collider,GameObject.Find("PlayerObj").collider);
		Physics.IgnoreLayerCollision(gameObject.layer,gameObject.layer);
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.lockCursor)
		{
		CharacterController controller = GetComponent<CharacterController>();
		if(controller.isGrounded)
			transform.Rotate(0,20f*Time.deltaTime,0);
		controller.Move(new Vector3(0,-4f*Time.deltaTime,0));
		if(isLaying>=2f)
		{
		if(Vector3.Distance(transform.position,Player.transform.position)<=1.5)
		{
			int remove=0;
			PlayerIO.currentPlayerIO.GetComponent<AudioSource>().PlayOneShot(PlayerIO.currentPlayerIO.GameSounds[1].File);
			for(int i=0;i<ItemInfo.Amount;i++)
			{
				if(PlayerIO.currentPlayerIO.AddItemToInventory(ItemInfo.ItemId,1))
					remove++;
			}
			// Only units the inventory accepted are removed, so a partly collected stack stays
			// with the remainder.
			if(remove==ItemInfo.Amount)
				Destroy(gameObject);
			else
				ItemInfo.Amount-=remove;
		}
		}
		if(isLaying>=600f)
			Destroy(gameObject);
		if(transform.position.y<0f)
			transform.position=new Vector3(transform.position.x,150f,transform.position.z);
		isLaying+=Time.deltaTime;
	}
	}
}
