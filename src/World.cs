/*
 * Keeps terrain chunks around this object's position, creating missing ones on a grid and
 * destroying those that are far away. Awake records the instance in a static field, loads the
 * world seed through FM or picks and saves a new one, and places the first chunk at the origin.
 * Each Update first removes distant chunks from Chunk.chunks and the Chunk.chunkWaiting queue,
 * then fills in chunks whose grid corner lies within viewRange.
 */
using UnityEngine;

public class World : MonoBehaviour 
{
	public static World currentworld;

	public int seed = 0;

	public Chunk chunkFab; // the chunk prefab object
	public Transform ChunkList; // a container (empty gameObject) for storing all chunk instances in world

	public int chunkWidth = 20; // the width/depth of a chunk
	public int chunkHeight = 300; // the height of a chunk

	public float viewRange = 30;

	public float brickHeight = 1;

	void Awake()
	{
		currentworld = this;

		//seed
		if(FM.HasSeedFile())
		{
			seed = FM.LoadSeed();
		}
		else
		{
			// A seed set in the Inspector is kept for a new world; 0 means a random one is picked,
			// and either is then passed to FM.SaveSeed.
			if(seed == 0)
			{
				seed = Random.Range(0, int.MaxValue);
			}

			FM.SaveSeed(seed);
		}

		//create first chunk
		Chunk chunkTemp = (Chunk) Instantiate(chunkFab, new Vector3(0,0,0), Quaternion.identity);
		chunkTemp.name = "Chunk (0,0)";
		chunkTemp.transform.parent = ChunkList;
	}

	void Update() 
	{
		// destroy faraway chunk
		for ( int i = 0; i < Chunk.chunks.Count; i++ ) 
		{
			if ( Chunk.chunks[i] == null ) continue;// prevents game from breaking
			
			if (Chunk.chunks[i].gameObject == null)	continue;
			
			Vector3 min = Chunk.chunks[i].transform.position;
			Vector3 toVector = min - transform.position;
			toVector.y = 0;
			
			// Chunks are destroyed only past viewRange plus eight chunk widths (190 with the
			// defaults), a margin beyond the build radius, so chunks near its edge are not rebuilt
			// and destroyed as the position moves back and forth.
			if ( toVector.magnitude < viewRange + chunkWidth * 8 ) continue;
			
			if (Chunk.chunkWaiting.Contains(Chunk.chunks[i]))
			{
				// When the chunk being removed heads the waiting queue, the next one is started
				// here: its map is loaded from file when one exists, and either way its
				// CalculateMapFromScratch coroutine is run by this component.
				if (Chunk.chunkWaiting[0] == Chunk.chunks[i] &&
				    Chunk.chunkWaiting.Count > 1)
				{
					if (FM.ChunkFileExists(Chunk.chunkWaiting[1]))
					{
						Chunk.chunkWaiting[1].map = FM.LoadChunkMap(Chunk.chunkWaiting[1]);
						Chunk.chunkWaiting[1].loaded = true;

						StartCoroutine(Chunk.chunkWaiting[1].CalculateMapFromScratch());
					}
					else
					{
						StartCoroutine(Chunk.chunkWaiting[1].CalculateMapFromScratch());
					}
				}

				Chunk.chunkWaiting.Remove(Chunk.chunks[i]);
			}

			Destroy(Chunk.chunks[i].gameObject);
			Chunk.chunks.Remove(Chunk.chunks[i]);
		}
		
		
		// make sure chunks around player are built
		for ( float x = transform.position.x -viewRange; x < transform.position.x + viewRange; x += chunkWidth ) 
		{
			for ( float z = transform.position.z -viewRange; z < transform.position.z + viewRange; z += chunkWidth ) 
			{
				Vector3 pointAroundPos = new Vector3(x,0,z);
				
				pointAroundPos.x = Mathf.Floor( pointAroundPos.x / chunkWidth ) * chunkWidth;
				pointAroundPos.z = Mathf.Floor( pointAroundPos.z / chunkWidth ) * chunkWidth;
				
				Vector3 toVector = pointAroundPos - transform.position;
				toVector.y = 0;
				// Distance is measured to the snapped corner, not the sample point, and ignores
				// height.
				if ( toVector.magnitude >= viewRange ) continue; 
					
				
				Chunk chunk = Chunk.FindChunk( pointAroundPos );
				
				if ( chunk != null ) continue;
				
				
				chunk = (Chunk) Instantiate( chunkFab, pointAroundPos, Quaternion.identity );
				
				Vector3 chunkPos = VectorToChunkPos(pointAroundPos);
				chunk.name = "Chunk (" + chunkPos.x + "," + chunkPos.z + ")";
				chunk.transform.parent = ChunkList;
			}
		}

	}
	
	/// <summary>
	/// Turns a world position into chunk grid coordinates by dividing by chunkWidth and flooring,
	/// with y forced to 0; for example (-20, 7, 45) gives (-1, 0, 2).
	/// </summary>
	public Vector3 VectorToChunkPos(Vector3 floorVec)
	{
		floorVec.x /= chunkWidth;
		floorVec.z /= chunkWidth;
		floorVec.y = 0;
		
		int x = Mathf.FloorToInt(floorVec.x);
		int y = Mathf.FloorToInt(floorVec.y);
		int z = Mathf.FloorToInt(floorVec.z);
		
		return new Vector3(x, y, z);
	}

}
