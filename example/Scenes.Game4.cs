using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// One row per panel, indexed 0 to 3 by Game4, so there must be at least four rows.
	/// </summary>
	static readonly string[][] game4Items = {
		new[] { "dress_1a", "dress_1b" }, new[] { "shoes_1a" }, new[] { "bags_01a" }, new[] { "neck_01a" },
	};

	/// <summary>
	/// The last look: side panels with scrolling content of items, then Next celebrates, and the
	/// photo, the save button, the clock and a label.
	/// </summary>
	static void Game4()
	{
		GameObject bar = PlayScene(out MNewButton[] btn, false);
		// Must come before the lookup of saveSnd below, which finds the object by name and fails
		// if it does not yet exist.
		Sounds("DownSnd", "yeahSnd", "wowSnd", "takeUp", "bonus", "cameraSnd", "saveSnd");
		Picture("face_normal", 0, 0.5f, 4, 300, 400);
		BigButton();
		var panels = new MScrollLeftPannel[4];
		for (int i = 0; i < panels.Length; i++) panels[i] = ScrollPanel("pannel" + i, game4Items[i]);

		MButton back = GameObject.Find("BackBtn").GetComponent<MButton>();
		MButton photo = Button("photo", 4, 2.9f);
		// A full-screen picture at z -5, nearer the front than the other pictures built here (none
		// goes below -3). It starts clear.
		GameObject flashlight = Picture("flashlight", 0, 0, -5, 1280, 720);
		flashlight.GetComponent<SpriteRenderer>().color = Color.clear;
		TakeFoto foto = new GameObject("TakeFoto").AddComponent<TakeFoto>();
		foto.pauseBtn = back;
		foto.photoBtn = photo;
		foto.flashlight = flashlight;

		Save save = Touchable("SaveBtn", 2.4f, 2.9f, -2, 120, 120).AddComponent<Save>();
		save.buttons = new[] { back, GameObject.Find("NextBtn").GetComponent<MButton>() };
		save.save = GameObject.Find("saveSnd").GetComponent<MSound>();
		save.flashlight = flashlight;

		Touchable("clock", -4, 2.9f, -2, 100, 100).AddComponent<NextClock>().clockImg = Blank(100, 100, Color.white, "clock_next");
		var label = new GameObject("label");
		label.AddComponent<MeshRenderer>();
		LabelUpUi text = label.AddComponent<LabelUpUi>();
		text.layer = "ui";

		PannelGame4 pannel = bar.AddComponent<PannelGame4>();
		pannel.leftpannel = panels;
		pannel.next = GameObject.Find("NextBtn").GetComponent<MButton>();
		pannel.photo = photo;
		pannel.btn = btn;
	}

	/// <summary>
	/// A side panel whose camera shows a column of items that drags up and down between two
	/// markers, with arrows.
	/// </summary>
	static MScrollLeftPannel ScrollPanel(string name, string[] items)
	{
		GameObject panel = SidePanel(name);
		var cam = new GameObject(name + "_camera");
		// At z -10 the camera sits in front of everything placed between z -3 and 8. In
		// orthographic mode, size 3.6 shows 7.2 units of height.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 3.6f;

		GameObject content = Touchable(name + "_content", 8, 0.3f, -2.6f, 150, 900, panel.transform);
		for (int i = 0; i < items.Length; i++)
		{
			// Items go down a column from y 2.3 in steps of 1.5: 2.3, 0.8, -0.7 and so on.
			GameObject item = Touchable(items[i], 8, 2.3f - 1.5f * i, -3, 120, 120, content.transform);
			item.AddComponent<MJoyBtn>();
			item.AddComponent<MWrapper>();
		}
		DragContainerScript drag = content.AddComponent<DragContainerScript>();
		drag.viewCamera = cam.GetComponent<Camera>();
		drag.verticalMove = true;
		drag.horizontalMove = false;

		MScrollLeftPannel scroll = panel.AddComponent<MScrollLeftPannel>();
		scroll.cam = cam.GetComponent<Camera>();
		scroll.content = content;
		scroll.btnUp = Picture(name + "_up", 8, 0, -3, 60, 40, panel.transform).transform;
		scroll.btnDown = Picture(name + "_down", 8, 0, -3, 60, 40, panel.transform).transform;
		// The same transforms serve as the panel's markers and the drag limits, so the two cannot
		// drift apart.
		scroll.markerUp = drag.dragTopLeft = new GameObject(name + "_top").transform;
		scroll.markerDown = drag.dragBottomRight = new GameObject(name + "_bottom").transform;
		// Setting the parent keeps world position, so the markers stay at the origin until
		// something moves them.
		scroll.markerUp.parent = scroll.markerDown.parent = panel.transform;
		return scroll;
	}
}
