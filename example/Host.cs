using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part that Unity plays: a 1280 x 720 screen, the scenes' builders, the frames and the
/// player's pointer. Each command runs at least one frame.
/// </summary>
public static class Host
{
	public static void Main(string[] args)
	{
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null) Run(line);
	}

	/// <summary>Forgets any earlier run and registers every scene's builder.</summary>
	public static void Start()
	{
		Engine.Reset();
		Screen.width = 1280;
		Screen.height = 720;
		Scenes.Register();
	}

	/// <summary>Runs one command line: load, down, move, up, wait, send or show; # starts a comment.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "load": Load(w[1]); break;
			case "down": if (w.Length > 2) Down(F(w[1]), F(w[2])); else Down(w[1]); break;
			case "move": if (w.Length > 2) Move(F(w[1]), F(w[2])); else Move(w[1]); break;
			case "up": Up(); break;
			case "wait": Wait(F(w[1])); break;
			case "send": Send(w[1], w[2]); break;
			case "show": Console.WriteLine(Show(w[1])); Engine.Frame(); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Loads the scene at the end of a frame, then runs the frame where its objects start.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	static Vector3 ToScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	static Vector3 At(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g) throw new ArgumentException("no active object named " + name);
		return g.transform.position;
	}

	public static void Down(float x, float y) { Engine.PointerDown(ToScreen(new Vector3(x, y, 0))); Engine.Frame(); }
	public static void Down(string name) { Vector3 p = At(name); Down(p.x, p.y); }
	public static void Move(float x, float y) { Engine.PointerMove(ToScreen(new Vector3(x, y, 0))); Engine.Frame(); }
	public static void Move(string name) { Vector3 p = At(name); Move(p.x, p.y); }
	public static void Up() { Engine.PointerUp(); Engine.Frame(); }

	/// <summary>Runs the frames of that much game time, one at least.</summary>
	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Ceiling(seconds / 0.02f - 1e-3));
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	public static void Send(string name, string method)
	{
		GameObject g = GameObject.Find(name);
		if (!g) throw new ArgumentException("no active object named " + name);
		g.SendMessage(method);
		Engine.Frame();
	}

	/// <summary>The object's active state, position, scale, renderer and its components' public fields.</summary>
	public static string Show(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g) return name + ": not found (or inactive)";
		var text = new StringWriter();
		text.WriteLine(name + ": active " + g.activeInHierarchy + ", position " + g.transform.position + ", scale " + g.transform.localScale);
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		if (sprite) text.WriteLine("  renderer enabled " + sprite.enabled + ", sprite " + (sprite.sprite ? sprite.sprite.name : "none") + ", alpha " + sprite.color.a.ToString("0.00"));
		foreach (Component c in g.GetComponentsInChildren<Component>().Where(c => c.gameObject == g && !(c is Transform) && !(c is Renderer)))
		{
			string fields = string.Join(", ", c.GetType().GetFields().Where(f => !f.IsStatic).Select(f => f.Name + " " + Describe(f.GetValue(c))));
			string props = string.Join(", ", c.GetType().GetProperties().Where(p => p.DeclaringType == c.GetType() && p.CanRead && p.GetIndexParameters().Length == 0).Select(p => p.Name + " " + Describe(p.GetValue(c))));
			text.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", new[] { fields, props }.Where(s => s != "")));
		}
		return text.ToString().TrimEnd();
	}

	static string Describe(object v)
	{
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		if (v is Array a) return "[" + string.Join(" ", a.Cast<object>().Select(Describe)) + "]";
		return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
