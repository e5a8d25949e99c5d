// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the messages, coroutines and Invokes that the scripts rely on.
// Written from the scripts' calls; the frames that drive it are run by UnityStandIn.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityStandIn;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Casts the original to GameObject, so passing a component throws here, where Unity
			// clones its object and returns the matching component of the clone.
			return (T)(Object)Scene.Clone((GameObject)(Object)original);
		}

		public static void Destroy(Object o) { Scene.PendingDestroy.Add(o); }

		public static T FindObjectOfType<T>() where T : class
		{
			foreach (GameObject go in Scene.Objects)
			{
				if (go.activeInHierarchy)
				{
					T found = go.GetComponent<T>();
					if (found != null) return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Scene.Objects.Add(this);
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			this.active = active;
			Scene.Objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t) transform = t;
			components.Add(c);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Scene.Activate(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy) Scene.Wake(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity also reads a name holding '/' as a path down the
			// hierarchy.
			return Scene.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			if (gameObject.activeInHierarchy) Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : class
		{
			foreach (Component c in t.gameObject.components)
				if (c is T item && !c.destroyed) found.Add(item);
			foreach (Transform child in t.children)
				if (child.gameObject.active) Collect(child, found);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Scene.Step(co);
			return co;
		}

		public void Invoke(string methodName, float time) { Scene.Invokes.Add((this, methodName, Time.now + time)); }

		public void CancelInvoke() { Scene.Invokes.RemoveAll(i => i.owner == this); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 localEulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			// Rotation is ignored: a parent's angles never turn a child's offset, as they do in
			// Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 scale = parentTransform.lossyScale, offset = value - parentTransform.position;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, scale.z == 0 ? 0 : offset.z / scale.z);
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
				if (!was && gameObject.activeInHierarchy) Scene.Activate(gameObject);
			}
		}

		public void Translate(Vector3 translation) { position += translation; }

		/// <summary>
		/// Looks only at direct children by exact name, where Unity also follows a '/' path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

		public Transform FindChild(string name) { return Find(name); }
	}
}
