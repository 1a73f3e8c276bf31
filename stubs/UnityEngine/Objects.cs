// Stands in for the Unity engine: objects, components and the transform, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Copies the original's GameObject with every component and its field values; fields that
		// point into the original point into the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only this one GameObject is copied, so objects parented below the original get no
			// clones, whereas Unity's Instantiate clones the whole hierarchy.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Skip(1))
				copy.Add(c.GetType());
			// Every instance field is copied, private ones included, where Unity copies only
			// serialized fields.
			for (int i = 1; i < source.components.Count; i++)
				for (Type t = source.components[i].GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(source.components[i]);
						if (value is Component part && part.gameObject == source)
							value = copy.components[source.components.IndexOf(part)];
						else if (value == (object)source)
							value = copy;
						f.SetValue(copy.components[i], value);
					}
			foreach (Component c in copy.components.ToArray())
				Engine.Awaken(c);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		// The object goes at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Only a GameObject can be passed here: a component throws InvalidCastException,
			// whereas Unity's Destroy removes just that component.
			Engine.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		public int layer;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Engine.Objects.Add(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		internal Component Add(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) == null)
					Add(need.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Add(typeof(T));
			Engine.Awaken(c);
			return c;
		}

		internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) { activeSelf = value; }

		// Finds an active object of the scene by name.
		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.activeSelf && !o.destroyed && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		// This object first, then the objects below it.
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null)
				return own;
			return Engine.Objects.Where(o => o.transform.parent != null && o.transform.parent.IsChildOf(transform))
				.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class MonoBehaviour : Component
	{
		// Runs the routine up to its first yield now, then a step each frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component
	{
		Transform up;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// A child moves with its parent.
		public Vector3 position
		{
			// Only the parent's position is added. In Unity the world position also applies the
			// parent's rotation and scale, and rotation, a plain world value here, would follow
			// the parent.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		// The world position stays when the parent changes.
		public Transform parent
		{
			get { return up; }
			set { Vector3 p = position; up = value; position = p; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		internal bool IsChildOf(Transform other) { return this == other || (up != null && up.IsChildOf(other)); }

		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class MultilineAttribute : Attribute { }
}
