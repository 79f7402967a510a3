using System;
using UnityEngine;

/// <summary>
/// What Unity's scene files hold, made in code: the objects that the scripts find by name or take
/// as inspector values, with blank art.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		foreach (string name in new[] { "Menu", "dummy", "Match3" }) Scene(name, () => MainCamera());
		Scene("Game", Game);
		Scene("Game1", Game1);
		Scene("Game2", Game2);
		Scene("Game3", Game3);
		Scene("Game4", Game4);
		Scene("Iron", Iron);
	}

	static void Scene(string name, Action builder)
	{
		Engine.RegisterScene(name, () => { Console.WriteLine("[scene] " + name); builder(); });
	}

	/// <summary>A blank texture of one colour as a sprite, 100 pixels a world unit.</summary>
	public static Sprite Blank(int width, int height, Color color, string name = "blank")
	{
		var tex = new Texture2D(width, height);
		tex.name = name;
		Color[] pixels = new Color[width * height];
		for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
		tex.SetPixels(pixels);
		return Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100);
	}

	/// <summary>An object drawn with a blank white sprite of the given size in pixels.</summary>
	public static GameObject Picture(string name, float x, float y, float z, int width, int height, Transform parent = null)
	{
		var g = new GameObject(name);
		g.AddComponent<SpriteRenderer>().sprite = Blank(width, height, Color.white, name);
		if (parent != null) g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>A sprite that takes the pointer.</summary>
	static GameObject Touchable(string name, float x, float y, float z, int width, int height, Transform parent = null)
	{
		GameObject g = Picture(name, x, y, z, width, height, parent);
		g.AddComponent<Collider2D>();
		return g;
	}

	static MNewButton NewButton(string name, float x, float y, Transform parent = null)
	{
		GameObject g = Touchable(name, x, y, -2, 120, 120, parent);
		g.AddComponent<MSprite>();
		return g.AddComponent<MNewButton>();
	}

	static MButton Button(string name, float x, float y)
	{
		return Touchable(name, x, y, -2, 120, 120).AddComponent<MButton>();
	}

	/// <summary>A sound effect: an MSound beside an AudioSource whose clip has the same name.</summary>
	static MSound Sound(string name, float length = 0.5f)
	{
		var g = new GameObject(name);
		g.AddComponent<AudioSource>().clip = AudioClip.Create(name, (int)(length * 8000), 1, 8000, false);
		return g.AddComponent<MSound>();
	}

	static void Sounds(params string[] names)
	{
		foreach (string name in names) Sound(name);
	}

	/// <summary>Every scene: the main camera with Game, and the back picture.</summary>
	static GameObject MainCamera()
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 3.6f;
		GameObject back = Picture("back", 0, 0, 10, 1280, 720);
		back.AddComponent<MSprite>();
		back.AddComponent<MResize>();
		cam.AddComponent<Game>().back = back;
		return cam;
	}

	/// <summary>
	/// Every play scene: the camera, the music kept from scene to scene, the Back and Next buttons
	/// and the item bar with four tool buttons.
	/// </summary>
	static GameObject PlayScene(out MNewButton[] btn, bool newNext = true)
	{
		MainCamera();
		if (!GameObject.Find("Music"))
		{
			var music = new GameObject("Music");
			music.AddComponent<AudioSource>().clip = AudioClip.Create("music", 8000 * 60, 1, 8000, false);
			music.AddComponent<MMusic>();
			music.AddComponent<DontDestroyOnLoadThis>();
		}
		MButton back = Button("BackBtn", -5.6f, 2.9f);
		BackBtnScript script = back.gameObject.AddComponent<BackBtnScript>();
		script.backBtn = back;
		script.iScene = 0;
		if (newNext) NewButton("NextBtn", 5.6f, 2.9f);
		else Button("NextBtn", 5.6f, 2.9f);
		GameObject bar = Picture("item_bar", 0, -2.85f, -1, 800, 150);
		btn = new MNewButton[4];
		for (int i = 0; i < 4; i++) btn[i] = NewButton("btn" + i, 0, -2.85f, bar.transform);
		MPannel pannel = bar.AddComponent<MPannel>();
		pannel.btns = Array.ConvertAll(btn, b => b.transform);
		return bar;
	}

	/// <summary>A layer to erase or paint, opaque, and a tool whose Drawing brush has the layer's size.</summary>
	static GameObject DrawingTool(string name, float x, float y, SpriteRenderer layer, Color brush)
	{
		GameObject tool = Picture(name, x, y, 0, 60, 60);
		Drawing drawing = tool.AddComponent<Drawing>();
		Texture2D tex = layer.sprite.texture;
		drawing.brushTexture = Blank(tex.width, tex.height, brush, name + "_brush");
		drawing.drawTo = layer;
		return tool;
	}

	static SpriteRenderer Layer(string name, float x, float y, Color color)
	{
		var g = new GameObject(name);
		SpriteRenderer layer = g.AddComponent<SpriteRenderer>();
		layer.sprite = Blank(100, 100, color, name);
		g.transform.position = new Vector3(x, y, 4);
		return layer;
	}
}
