// Stand-in for the Unity engine's player loop, scene loading, time, pointer input and log
// (Application, Time, Input, Debug, WaitForSeconds, WaitForEndOfFrame). Engine is what the host
// (example/) drives: it registers a builder for each scene, presses the pointer and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static bool building;
		internal static string pendingLevel;
		static bool pointerHeld, pressed, released;
		static GameObject pointerTarget;

		/// <summary>The host's builder for a scene: it makes the scene's objects when the scene loads.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Forgets every object, coroutine and pending load, and rewinds game time.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); touching.Clear();
			pendingLevel = null; pointerHeld = pressed = released = false; pointerTarget = null;
			Time.time = 0; Time.timeScale = 1; Application.loadedLevelName = "";
		}

		public static void PointerDown(Vector3 screen) { Input.mousePosition = screen; pressed = true; }
		public static void PointerMove(Vector3 screen) { Input.mousePosition = screen; }
		public static void PointerUp() { released = true; }

		/// <summary>One frame: Start, FixedUpdate, triggers, pointer, Update, coroutines, Invoke, end of frame.</summary>
		public static void Frame()
		{
			// Unlike Unity, where deltaTime follows the real time each frame takes, every frame
			// here advances game time by exactly 0.02 seconds times timeScale, so 50 frames make
			// one second at scale 1.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started) { Awaken(b); b.started = true; if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e); }
			// Unity may run FixedUpdate zero or several times in a frame to keep its fixed step;
			// here it runs once per frame, and both it and the trigger checks are skipped while
			// timeScale is 0.
			if (Time.timeScale > 0) { foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "FixedUpdate"); Triggers(); }
			Pointer();
			foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.waiting == null || (co.waiting is WaitForSeconds && Time.time >= co.resumeAt)) Resume(co);
			foreach (Invocation inv in invokes.ToArray())
				if (Time.time >= inv.at) { invokes.Remove(inv); if (inv.owner) Call(inv.owner, inv.method); }
			foreach (Coroutine co in coroutines.ToArray())
				if (co.waiting is WaitForEndOfFrame) Resume(co);
			EndOfFrame();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && !b.destroyed).ToArray();
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		/// <summary>Calls a method by name, whatever its visibility, as Unity's messages do.</summary>
		internal static object Call(MonoBehaviour b, string method, params object[] args)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				if (m != null)
				{
					try { return m.Invoke(b, args); }
					catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				}
			}
			return null;
		}

		internal static void Resume(Coroutine co)
		{
			while (true)
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy || co.stack.Count == 0) { coroutines.Remove(co); return; }
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				co.waiting = top.Current;
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (top.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		/// <summary>
		/// Unity sends trigger messages only when a trigger collider and a Rigidbody2D are
		/// involved; here any two enabled colliders on different objects that overlap get
		/// OnTriggerEnter2D on the first frame and OnTriggerStay2D after, and OnTriggerExit2D is
		/// never sent.
		/// </summary>
		static void Triggers()
		{
			Collider2D[] all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
				.Where(c => c.enabled && !c.destroyed).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
			foreach (var (a, b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				if (a.enabled && b.enabled) Send(a.gameObject, message, b);
				if (a.enabled && b.enabled) Send(b.gameObject, message, a);
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(GameObject go, string message, params object[] args)
		{
			if (!go) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray()) Call(b, message, args);
		}

		/// <summary>The topmost (lowest z, then the last made) enabled collider under the pointer, through each enabled camera.</summary>
		static GameObject Hit()
		{
			Camera[] cameras = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>())
				.Where(c => c.enabled).OrderBy(c => c != Camera.main).ToArray();
			foreach (Camera cam in cameras)
			{
				Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
				Collider2D hit = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
					.Where(c => c.enabled && c.OverlapPoint(p)).Reverse().OrderBy(c => c.transform.position.z).FirstOrDefault();
				if (hit != null) return hit.gameObject;
			}
			return null;
		}

		static void Pointer()
		{
			if (pressed)
			{
				pressed = false; pointerHeld = true;
				pointerTarget = Hit();
				if (pointerTarget) Send(pointerTarget, "OnMouseDown");
			}
			else if (released)
			{
				released = false; pointerHeld = false;
				GameObject target = pointerTarget;
				pointerTarget = null;
				if (!target) return;
				Send(target, "OnMouseUp");
				if (Hit() == target) Send(target, "OnMouseUpAsButton");
			}
			else if (pointerHeld && pointerTarget) Send(pointerTarget, "OnMouseDrag");
		}

		internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

		static void EndOfFrame()
		{
			DestroyQueued();
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) QueueDestroy(g);
			DestroyQueued();
			Application.loadedLevelName = level;
			if (!scenes.TryGetValue(level, out Action builder)) { Debug.LogError("Scene '" + level + "' couldn't be loaded"); return; }
			building = true;
			try { builder(); } finally { building = false; }
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray()) Awaken(b);
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject g) DestroyObject(g);
				else if (obj is Component c) DestroyComponent(c);
				else obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyObject(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray()) DestroyObject(child.gameObject);
			foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
			g.destroyed = true;
			g.transform.destroyed = true;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
