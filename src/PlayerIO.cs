using UnityEngine;
using System.Collections;

public class PlayerIO : MonoBehaviour {

	public static PlayerIO currentPlayerIO;

	//Inventory
	public bool showinventory = false;
	public bool showMenu = false;
	public bool CraftingMenu = false;

	Rect inventoryPos;
	public Texture InventoryBottom;
	public GUIStyle InventoryDesign;
	public int MaxInventoryBorder = 30;

	public ItemDefine[] Items;
	public ItemStack[] Inventory;

	public Texture BlockTexture;
	public Texture ItemTexture;

	public GUIStyle ItemInfoBoxDesign;
	int displayiteminfoid;

	Rect[] SlotRects = new Rect[25];

	int MouseOverSlot = -1; //Sondervariable
	int ItemInHandSlot = -1; //Sondervariable

	public int MaxStackSize = 99;

	public Texture CursorText;
	public Texture SelectedSlotText;

	public GUIStyle SelectedSlotDesign;

	public float interactionRange = 6f;

	//slots
	public int selectedSlot = 0;

	//Ein temporäre variable, zum besserung des Balkens.
	public float currentBuildTime = 0;
	Vector3 currentBuildBlock;
	//GameObject für Destroy-Animation + Wahl-Rahmen
	public GameObject SelectedBlock;

	//Ein Ladebild?
	public Texture LoadingTexture;
	//Checkt ob das Spiel bereits geladen ist.
	public bool Loaded = false;

	public GUIStyle buttonstyle;
	public GUIStyle boxstyle;

	//Rechteck, in dem sich ein Item befindet, welches referiert wird. (In der Hand)
	Rect DraggedItemRect;

	public GUIStyle TransparentTexture;
	//Öffne Crafting.
	public GUIStyle CraftingTexture;
	public GUIStyle RedCross;

	public CraftRecipe[] CraftingRezepte;

	//Für die Zeitmessung per Crafting.
	float CurrentDisplayTime = 0f;
	bool DisplayCraftedText = false;

	public GUIStyle BoxStyle;

	//Sound einstellungen
	public Sounds[] GameSounds;

	string itemid = ""; //only for testing
	string itemamount = ""; //only for testing

	public float CurrentRow;

	public DroppedItem ItemDrop;

	float SecondTimer = 0;

	public int FPS;
	int countedFPS = 0;

	// Use this for initialization
	void Awake(){
		Loaded = false;

		//Inventory-Fenster
		inventoryPos.x = 0;
		inventoryPos.y = 0;
		// The division is an integer division, so a height of 1080 gives 270 * 3 = 810. The window
		// is square and its size depends only on the screen height.
		inventoryPos.width = (Screen.height/4)*3;
		inventoryPos.height = (Screen.height/4)*3;

		//So nicht erst im nachhinein

		CalculateSlots();
	}

	void Start () {
		Loaded = false;
		currentPlayerIO = this;

		Screen.lockCursor = true;

		//Inventory-Fenster
		inventoryPos.x = 0;
		inventoryPos.y = 0;
		inventoryPos.width = (Screen.height/4)*3;
		inventoryPos.height = (Screen.height/4)*3;

		// GetInt returns 0 when the key is missing, so a first run starts with a sight value of 5.
		if(PlayerPrefs.GetInt("sightview") == 0){
			PlayerPrefs.SetInt("sightview", 5);
		}

		//Checks if last Inventory exisitert.
		if(FM.InventoryFileExists()){
			Inventory = FM.loadInventory();
		}
		GameObject.Find("PlayerObj").transform.position = FM.GetPlayerPos();

		// The view range is the sight value times three quarters of a chunk width, using integer
		// division. A value of 5 with a chunk width of 16 gives 5 * 12 = 60.
		World.currentworld.viewRange = PlayerPrefs.GetInt("sightview")*((World.currentworld.chunkWidth/4)*3);
	}

