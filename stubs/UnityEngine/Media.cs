// Stands in for the Unity engine's renderer, sound and animation, which are not rebuilt: they keep
// what they are given and draw nothing; a sound that starts is printed by its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		int[] corners = new int[0];
		Vector3 low, high;
		Dictionary<long, List<int>> columns; // the triangles by the unit columns (x, z) that they touch
		public Vector2[] uv = new Vector2[0];

		public int[] triangles { get { return corners; } set { corners = value; columns = null; } }

		public Vector3[] vertices
		{
			get { return points; }
			set
			{
				points = value;
				columns = null;
				low = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				high = -low;
				foreach (Vector3 p in points)
				{
					low = new Vector3(Math.Min(low.x, p.x), Math.Min(low.y, p.y), Math.Min(low.z, p.z));
					high = new Vector3(Math.Max(high.x, p.x), Math.Max(high.y, p.y), Math.Max(high.z, p.z));
				}
			}
		}

		static long Column(int x, int z) { return ((long)x << 32) ^ (uint)z; }

		static int Floor(float f) { return (int)Math.Floor(f); }

		// The first corner of each triangle in the columns under the part of the ray within distance.
		internal IEnumerable<int> Near(Vector3 origin, Vector3 direction, float distance)
		{
			if (columns == null)
			{
				columns = new Dictionary<long, List<int>>();
				for (int i = 0; i < corners.Length; i += 3)
				{
					Vector3 a = points[corners[i]], b = points[corners[i + 1]], c = points[corners[i + 2]];
					for (int x = Floor(Math.Min(a.x, Math.Min(b.x, c.x))); x <= Floor(Math.Max(a.x, Math.Max(b.x, c.x))); x++)
						for (int z = Floor(Math.Min(a.z, Math.Min(b.z, c.z))); z <= Floor(Math.Max(a.z, Math.Max(b.z, c.z))); z++)
						{
							List<int> list;
							if (!columns.TryGetValue(Column(x, z), out list))
								columns[Column(x, z)] = list = new List<int>();
							list.Add(i);
						}
				}
			}
			Vector3 end = origin + direction * distance;
			HashSet<int> seen = new HashSet<int>();
			for (int x = Floor(Math.Max(low.x, Math.Min(origin.x, end.x))); x <= Floor(Math.Min(high.x, Math.Max(origin.x, end.x))); x++)
				for (int z = Floor(Math.Max(low.z, Math.Min(origin.z, end.z))); z <= Floor(Math.Min(high.z, Math.Max(origin.z, end.z))); z++)
				{
					List<int> list;
					if (columns.TryGetValue(Column(x, z), out list))
						foreach (int i in list)
							if (seen.Add(i))
								yield return i;
				}
		}

		// Whether the ray passes through the box about the vertices within distance.
		internal bool Crosses(Vector3 origin, Vector3 direction, float distance)
		{
			float near = 0, far = distance;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { low.x, low.y, low.z }, hi = { high.x, high.y, high.z };
			for (int i = 0; i < 3; i++)
			{
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				if (float.IsNaN(a) || float.IsNaN(b))
					continue;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which gives null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		Dictionary<string, object> values = new Dictionary<string, object>();

		public Texture mainTexture { get { object t; return values.TryGetValue("_MainTex", out t) ? (Texture)t : null; } set { values["_MainTex"] = value; } }

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public void SetTextureScale(string name, Vector2 value) { values[name + " scale"] = value; }
		public void SetTextureOffset(string name, Vector2 value) { values[name + " offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return (Vector2)values[name + " offset"]; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;

		/// <summary>
		/// Only prints the clip's name here, as PlayOneShot does, where Unity plays the clip
		/// through the source.
		/// </summary>
		public void Play() { PlayOneShot(clip); }
		/// <summary>
		/// Does nothing here, unlike Unity, which pauses the playing clip.
		/// </summary>
		public void Pause() { }
		public void PlayOneShot(AudioClip sound) { if (sound != null) Engine.Print("sound " + sound.name); }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1;
		internal AnimationClip clip;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		float end;

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { clip = clip }; }

		public bool Play(string name)
		{
			end = Time.time + states[name].clip.length;
			return true;
		}

		// Playing for the clip's length after Play.
		public bool isPlaying { get { return Time.time < end; } }
	}
}
