using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One piece of the world, chunkWidth x chunkHeight x chunkWidth blocks, on the chunk prefab with a
/// MeshFilter, a MeshRenderer and a MeshCollider. The chunks wait in chunkWaiting and are built one
/// at a time, first come first built.
/// </summary>
public class Chunk : MonoBehaviour
{
	public static List<Chunk> chunks = new List<Chunk>();
	public static List<Chunk> chunkWaiting = new List<Chunk>();

	// The land's block ids, as in PlayerIO.Items (at id - 1).
	public const byte Gras = 1;
	public const byte Erde = 2;
	public const byte Gestein = 3;
	public const byte Grundgestein = 4;

	public byte[,,] map; // [x,y,z], 0 is air
	public bool loaded = false; // the map came from a file

	bool started = false;

	// Each face of a block: its direction, then two edges whose cross product points out of the block.
	static readonly Vector3[] faces = {
		new Vector3(1,0,0), new Vector3(0,1,0), new Vector3(0,0,1),
		new Vector3(-1,0,0), new Vector3(0,0,1), new Vector3(0,1,0),
		new Vector3(0,1,0), new Vector3(0,0,1), new Vector3(1,0,0),
		new Vector3(0,-1,0), new Vector3(1,0,0), new Vector3(0,0,1),
		new Vector3(0,0,1), new Vector3(1,0,0), new Vector3(0,1,0),
		new Vector3(0,0,-1), new Vector3(0,1,0), new Vector3(1,0,0)
	};

	void Awake()
	{
		chunks.Add(this);
		chunkWaiting.Add(this);
	}

	// The head of the queue starts itself, once World has named it; World starts the next one
	// itself when it drops the head.
	void Update()
	{
		if ( started || chunkWaiting.Count == 0 || chunkWaiting[0] != this ) return;

		if (FM.ChunkFileExists(this))
		{
			map = FM.LoadChunkMap(this);
			loaded = true;
		}

		StartCoroutine(CalculateMapFromScratch());
	}

	void OnDestroy()
	{
		chunks.Remove(this);
		chunkWaiting.Remove(this);
	}

	/// <summary>
	/// Unless loaded, makes the land from the world's seed: a height for each column from noise of
	/// its world position, so that one seed always gives the same land and neighbouring chunks meet.
	/// Then builds the mesh and leaves chunkWaiting.
	/// </summary>
	public IEnumerator CalculateMapFromScratch()
	{
		started = true;
		int chunkWidth = World.currentworld.chunkWidth;

		if (!loaded)
		{
			map = new byte[chunkWidth, World.currentworld.chunkHeight, chunkWidth];

			System.Random random = new System.Random(World.currentworld.seed);
			float offsetX = random.Next(10000);
			float offsetZ = random.Next(10000);

			for ( int x = 0; x < chunkWidth; x++ )
			{
				for ( int z = 0; z < chunkWidth; z++ )
				{
					float noise = Mathf.PerlinNoise((transform.position.x + x + offsetX) / 40f, (transform.position.z + z + offsetZ) / 40f);
					int top = 40 + Mathf.RoundToInt(noise * 24);

					// bottom layer, stone, three layers of dirt, grass on top
					map[x, 0, z] = Grundgestein;
					for ( int y = 1; y < top; y++ )
					{
						map[x, y, z] = y < top - 3 ? Gestein : Erde;
					}
					map[x, top, z] = Gras;
				}
			}
		}

		yield return null;

		BuildMesh();
		chunkWaiting.Remove(this);
	}

	bool IsSolid(int x, int y, int z)
	{
		if ( x < 0 || y < 0 || z < 0 || x >= map.GetLength(0) || y >= map.GetLength(1) || z >= map.GetLength(2) ) return false;

		return map[x, y, z] != 0;
	}

	// A quad for each face of a solid block that borders air; outside the chunk counts as air.
	void BuildMesh()
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		List<Vector2> uv = new List<Vector2>();

		for ( int x = 0; x < map.GetLength(0); x++ )
		for ( int y = 0; y < map.GetLength(1); y++ )
		for ( int z = 0; z < map.GetLength(2); z++ )
		{
			if ( map[x, y, z] == 0 ) continue;

			for ( int f = 0; f < faces.Length; f += 3 )
			{
				Vector3 normal = faces[f];
				if ( IsSolid(x + (int)normal.x, y + (int)normal.y, z + (int)normal.z) ) continue;

				Rect tile = PlayerIO.currentPlayerIO.GetTexturePosByItemID(map[x, y, z]);

				Vector3 center = new Vector3(x + 0.5f, y + 0.5f, z + 0.5f) + normal / 2;
				Vector3 u = faces[f + 1] / 2;
				Vector3 v = faces[f + 2] / 2;

				triangles.AddRange(new int[] { vertices.Count, vertices.Count + 1, vertices.Count + 2, vertices.Count, vertices.Count + 2, vertices.Count + 3 });

				Vector3[] corners = { center - u - v, center + u - v, center + u + v, center - u + v };
				foreach (Vector3 corner in corners)
				{
					Vector3 scaled = corner;
					scaled.y *= World.currentworld.brickHeight;
					vertices.Add(scaled);
				}

				uv.Add(new Vector2(tile.x, tile.y));
				uv.Add(new Vector2(tile.x + tile.width, tile.y));
				uv.Add(new Vector2(tile.x + tile.width, tile.y + tile.height));
				uv.Add(new Vector2(tile.x, tile.y + tile.height));
			}
		}

		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.uv = uv.ToArray();

		GetComponent<MeshFilter>().mesh = mesh;
		GetComponent<MeshCollider>().sharedMesh = mesh;
	}

	/// <summary>
	/// The chunk whose area holds pos in x and z, or null.
	/// </summary>
	public static Chunk FindChunk(Vector3 pos)
	{
		for ( int i = 0; i < chunks.Count; i++ )
		{
			if ( chunks[i] == null ) continue;

			Vector3 min = chunks[i].transform.position;
			int chunkWidth = World.currentworld.chunkWidth;

			if ( pos.x >= min.x && pos.z >= min.z && pos.x < min.x + chunkWidth && pos.z < min.z + chunkWidth ) return chunks[i];
		}

		return null;
	}

	/// <summary>
	/// The block at the floored world position; outside this chunk the index throws.
	/// </summary>
	public byte GetByte(Vector3 pos)
	{
		return map[Mathf.FloorToInt(pos.x - transform.position.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z - transform.position.z)];
	}

	/// <summary>
	/// Puts brick at pos (in block units, floored), in whichever chunk holds it, rebuilds that
	/// chunk's mesh and saves it. False when no chunk holds pos or the cell holds brick already.
	/// </summary>
	public bool SetBrick(byte brick, Vector3 pos)
	{
		Chunk chunk = FindChunk(pos);

		if ( chunk != this ) return chunk != null && chunk.SetBrick(brick, pos);

		int x = Mathf.FloorToInt(pos.x - transform.position.x);
		int y = Mathf.FloorToInt(pos.y);
		int z = Mathf.FloorToInt(pos.z - transform.position.z);

		if ( map[x, y, z] == brick ) return false;

		map[x, y, z] = brick;
		BuildMesh();
		FM.SaveChunkMap(this);

		return true;
	}
}