	// Update is called once per frame
	void Update () {
		//Standard out of bounds loop

		if(this.transform.position.y < -100f){
			this.transform.position = new Vector3(this.transform.position.x,300,this.transform.position.z);
		}

		// Frames are counted until one second of deltaTime has built up. The frame that passes the
		// one-second mark only publishes the count and resets it, without counting itself.
		if(SecondTimer < 1)
		{
			countedFPS++;
			SecondTimer += Time.deltaTime;
		}
		else
		{
			SecondTimer = 0;
			FPS = countedFPS;
			countedFPS = 0;
		}

		if(!Loaded){
			Screen.lockCursor = false;
			// Loading ends only when no chunk is waiting and more than one chunk exists. Until
			// then the cursor stays free so the loading screen is shown.
			if(Chunk.chunkWaiting.Count == 0 && Chunk.chunks.Count > 1){
				Loaded = true;
				Screen.lockCursor = true;
			}
		}
		else
		{

			//OPEN/CLOSE INVENTORY
			if (Input.GetKeyDown (KeyCode.I)) {
				// The inventory does not open while the pause menu is showing. Closing the
				// inventory also drops whatever item is held on the cursor.
				if(!showMenu){
					if(showinventory){
						showinventory = false;
						ItemInHandSlot = -1; //Aktiviert die Referierung, also besser rauslassen.
					}
					else
					{
						showinventory = true;
					}
				}
			}
			//OPEN MENU
			else if(Input.GetKeyDown(KeyCode.Escape)){
				//If inventory is closed
				if(!showinventory){
					//While it is open, no need for the menu
					if(showMenu){
						showMenu = false;
					}
					else
					{
						showMenu = true;
					}
				}
				else
				{
					// Escape closes an open inventory first. It only toggles the menu when the
					// inventory is already closed.
					showinventory = false;
					ItemInHandSlot = -1; //Aktiviert die Referierung, also besser rauslassen.
				}
			}
			else if(Input.GetKeyDown(KeyCode.Tab)){
				// Tab drops from the selected hotbar slot. With Ctrl held it drops the whole
				// stack, otherwise one item. A slot whose count reaches 0 is cleared to id 0,
				// which is the marker for an empty slot.
				if(Inventory[selectedSlot].ItemId != 0 && Inventory[selectedSlot].Amount != 0){
					if(Input.GetKey(KeyCode.LeftControl)){
						//Ganzer Stack dropt.
						DropItem(Inventory[selectedSlot].ItemId,Inventory[selectedSlot].Amount, Inventory[selectedSlot].AktuellerZustand, Inventory[selectedSlot].parameter,this.transform.position);
						Inventory[selectedSlot].ItemId = 0;
						Inventory[selectedSlot].Amount = 0;
					}
					else
					{
						//Ein Item weniger
						DropItem(Inventory[selectedSlot].ItemId,1, Inventory[selectedSlot].AktuellerZustand, Inventory[selectedSlot].parameter,this.transform.position);
						Inventory[selectedSlot].Amount -= 1;
						if(Inventory[selectedSlot].Amount == 0){
							Inventory[selectedSlot].ItemId = 0;
						}
					}
					FM.saveInventory(Inventory);
				}
			}


			
			//Inventory hot-Referenz:
			if(showinventory){
				
				//LeftClick:
				if(Input.GetMouseButtonDown(0)){
					if(MouseOverSlot != -1){ //Der gelbe Balken sollte schon angezeigt werden.
						
						
						// Clicking once picks up a slot, but only if it holds something. The
						// second click decides what happens: putting it back on the same slot,
						// moving it to an empty slot, stacking with the same id, or swapping with
						// a different id.
						if(ItemInHandSlot == -1){ //Item wurde noch nicht referiert
							//Item referieren, nur wenn der Slot auch ein Item enthält.
							if(Inventory[MouseOverSlot].ItemId != 0){
								ItemInHandSlot = MouseOverSlot;
							}
							
						}
						else
						{
							if(MouseOverSlot == ItemInHandSlot){
								ItemInHandSlot = -1;
								FM.saveInventory(Inventory);
							}
							//Item wird dann NACH referieren in Slot referiert, welcher MouseOver ist.
							else if(Inventory[MouseOverSlot].ItemId == 0) //Wenn in diesem Slot nichts ist
							{
								//ItemID Referierung
								Inventory[MouseOverSlot].ItemId = Inventory[ItemInHandSlot].ItemId;
								Inventory[MouseOverSlot].Amount = Inventory[ItemInHandSlot].Amount;
								Inventory[MouseOverSlot].AktuellerZustand = Inventory[ItemInHandSlot].AktuellerZustand;
								Inventory[MouseOverSlot].parameter = Inventory[ItemInHandSlot].parameter;
								
								
								//Slot wird geleert.
								Inventory[ItemInHandSlot].ItemId = 0;
								Inventory[ItemInHandSlot].Amount = 0;
								Inventory[ItemInHandSlot].AktuellerZustand = 0;
								Inventory[ItemInHandSlot].parameter = null;
								
								ItemInHandSlot = -1;
								
								FM.saveInventory(Inventory);
							}
							else if(Inventory[MouseOverSlot].ItemId == Inventory[ItemInHandSlot].ItemId){
								//Wenn gleiche ID
								//Stacken:
								
								int MaxSize = GetMaxStackSize(Inventory[ItemInHandSlot].ItemId);
								
								if(Inventory[MouseOverSlot].Amount + Inventory[ItemInHandSlot].Amount > MaxSize){
									
									Inventory[MouseOverSlot].Amount += Inventory[ItemInHandSlot].Amount;
									// With an overflow, the target slot keeps MaxSize and the rest
									// stays in the hand slot. For example, 80 + 40 leaves 99 in
									// the target and 21 in the hand, and the item stays picked up.
									Inventory[ItemInHandSlot].Amount = Inventory[MouseOverSlot].Amount - MaxSize;
									Inventory[MouseOverSlot].Amount = MaxSize;
									
								}
								else
								{
									
									// When everything fits, the hand slot is emptied and released.
									Inventory[MouseOverSlot].Amount += Inventory[ItemInHandSlot].Amount;
									Inventory[ItemInHandSlot].ItemId = 0;
									Inventory[ItemInHandSlot].Amount = 0;
									
									ItemInHandSlot = -1;
								}
								
								//Inventory Speichern
								FM.saveInventory(Inventory);
								
							}
							else if(Inventory[MouseOverSlot].ItemId != Inventory[ItemInHandSlot].ItemId){
								//Swapping:
								
								int TemporaryItemID = Inventory[MouseOverSlot].ItemId;
								int TemporaryItemAmount = Inventory[MouseOverSlot].Amount;
								int TemporaryItemZustand = Inventory[MouseOverSlot].AktuellerZustand;
								string[] TemporaryItemParameter = Inventory[MouseOverSlot].parameter;
								
								//Swapping:
								Inventory[MouseOverSlot].ItemId = Inventory[ItemInHandSlot].ItemId;
								Inventory[MouseOverSlot].Amount = Inventory[ItemInHandSlot].Amount;
								Inventory[MouseOverSlot].AktuellerZustand = Inventory[ItemInHandSlot].AktuellerZustand;
								Inventory[MouseOverSlot].parameter = Inventory[ItemInHandSlot].parameter;
								
								//switch zur zwischenspeicherung
								Inventory[ItemInHandSlot].ItemId = TemporaryItemID;
								Inventory[ItemInHandSlot].Amount = TemporaryItemAmount;
								Inventory[ItemInHandSlot].AktuellerZustand = TemporaryItemZustand;
								Inventory[ItemInHandSlot].parameter = TemporaryItemParameter;
								
								ItemInHandSlot = -1;
								
								FM.saveInventory(Inventory);
								
								
							}
						}
					}
				}
				else if(Input.GetMouseButtonDown(1)){
					
					// Right-clicking cancels the pick-up and leaves every slot as it was.
					if(ItemInHandSlot != -1){
						ItemInHandSlot = -1;
					}
				}
			}
			
			//CHECK CURSORS AND STOP MOUSELOOK
			if(showinventory || showMenu || CraftingMenu){
				Screen.lockCursor = false;
			}
			else
			{
				Screen.lockCursor = true;
				
				//Test if there's a Chunk and show the SelectedBlockTexture if so.
				
				
				
				// Does the ray intersect any objects which are in the player interaction layer?
				Ray interactionRay = camera.ViewportPointToRay(new Vector3(0.5f,0.5f,0.5f));
				RaycastHit hit;
				if (Physics.Raycast (interactionRay, out hit, interactionRange)) {
					
					
					Debug.DrawRay(interactionRay.origin, interactionRay.direction * 20f, Color.white);
					
					///////////////////////////////////
					//HERE CHUNK-SELECTED PROGRAMMING//
					/////////////////////////////////
					
					Vector3 ChunkHit = hit.point;
					
					// World y is divided by brickHeight to turn it into block units. Stepping a
					// quarter of the normal back puts the point inside the block that was hit
					// rather than on its surface.
					ChunkHit.y /= World.currentworld.brickHeight;
					
					ChunkHit -= hit.normal / 4f; //negative  normal of touched ray
					
					if(hit.transform.GetComponent<Chunk>() != null){
						SelectedBlock.SetActive(true);
					}
					
					ChunkHit = FloorVectorToInt(ChunkHit);
					
					//set transform:
					try{
					if(hit.transform.GetComponent<Chunk>().GetByte(ChunkHit) != 0){
						// Adding 0.5 on each axis centres the selection frame in the floored cell.
						ChunkHit.y += 0.5f;
						ChunkHit.z += 0.5f;
						ChunkHit.x += 0.5f;
						SelectedBlock.transform.position = ChunkHit;
					}
					}catch{
						
					}
					
					
					//Left-click:
					if(Input.GetMouseButton(0)){
						//BUILD STUFF:
						Chunk theChunk = hit.transform.GetComponent<Chunk>();
						// Anything without a Chunk is treated as a possible Entity. Hits count
						// only on the frame the button goes down, not while it is held.
						if(theChunk == null){
							
							if(Input.GetMouseButtonDown(0)){
								Entity theEntity = hit.transform.GetComponent<Entity>();
								if(theEntity != null){
									if(Inventory[selectedSlot].ItemId == 0){
										//cursor
										theEntity.RemoveLife(1);
									}
									else
									{
										// Items is indexed by ItemId - 1, because id 0 means an
										// empty slot. Only the Weapon type uses AngriffsSchaden;
										// every other held type does 1 damage, the same as an
										// empty hand.
										if(Items[Inventory[selectedSlot].ItemId-1].ItemTyp == ItemDefine.ItemType.Weapon){
											theEntity.RemoveLife(Items[Inventory[selectedSlot].ItemId-1].AngriffsSchaden);
										}
										else
										{
											theEntity.RemoveLife(1);
										}
									}
								}
							}
							
							return;
						}
							
						else
						{
							Vector3 theBlockPos = hit.point;
							theBlockPos.y /= World.currentworld.brickHeight;
							theBlockPos -= hit.normal / 4f;
							byte BlockID = theChunk.GetByte(theBlockPos);
							
							try{
								if(Items[BlockID-1].BlockTyp != ItemDefine.BlockType.Undestroyable){
									
									Vector3 floorvector = FloorVectorToInt(theBlockPos);
									//When Block has changed
									if(floorvector.x != currentBuildBlock.x || floorvector.y != currentBuildBlock.y || floorvector.z != currentBuildBlock.z){
										
										currentBuildTime = 0f; //Reset
										
										currentBuildBlock = floorvector;
									}
									
									bool DestroyWithoutAnyIncreaseTimeAtBlock = true;
									float CurrentBuildTimeNeeded = 0;
									
									// A DestroyTime of 0 leaves the time needed at 0 with the flag
									// still true, so the block breaks on the first held frame.
									if(Items[BlockID-1].DestroyTime != 0f){
										CurrentBuildTimeNeeded = Items[BlockID-1].DestroyTime;
										// A block marked as needing a tool is only broken while
										// the held item lists this block in IncreaseTimeAtBlock.
										if(Items[BlockID-1].DestroyWithoutIncreaseTime == false){
											DestroyWithoutAnyIncreaseTimeAtBlock = false;
										}
										
										if(Inventory[selectedSlot].ItemId != 0){
											if(Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock.Length != 0){
												
												for(int i = 0; i < Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock.Length; i++){
													if(Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].BlockID == BlockID){
														// Each matching entry shortens the time. A
														// DestroyTime of 3 with IncreaseTimeBy 2 needs 1
														// second. If the time drops to 0 or below, the block
														// breaks at once.
														CurrentBuildTimeNeeded -= Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].IncreaseTimeBy;
														DestroyWithoutAnyIncreaseTimeAtBlock = true;
													}
												}
											}
										}
										
									}
									
									//DOES NOT CHECK IF ITEM CAN DESTROY BLOCK:
									if(DestroyWithoutAnyIncreaseTimeAtBlock){
										
										//Call Texture-Animation:
										SelectedBlock.GetComponent<DestroyBlock>().TextureToPercent(currentBuildTime, CurrentBuildTimeNeeded);
										
										if(currentBuildTime >= CurrentBuildTimeNeeded){
											
											
											//ArrayItteration because maybe block is not registered
											
											bool DestroyedByItem = false;
											int NewBlockId = 0;
											
											
											if(Inventory[selectedSlot].ItemId != 0){
												
												if(Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock.Length != 0){
													
													
													for(int i = 0; i < Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock.Length; i++){
														int AccordingBlockID = Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].BlockID;
														
														if(BlockID == AccordingBlockID){
															// With ChangeBlockAfterDestroy set, the block
															// becomes otherBlockId instead of air, and
															// otherItemID is dropped at the player instead of
															// the block itself.
															if(Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].ChangeBlockAfterDestroy == true){
																DestroyedByItem = true;
																NewBlockId = Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].otherBlockId; //liste: ID id+1;
																
																theChunk.SetBrick((byte)NewBlockId,theBlockPos);
																DropItem(Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].otherItemID,Items[Inventory[selectedSlot].ItemId-1].IncreaseTimeAtBlock[i].otherItemAmount, 0, null,GameObject.Find("PlayerObj").transform.position);
																audio.PlayOneShot(GameSounds[0].File);
															}
														}
														
													}
												}
											}
											
											// Without a matching conversion, the block becomes air
											// and drops one item of its own id at the hit point.
											if(!DestroyedByItem){
												
												theChunk.SetBrick(0,theBlockPos);
												audio.PlayOneShot(GameSounds[0].File);
												DropItem(BlockID,1, 0, null, theBlockPos);
											}
											
											//Reset:
											currentBuildTime = 0f;
											
											//reset animation too:
											SelectedBlock.GetComponent<DestroyBlock>().ResetTexture();
											
											
											
											
										}
										else //If the block is not destroyed yet
										{
											currentBuildTime += Time.deltaTime;
										}
										
									}
									else
									{
										//Texture-Animation auch zurücksetzen:
										
										SelectedBlock.GetComponent<DestroyBlock>().ResetTexture();
									}
									
								}
								else //Wenn gestartet wurde aber jetzt Block undestroyyable ist.
								{
									//Texture-Animation auch zurücksetzen:
									
									SelectedBlock.GetComponent<DestroyBlock>().ResetTexture();
								}
							}
							catch
							{
								
							}
						}
						
						
					}
					//Wird nur aufgerufen wenn der Spieler die Maustaste los lässt.
					else if(Input.GetMouseButtonUp(0))
					{
						// Letting go of the button throws away any partial break progress.
						currentBuildTime = 0f;
						//Texture-Animation auch zurücksetzen:
						
						SelectedBlock.GetComponent<DestroyBlock>().ResetTexture();
					}
					else if(Input.GetMouseButtonDown(1))
					{
						
						//PlaceBlock
						//If is block
						if(Inventory[selectedSlot].ItemId < 257)
						{
							//if block is not player or out of range
							
							Chunk theChunk = hit.transform.GetComponent<Chunk>();
							
							if(theChunk == null){
								return;
							}
							
							Vector3 thePos = hit.point;
							thePos.y /= World.currentworld.brickHeight;
							
							// Unlike breaking, this adds the normal, so the target is the
							// neighbouring cell in front of the face that was hit.
							thePos += hit.normal / 4f;
							
							
							// Placing within 2 units of the player is refused.
							if(Vector3.Distance(thePos,this.transform.position) < 2f)
							{
								return;
							}
							
							
							//is air:
							if(theChunk.SetBrick((byte)Inventory[selectedSlot].ItemId, thePos)){
								
								Inventory[selectedSlot].Amount -= 1;
								
								//if is 0 now:
								if(Inventory[selectedSlot].Amount == 0)
								{
									Inventory[selectedSlot].ItemId = 0; //Helper for saving inventory
									
									audio.PlayOneShot(GameSounds[0].File);
								}
							}
							
							
							
							FM.saveInventory(Inventory);
						}
						else
						{
							return;
						}
					}
					
				}
				else
				{
					SelectedBlock.SetActive(false);
				}//either the raycast didnt touch anything
				
				//Change Slots /Aktive Slot ändern
				
				if(Input.GetKeyDown(KeyCode.Alpha1)){
					selectedSlot = 0;
				}
				if(Input.GetKeyDown(KeyCode.Alpha2)){
					selectedSlot = 1;
				}
				if(Input.GetKeyDown(KeyCode.Alpha3)){
					selectedSlot = 2;
				}
				if(Input.GetKeyDown(KeyCode.Alpha4)){
					selectedSlot = 3;
				}
				if(Input.GetKeyDown(KeyCode.Alpha5)){
					selectedSlot = 4;
				}
				// Scrolling wraps the selection around slots 0 to 4, and it resets break progress
				// just as a block change does.
				if(Input.GetAxis("Mouse ScrollWheel") < 0){
					if(selectedSlot == 4){
						selectedSlot = 0;
					}
					else
					{
						selectedSlot ++;
					}
					//Reset:
					currentBuildTime = 0f;
					//And animation:
					SelectedBlock.GetComponent<DestroyBlock>().ResetTexture();
				}
				if(Input.GetAxis("Mouse ScrollWheel") > 0){
					if(selectedSlot == 0){
						selectedSlot = 4;
					}
					else
					{
						selectedSlot --;
					}
					
					//Reset:
					currentBuildTime = 0f;
					//And animation:
					SelectedBlock.GetComponent<DestroyBlock>().ResetTexture();
				}
			}
		}
	}
	
	void OnApplicationQuit(){
		FM.SavePlayerPos(GameObject.Find("PlayerObj").transform.position);
	}

	/////////////////////////
	//END OF UPDATE TICK//
	///////////////////////
	void OnGUI(){
		GUI.Label(new Rect(0,0,100,100),"FPS: " + FPS);


		if(DisplayCraftedText){
			//height: 20%
			GUI.Box(new Rect(0,0,Screen.width,Screen.height/5),"Crafted!",BoxStyle);
			// The "Crafted!" banner stays for about 2 seconds; its time runs with the repaint, once a
			// frame. While it shows, the crafting grid is hidden.
			if(CurrentDisplayTime > 2f){
				DisplayCraftedText = false;
			}
			else if(Event.current.type == EventType.Repaint)
			{
				CurrentDisplayTime += Time.deltaTime;
			}
		}

		if(!Loaded){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),LoadingTexture);
			GUI.Label(new Rect(0,0,Screen.width,Screen.height),Chunk.chunks.Count-Chunk.chunkWaiting.Count + " / " +Chunk.chunks.Count + " Chunks");
		}
		else
		{
			if(showinventory)
			{
				
				CalculateSlots();
				
				//Open Crafting Menu
				Rect CraftingRect = new Rect(inventoryPos.x + inventoryPos.width, inventoryPos.y,((inventoryPos.width/8)-(inventoryPos.width/79))*2, ((inventoryPos.width/8)-(inventoryPos.width/79))*2);
				
				if(GUI.Button(CraftingRect,"",CraftingTexture)){
					showinventory = false;
					CraftingMenu = true;
				}
				
				
				
				inventoryPos = GUI.Window (0,inventoryPos, DrawInventory, "Inventory",InventoryDesign);


				
				//CHECK IF IN BOUNDS:
				MaxInventoryBorder = Mathf.RoundToInt(inventoryPos.width);
				
				//Hinten
				if (inventoryPos.x >= Screen.width - MaxInventoryBorder) {
					inventoryPos.x = Screen.width - MaxInventoryBorder;
				}
				//Vorne
				if (inventoryPos.x <= MaxInventoryBorder - (Screen.height/4)*3) {
					inventoryPos.x = MaxInventoryBorder - (Screen.height/4)*3;
				}
				
				if (inventoryPos.y >= Screen.height - MaxInventoryBorder) {
					inventoryPos.y = Screen.height - MaxInventoryBorder;
				}
				//Hinten
				if (inventoryPos.y <= MaxInventoryBorder - (Screen.height/4)*3) {
					inventoryPos.y = MaxInventoryBorder - (Screen.height/4)*3;
				}

				//Create any Items
				itemid = GUI.TextField(new Rect(1,1,150,25), itemid);
				itemamount = GUI.TextField(new Rect(1,25,150,25), itemamount);

				// int.Parse throws on text that isn't a number.
				if(GUI.Button(new Rect(1,50,150,25),"Set")){
					AddItemToInventory(int.Parse(itemid),int.Parse(itemamount));
				}

				//Mouse-Over Referenz:
				MouseOverSlot = -1;
				
				//highlight
				Vector2 MousePos = new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);
				
				for(int i=0;i<SlotRects.Length;i++){
					Rect rect = SlotRects[i];
					
					rect.x += inventoryPos.x;
					rect.y += inventoryPos.y;
					
					//Überspringe den Slot, welches Item besitzt; ein Klick darauf legt es zurück.
					if(ItemInHandSlot == i){
						if (rect.Contains(MousePos)) MouseOverSlot = i;
						continue;
					}
					
					if (rect.Contains(MousePos)){
						MouseOverSlot = i;
						
						//InfoBox mit Item wird gezeigt
						if(Inventory[i].ItemId != 0){
							displayiteminfoid = Inventory[i].ItemId-1;
							// DrawItemInfo reads displayiteminfoid, so that value must be set
							// before this window is drawn.
							GUI.Window(2, new Rect(MousePos.x,MousePos.y,Screen.height/4,Screen.height/4), DrawItemInfo,Items[Inventory[i].ItemId-1].ItemName + " x" + Inventory[i].Amount,ItemInfoBoxDesign);
						}
						
						//Das Fenster selber:
						GUI.Window(1, rect, CursorInInv,"",SelectedSlotDesign);
					}
				}
				
				//Item an Cursor dran in der Hand:
				
				if(ItemInHandSlot != -1){
					//Zeiger-Item:
					
					//Skaliert an Inventargröße
					DraggedItemRect = new Rect(Input.mousePosition.x,Screen.height - Input.mousePosition.y, inventoryPos.width/8 - inventoryPos.width/79, inventoryPos.width/8 - inventoryPos.width/79);
					
					// The window id tells DrawDraggedItem which atlas to use: 10 for items and 11
					// for blocks.
					if(Inventory[ItemInHandSlot].ItemId > 256)
					{
						GUI.Window (10, DraggedItemRect, DrawDraggedItem, "",TransparentTexture);
					}
					else
					{
						GUI.Window (11, DraggedItemRect, DrawDraggedItem, "",TransparentTexture);
					}
					
					
				}
				
				
				
			}
			else if(showMenu){
				
				
				//BUTTON QUIT GAME
				
				if(GUI.Button(new Rect(Screen.width/8,(Screen.height/8)*5,(Screen.width/8)*6,Screen.height/10),"Spiel beenden",buttonstyle)){
					
					Application.Quit();
					
				}

				
				//BUTTON BACK
				
				if(GUI.Button(new Rect(Screen.width/8,(Screen.height/8)*6,(Screen.width/8)*6,Screen.height/10),"Zurück",buttonstyle)){
					
					showMenu = false;
					
				}
				
			}
			//Weil der Frame erst ein-/ausgeblendet werden muss.
				else if(CraftingMenu && !DisplayCraftedText){

				//Crafting Inventory
				float StartX = 0;
				float StartY = 0;
				float Rows = 1;

				//BackButton
				
				if(GUI.Button(new Rect(Screen.width-(Screen.height/8),0,Screen.height/8,Screen.height/8),"",RedCross)){
					CraftingMenu = false;
				}
				
				//Loop et th Items
				int ItemInInventory = 0;
				for(int i = 0; i < CraftingRezepte.Length; i++){
					
					bool HasRequieredItems = true;
					
					for(int j = 0; j < CraftingRezepte[i].RequieresItems.Length; j++){
						if(HasRequieredItems){
							if(!InventoryHasItem(CraftingRezepte[i].RequieresItems[j].ItemId,CraftingRezepte[i].RequieresItems[j].Amount)){
								
								HasRequieredItems = false;
								
							}
						}
						
					}
					
					if(HasRequieredItems){
						
						
						ItemInInventory++;

						// CurrentRow scrolls the grid by rows of height/5. A tile whose top would
						// land more than one row above the screen is skipped, but it still takes
						// its place in the layout.
						float Correct = StartY - ((Screen.height/5) * CurrentRow);

						if (!(Correct < 5 - (Screen.height/5))){

							
							GUI.DrawTextureWithTexCoords(new Rect(StartX,Correct,Screen.height/5,Screen.height/5),ItemTexture,GetTexturePosByItemID(CraftingRezepte[i].ItemToCraft.ItemId));
							
							//Show Amount
							GUI.Label(new Rect(StartX + Screen.height/10, Correct + Screen.height/8,Screen.height/5,Screen.height/5), "x" + CraftingRezepte[i].ItemToCraft.Amount);
							
							//Highlighter
							
							Vector2 MousePos = new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);
							if(new Rect(StartX, Correct,Screen.height/5,Screen.height/5).Contains(MousePos)){
								
								// The window id is the recipe index, and DrawCraftingInfo uses it
								// to look up the recipe.
								GUI.Window(i, new Rect(MousePos.x,MousePos.y,Screen.height/4,Screen.height/4), DrawCraftingInfo,Items[CraftingRezepte[i].ItemToCraft.ItemId-1].ItemName + " x" + CraftingRezepte[i].ItemToCraft.Amount,ItemInfoBoxDesign);
								
							}
							
							if(GUI.Button(new Rect(StartX,Correct,Screen.height/5,Screen.height/5),"",TransparentTexture)){
								
								// Materials are taken only after the result fits into the
								// inventory.
								if(AddItemToInventory(CraftingRezepte[i].ItemToCraft.ItemId,CraftingRezepte[i].ItemToCraft.Amount)){
									for(int j = 0; j < CraftingRezepte[i].RequieresItems.Length; j++){
										RemoveItemFromInventory(CraftingRezepte[i].RequieresItems[j].ItemId,CraftingRezepte[i].RequieresItems[j].Amount);
									}
									
									//Display Text
									DisplayCraftedText = true;
									CurrentDisplayTime = 0f;
								}
							}
						}
						
						// The row wraps before the right-hand strip of width height/8 that holds
						// the close button and the scrollbar.
						if (StartX >= Screen.width - Screen.height/5 - Screen.height/8) { //(1/5 CraftingrezeptGröße) (FrameSize)
							StartY += Screen.height/5;
							StartX = 0;
							
							Rows ++;
						}
						else
						{
							StartX += Screen.height/5;
						}



						
					}
				}
				
				if(ItemInInventory == 0){
					//No Crafting possible
					GUI.Box(new Rect(0,0,Screen.width - Screen.height/8,Screen.height/8),"Keine Craftingrezepte",boxstyle);
				}
			
				// The scrollbar only appears once there is more than one row. Its range is 0 to
				// Rows, with a thumb size of 1.
				if(Rows > 1){
					CurrentRow = GUI.VerticalScrollbar(new Rect(Screen.width - Screen.height/16 - 5f,Screen.height/8,Screen.height/8,Screen.height/8*7),CurrentRow,1,0,Rows);
				}

				

				//Wenn das Inventar aus ist, im normalen Spiel befindet.
				}
				else
				{


					
					
					//Cursor-Control:
					//x-größe
					float TextureSize = Screen.height / 20;
					
					float halfNumber = TextureSize/2;
					
					GUI.DrawTexture(new Rect((Screen.width/2)-halfNumber,(Screen.height/2)-halfNumber,TextureSize,TextureSize),CursorText);
					
					//Only start displaying
					Rect ActiveInventarBar = new Rect((Screen.width/10*3),Screen.height/8*7,Screen.width/10*4,Screen.height/8);//height.Ratio 800:100 , 6:5
					
					GUI.DrawTexture(ActiveInventarBar,InventoryBottom);
					
					//Show the items in Inventory
					for (int i = 0; i < 5; i++) {
						
						Rect BlockPosition = new Rect (ActiveInventarBar.x + (ActiveInventarBar.width / 25) + ((ActiveInventarBar.width / 5) * i), ActiveInventarBar.y + (ActiveInventarBar.height / 5), ActiveInventarBar.width / 8, ActiveInventarBar.height / 8 * 5);
						
						
						// A slot shows no picture unless it has both a non-zero id and a non-zero
						// amount.
						if(Inventory[i].Amount != 0 && Inventory[i].ItemId != 0){
							
							Vector2 Size = new Vector2(1f/16f,1f/16f);
							Vector2 Position = new Vector2(0f,1f - 1f/16f);
							
							int ItemIndex = Inventory[i].ItemId;
							
							int scaledownindex = ItemIndex;
							
							//Block or Item
							if(scaledownindex > 256){
								scaledownindex -= 256;
							}
							
							
							//Find correct item on items-image
							if(scaledownindex >= 17){
								// This finds the tile in a 16x16 atlas, counted from the top-left.
								// Each step of 16 moves one row down, and x is what's left over.
								// Index 20 gives one step, so y = 1 - 2/16 and x = 3/16. Index 33
								// gives two steps, so it lands on the third row at x = 0. Indexes
								// 1 to 16 stay on the top row, where x = (index-1)/16.
								for(int m = 17; m <= scaledownindex; m+= 16){
									Position.y -= 1f/16f;
									Position.x = (scaledownindex-m)/16f;
								}
							}
							else
							{
								Position.x = (scaledownindex-1) / 16f;
							}

							if(ItemIndex > 256){
								GUI.DrawTextureWithTexCoords(BlockPosition, ItemTexture, new Rect(Position.x,Position.y,Size.x,Size.y));

								//Nur anzeigen wenn mehr wie 1 Item
								if(Inventory[i].Amount > 1){
									GUI.Label(BlockPosition, "x" + Inventory[i].Amount);
								}
								
							}
							else
							{
								GUI.DrawTextureWithTexCoords(BlockPosition, BlockTexture, new Rect(Position.x,Position.y,Size.x,Size.y));
								//Nur anzeigen wenn mehr wie 1 Item
								if(Inventory[i].Amount > 1){
									GUI.Label(BlockPosition, "x" + Inventory[i].Amount);
								}
								
							}
						}
						
						//if hover,then show hover
						if(i == selectedSlot){
							GUI.Window(1,BlockPosition,CursorInInv,"",SelectedSlotDesign);
						}
						
					}
					
				}
			
			
		}
		
		
		
		
	}
	
	void DrawDraggedItem(int id){
		
		//BringWindowToFront
		GUI.BringWindowToFront(id);
		
		//Image:
		
		//Skaliert  : (ItemSize, ItemSize)
		Vector2 Size = new Vector2(1f/16f,1f/16f);
		
		//Skaliert : (4bit maps to 8bit) Bildposition auf x = 16bit und Y = 16bit, multipliziert sie auf das verkleinerte 8x8 Bild.
		Vector2 Position = new Vector2(0f,1f - 1f/16f);
		
		int ItemIndex = Inventory[ItemInHandSlot].ItemId;
		int scaledownindex = ItemIndex;
		
		//Block or Item
		if(scaledownindex > 256){
			scaledownindex -= 256;
		}
		
		//Find correct item on items-image
		if(scaledownindex >= 17){
			for(int i = 17; i <= scaledownindex; i+= 16){
				Position.y -= 1f/16f;
				Position.x = (scaledownindex-i)/16f;
			}
		}
		else
		{
			Position.x = (scaledownindex-1) / 16f;
		}

		// The picture is drawn at 0,0 because coordinates inside a GUI window are relative to the
		// window.
		Rect pos = new Rect(0,0,DraggedItemRect.width,DraggedItemRect.height);
		if(id == 10){
			GUI.DrawTextureWithTexCoords(pos, ItemTexture, new Rect(Position.x,Position.y,Size.x,Size.y));
			
			//Draw Item - Amount label
			if(Inventory[ItemInHandSlot].Amount > 1){
				GUI.Label(new Rect(pos.x + pos.width/5*3, pos.y + pos.height/5*3,25,25), "x" + Inventory[ItemInHandSlot].Amount);
			}
		}
		else if(id == 11)
		{
			GUI.DrawTextureWithTexCoords(pos, BlockTexture, new Rect(Position.x,Position.y,Size.x,Size.y));
			
			//Draw Item - Amount label
			if(Inventory[ItemInHandSlot].Amount > 1){
				GUI.Label(new Rect(pos.x + pos.width/5*3, pos.y + pos.height/5*3,25,25), "x" + Inventory[ItemInHandSlot].Amount);
			}
		}
		
	}
	
	void CursorInInv(int id){
		
	}
	
	void DrawItemInfo(int id)
	{
		//id nicht erkannt
		int iteminfoid = displayiteminfoid;
		
		string infotext = "";
		
		//Anzgezeigter Text
		infotext += "Beschreibung: " + Items[iteminfoid].Description;
		
		if(Items[iteminfoid].ItemTyp == ItemDefine.ItemType.Weapon){
			infotext += "\n\nSchaden: " + Items[iteminfoid].AngriffsSchaden;
		}
		
		GUI.Label(new Rect(3,15,Screen.height/4,Screen.height/4),infotext);
	}
	
	/// <summary>
	/// id is the recipe index passed as the window id.
	/// </summary>
	void DrawCraftingInfo(int id){
		string requtext = "Benötigt:\n";

		for(int i = 0; i < CraftingRezepte[id].RequieresItems.Length; i++){
			requtext += Items[CraftingRezepte[id].RequieresItems[i].ItemId -1].ItemName + " x" + CraftingRezepte[id].RequieresItems[i].Amount + "\n";
		}


		GUI.Label(new Rect(3,15,Screen.height/4,Screen.height/4),requtext);
	}
	
	public Rect GetTexturePosByItemID(int itemid)
	{
		//Image:
		
		//Skaliert  : (ItemSize, ItemSize)
		Vector2 Size = new Vector2(1f/16f,1f/16f);
		
		//Skaliert : (4bit maps to 8bit) Bildposition auf x = 16bit und Y = 16bit, multipliziert sie auf das verkleinerte 8x8 Bild.
		Vector2 Position = new Vector2(0f,1f - 1f/16f);
		
		int scaledownindex = itemid;
		
		
		//Block oder Item
		if(scaledownindex > 256){
			scaledownindex -= 256;
		}
		
		
		//Find correct item on items-image
		if(scaledownindex >= 17){
			for(int i = 17; i <= scaledownindex; i+= 16){
				Position.y -= 1f/16f;
				Position.x = (scaledownindex-i)/16f;
			}
		}
		else
		{
			Position.x = (scaledownindex-1) / 16f;
		}
		
		//Return gerade die Position des Texturess.
		return new Rect(Position.x,Position.y, Size.x, Size.y);
	}
	
	/// <summary>
	/// ChangeItemId moves forward for every slot, including the skipped dragged slot, so it always
	/// matches the SlotRects order.
	/// </summary>
	void DrawInventory(int id){
		
		//BringWindowToBack
		GUI.BringWindowToBack(id);
		
		int ChangeItemId = 0;
		
		//------------------------------------
		//für 5 reihen blöcke je 5 neue Blöcke setzen:
		for (int i = 0; i < 5; i++) {
			//------------------------------
			
			
			for (int j = 0; j < 5; j++) {
				//Slot berechnung
				
				
				if(Inventory[ChangeItemId].Amount != 0 && Inventory[ChangeItemId].ItemId != 0){
					
					
					if(ChangeItemId == ItemInHandSlot){
						ChangeItemId += 1;
						continue;
					}
					
					//Skaliert  : (ItemSize, ItemSize)
					Vector2 Size = new Vector2(1f/16f,1f/16f);
					
					//Skaliert : (4bit maps to 8bit) Bildposition auf x = 16bit und Y = 16bit, multipliziert sie auf das verkleinerte 8x8 Bild.
					Vector2 Position = new Vector2(0f,1f - 1f/16f);
					
					int ItemIndex = Inventory[ChangeItemId].ItemId;
					
					int scaledownindex = ItemIndex;
					
					//Block oder Item
					if(scaledownindex > 256){
						scaledownindex -= 256;
					}
					
					//Find correct item on items-image
					if(scaledownindex >= 17){
						for(int m = 17; m <= scaledownindex; m+= 16){
							Position.y -= 1f/16f;
							Position.x = (scaledownindex-m)/16f;
						}
					}
					else
					{
						Position.x = (scaledownindex-1) / 16f;
					}



					if(ItemIndex > 256){
						GUI.DrawTextureWithTexCoords(SlotRects[ChangeItemId], ItemTexture, new Rect(Position.x,Position.y,Size.x,Size.y));
						
						//Nur anzeigen wenn mehr wie 1 Item
						if(Inventory[ChangeItemId].Amount > 1){
							GUI.Label(new Rect(SlotRects[ChangeItemId].x + (SlotRects[ChangeItemId].width/5)*4,SlotRects[ChangeItemId].y+ (SlotRects[ChangeItemId].height/5)*4, 25, 25),"x" + Inventory[ChangeItemId].Amount);
						}
					}
					else
					{
						GUI.DrawTextureWithTexCoords(SlotRects[ChangeItemId], BlockTexture, new Rect(Position.x,Position.y,Size.x,Size.y));
						//Nur anzeigen wenn mehr wie 1 Item
						if(Inventory[ChangeItemId].Amount > 1){
							GUI.Label(new Rect(SlotRects[ChangeItemId].x + (SlotRects[ChangeItemId].width/5)*4, SlotRects[ChangeItemId].y+ (SlotRects[ChangeItemId].height/5)*4,25,25),"x" + Inventory[ChangeItemId].Amount);
						}
					}
				}
				
				//Slot referierung
				ChangeItemId += 1;
				
			}
			
		}
		//-----------------------------------------------
		
		//End
		GUI.DragWindow();
	}
	

	
	/// <summary>
	/// How many of the item one slot holds: MaxStackSize, or 1 for Weapon, Vehicle and Werkzeug.
	/// </summary>
	public int GetMaxStackSize(int itemid){
		int MaxSize = MaxStackSize;

		if(Items[itemid-1].ItemTyp == ItemDefine.ItemType.Weapon || Items[itemid-1].ItemTyp == ItemDefine.ItemType.Vehicle || Items[itemid-1].ItemTyp == ItemDefine.ItemType.Werkzeug){
			//Kein stacken möglich → Rüstung, Waffen, Personen.
			MaxSize = 1;
		}
		return MaxSize;
	}

	/// <summary>
	/// Existing stacks of the same id are filled first, then empty slots. Weapon, Vehicle and
	/// Werkzeug are capped at 1 per slot. The method returns true once the whole amount is placed,
	/// and false when amount is 0 or less or when the whole amount doesn't fit. In that last case
	/// nothing is added.
	/// </summary>
	public bool AddItemToInventory(int itemid, int amount){
		
		if(amount > 0){
			int MaxSize = GetMaxStackSize(itemid);
			
			//ItemPrüft die Inventargröße
			//Alle Items und noch nicht voll.
			int Platz = 0;
			for(int i = 0; i < Inventory.Length; i++){
				if(Inventory[i].ItemId == itemid){
					Platz += MaxSize - Inventory[i].Amount;
				}
				else if(Inventory[i].ItemId <= 0){
					Platz += MaxSize;
				}
			}
			if(Platz < amount){
				return false;
			}
			

			for(int i = 0; i < Inventory.Length; i++){

				//Stacken = ja, Wenn ItemID gleich ist und man das Item auch stacken kann.
				if(Inventory[i].ItemId == itemid)
				{
					
					if((Inventory[i].Amount + amount) > MaxSize){
						// For example, with a stack of 90 and 20 added, the stack is set to 99 and
						// the remaining 11 moves on to the next slot.
						amount = (Inventory[i].Amount + amount) - MaxSize;
						
						Inventory[i].Amount = MaxSize;
						
					}
					else
					{
						Inventory[i].Amount += amount;
						
						FM.saveInventory(Inventory);
						
						return true;
					}
				}

			}

			for(int i = 0; i < Inventory.Length; i++){

				//Nochmal alle Items durchgehen BLOCKS
				if(amount > 0){
					// Any id of 0 or less counts as an empty slot.
					if(Inventory[i].ItemId <= 0)
					{
						
						Inventory[i].ItemId = itemid;
						
						if(amount > MaxSize){
							amount -= MaxSize;
							Inventory[i].Amount = MaxSize;
							
						}
						else
						{
							Inventory[i].Amount = amount;
							
							FM.saveInventory(Inventory);
							return true;
							
						}
						
					}
				}
				else //amount == 0, weil: tolles feature
				{
					FM.saveInventory(Inventory);
					return true;
				}
				

			}
		}
		return false;
		
		
	}

	/// <summary>
	/// This adds up the amounts across all slots, so 60 in one slot and 50 in another satisfy a
	/// request for 100.
	/// </summary>
	public bool InventoryHasItem(int itemid, int amount){
		
		
		if(amount > 0){
			int ItemAnzahl = 0;
			//Nach ItemID 
			for(int i = 0; i < Inventory.Length; i++){
				if(Inventory[i].ItemId == itemid){
					ItemAnzahl += Inventory[i].Amount;
				}
				
			}
			if(ItemAnzahl >= amount){
				return true;
			}
		}

		return false;
		
	}
	
	public bool RemoveItemFromInventory(int itemid, int amount){
		if(amount > 0){
			int ItemAnzahl = 0;
			//Nach ItemID 
			for(int i = 0; i < Inventory.Length; i++){
				if(Inventory[i].ItemId == itemid)
				{
					ItemAnzahl += Inventory[i].Amount;
				}
				
			}
			// The total is checked before anything changes, so a failed removal leaves the
			// inventory untouched.
			if(ItemAnzahl < amount)
			{
				return false;
			}
			
			//Nach ItemID 
			for(int i = 0; i < Inventory.Length; i++)
			{
				if(Inventory[i].ItemId == itemid)
				{
					// The removal takes from the slots in order. For 100 over slots of 60 and 50,
					// the first slot is cleared with 40 still left to take, and the second slot
					// drops to 10.
					if(Inventory[i].Amount > amount)
					{
						Inventory[i].Amount -= amount;
						break;
					}
					else if(Inventory[i].Amount == amount)
					{
						Inventory[i].Amount = 0;
						Inventory[i].ItemId = 0;
						Inventory[i].AktuellerZustand = 0;
						Inventory[i].parameter = new string[0];
						break;
					}
					else if(Inventory[i].Amount < amount)
					{
						amount -= Inventory[i].Amount;
						Inventory[i].Amount = 0;
						Inventory[i].ItemId = 0;
						Inventory[i].AktuellerZustand = 0;
						Inventory[i].parameter = new string[0];
					}
					
				}
				
			}
			
			FM.saveInventory(Inventory);
			return true;
		}
		return false;
		
	}
	
	//Needs Referation from OnGui/Void Update
	//Berechnet nach der aktuellen Fenstergröße rect Slots für Inventory.
	public void CalculateSlots(){
		
		int SlotReferierungsInt = 0;
		
		// The slots must be filled in the same order DrawInventory walks Inventory, or the
		// pictures would not line up with the click targets.
		for (int i = 4; i >= 0; i--) {
			for (int j = 0; j < 5; j++) {
				
				// The outer loop runs i from 4 down to 0, so slots 0 to 4 form the bottom row of
				// the window, which is the same row the hotbar shows. With a width of 600, each
				// slot is 75 - 7.6 = 67.4 px, the slots are 112.1 px apart, and the first slot
				// sits at 37.5 + 2 px.
				SlotRects[SlotReferierungsInt] = new Rect((inventoryPos.width/16) + (j*inventoryPos.width/5.35f) + inventoryPos.width/300f,(inventoryPos.width/16) + (i * inventoryPos.width/5.35f) + inventoryPos.width/300, (inventoryPos.width/8) - (inventoryPos.width/79),(inventoryPos.width/8) - (inventoryPos.width/79));
				
				SlotReferierungsInt += 1;
				
			}
		}
	}
	
	/// <summary>
	/// Flooring, not rounding, is used so that negative coordinates land in the right cell: -0.2
	/// becomes -1.
	/// </summary>
	public Vector3 FloorVectorToInt(Vector3 floorVec){
		int NewX = Mathf.FloorToInt(floorVec.x);
		int NewY = Mathf.FloorToInt(floorVec.y);
		int NewZ = Mathf.FloorToInt(floorVec.z);
		return new Vector3(NewX,NewY,NewZ);
	}
	
	public void DropItem(int ItemID, int Amount, int Zustand, string[] param, Vector3 pos){
		
		ItemStack newItemStack = new ItemStack();
		
		newItemStack.ItemId = ItemID;
		newItemStack.Amount = Amount;
		newItemStack.AktuellerZustand = Zustand;
		newItemStack.parameter = param;
		
		// The DroppedItem prefab is cloned at the given position, and the new stack is handed to
		// it as its ItemInfo.
		DroppedItem droppedItem = (DroppedItem)Instantiate(ItemDrop, pos, Quaternion.identity);
		
		droppedItem.ItemInfo = newItemStack;
	}
}
