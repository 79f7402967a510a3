// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): Unity's names, only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>Destroys an object (a GameObject, a Component or a texture) at the end of the frame; null is ignored.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.keepOnLoad = true;
		}

		/// <summary>Deep-copies a GameObject with its children and its components' fields; the copy is active.</summary>
		public static Object Instantiate(Object original)
		{
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			// Unity's Instantiate keeps the original's active state, so an inactive original gives
			// an inactive clone; here the clone's root is always made active.
			copy.activeSelf = true;
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) CopyFields(pair.Key, c, map);
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour b) Engine.Awaken(b);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.SetParentLocal(parent, source.transform.localPosition, source.transform.localScale);
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = copy.Add(c.GetType());
			foreach (Transform child in source.transform.children.ToArray())
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Unity copies only serialized fields when instantiating, leaving the rest at their
		/// initial values; here every instance field from the type up to Component is copied,
		/// private ones included, with references into the copied tree remapped to the copies.
		/// </summary>
		static void CopyFields(Object from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = to.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		public bool activeSelf { get; internal set; } = true;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, where setting a tag that is not
		/// defined in the project fails with an error.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			// As Unity's serializer: public strings start empty, public arrays start with no elements.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
				else if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Add(typeof(T));
			if (c is MonoBehaviour b && !Engine.building) Engine.Awaken(b);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : class
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}

		/// <summary>Calls the named method on every behaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			// By default, Unity's SendMessage reports an error when no behaviour has the method;
			// here a name with no matching method is silently ignored.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, methodName);
		}

		/// <summary>
		/// Only the name is compared; Unity's Find also accepts a path made of a parent's name, a
		/// slash and a child's name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waiting;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Resume(co);
			return co;
		}

		/// <summary>Calls the named method of this behaviour after the given game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time });
		}
	}

	/// <summary>Position and scale with a parent; children keep a local position and scale (no rotation).</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		/// <summary>Setting the parent keeps the world position and scale, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				SetParentLocal(value, p, s);
				position = p;
				localScale = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		internal void SetParentLocal(Transform newParent, Vector3 local, Vector3 scale)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			localPosition = local;
			localScale = scale;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.parent = null;
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
