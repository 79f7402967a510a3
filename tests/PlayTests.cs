/*
 * Plays each scene through from start to end the way a player would. Each test loads a scene with
 * Host.Load, drives the pointer with Host.Down, Move and Up or the Rub and Click helpers, and lets
 * time pass with Host.Wait or Engine.Frame. It then checks the scene objects and the "[sound]",
 * "[screenshot]" and other lines captured from Console. The base constructor restarts the host
 * with a fixed random seed before each test, so runs repeat exactly. The game scenes expect their
 * tools in order: each layer must be finished before the next button enables, and Next enables
 * only after the last step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a feature, played through the example as a player would.</summary>
public class PlayTests : Play
{
	[Fact]
	public void StartLaysOutTheViewTheBarAndTheSprites()
	{
		Host.Load("Game");
		MApplication app = MApplication.instance;
		Assert.Equal(new Rect(0, 0, 1280, 720), app.viewArea);
		Assert.Equal(1, app.scaleFactor);
		Assert.Equal(3.6f, Camera.main.orthographicSize, 3);
		// At scale 1 the orthographic half-height is 3.6, and 3.6 × 1280 / 720 gives the 6.4
		// half-width. Values are rounded to 3 places so float noise cannot fail the compare.
		Assert.Equal(new[] { -6.4f, -3.6f, 6.4f, 3.6f }, new[] { app.worldViewArea.xMin, app.worldViewArea.yMin, app.worldViewArea.xMax, app.worldViewArea.yMax }.Select(v => (float)System.Math.Round(v, 3)));
		Assert.NotNull(app.currentLevelInfo);
		app.pause = true;
		// Pausing must freeze time by setting the time scale to 0. The test unpauses afterwards so
		// later steps still advance.
		Assert.Equal(0, Time.timeScale);
		app.pause = false;
		// MPannel: the buttons in a row across the bar, btn0 leftmost; the bar on the view's bottom edge.
		Assert.Equal(new[] { -3f, -1f, 1f, 3f }, Enumerable.Range(0, 4).Select(i => (float)System.Math.Round(GameObject.Find("btn" + i).transform.position.x, 3)));
		Assert.Equal(-2.85f, GameObject.Find("item_bar").transform.position.y, 3);
		// MResize keeps the back at scale 1 on a 16:9 screen; MResizeCopier gives the face the back's scale.
		Assert.Equal(Vector3.one, GameObject.Find("back").transform.localScale);
		Assert.Equal(Vector3.one, GameObject.Find("face").transform.localScale);

		Host.Load("Game4");
		MeshRenderer label = Get<MeshRenderer>("label");
		Assert.Equal(3, label.sortingOrder);
		Assert.Equal("ui", label.sortingLayerName);
	}

	[Fact]
	public void GameToolsEraseInOrderTheWandClearsTheSpotsAndNextOpensMatchThree()
	{
		Host.Load("Game");
		GameObject[] acne = GameObject.FindGameObjectsWithTag("acne");
		Assert.Equal(5, acne.Length);
		Assert.All(acne, a => Assert.True(Get<Collider2D>("face").OverlapPoint(a.transform.position)));
		Assert.False(Get<MNewButton>("btn1").enable);
		// With correction (-2.15, -1), the pointer sweeps x from 1.45 to 2.85 and y from 1.9 to
		// 3.1. It covers the 1 × 1 layer at (0, 1.5) only when the tool is offset that way.
		Rub("btn0", 0, 1.5f, -2.15f, -1);
		Assert.True(Get<MNewButton>("btn1").enable);
		Rub("btn1", 0, 0.5f, -1, 2);
		Assert.False(Get<MNewButton>("btn0").enable);
		Rub("btn2", 0, -0.5f, -1.8f, -1.3f);
		// Each of the first three tools prints NEXT! once. Next stays disabled because the spots
		// are still there.
		Assert.Equal(3, Count("NEXT!"));
		Assert.False(Get<MNewButton>("NextBtn").enable);

		Host.Down("btn3");
		// Every spot gets the same pointer offset of (+1.4, -1.35). The test expects exactly one
		// wand sound per spot, five in all.
		foreach (GameObject a in acne) Host.Move(a.transform.position.x + 1.4f, a.transform.position.y - 1.35f);
		Host.Up();
		Assert.Equal(5, Count("[sound] wand"));
		Assert.True(Get<MNewButton>("NextBtn").enable);
		Host.Wait(3.1f);
		// After 3.1 s the bar has moved from -2.85 down to -4.35.
		Assert.Equal(-4.35f, GameObject.Find("item_bar").transform.position.y, 2);

		Click("NextBtn");
		// Next first loads the "dummy" scene, and Match3 arrives only after a frame. The acne
		// renderers are expected hidden during that frame and shown again on the next.
		Assert.Equal("dummy", Application.loadedLevelName);
		Assert.Contains("[sound] match3_music", output.ToString());
		Engine.Frame();
		Assert.All(acne, a => Assert.False(a.GetComponent<Renderer>().enabled));
		Assert.Equal("Match3", Application.loadedLevelName);
		Engine.Frame();
		Assert.All(acne, a => Assert.True(a.GetComponent<Renderer>().enabled));
	}

	[Fact]
	public void Game1ShampooShowerFoamAndTissueEnableNext()
	{
		Host.Load("Game1");
		Transform container = GameObject.Find("Bubbles_container").transform;
		// Positions are copied up front because the container and its children are destroyed later
		// in the test.
		Vector3[] bubbles = Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).position).ToArray();
		Host.Down("btn0");
		foreach (Vector3 b in bubbles) Host.Move(b.x, b.y - 0.7f);
		Host.Up();
		// After 2.1 s each bubble must have grown to full scale before the shower unlocks.
		Host.Wait(2.1f);
		Assert.All(Enumerable.Range(0, container.childCount), i => Assert.Equal(Vector3.one, container.GetChild(i).localScale));
		Assert.True(Get<MNewButton>("btn1").enable);

		Host.Down("btn1");
		foreach (Vector3 b in bubbles) Host.Move(b.x + 1.85f, b.y - 1);
		Host.Up();
		Host.Wait(4.1f);
		Assert.Null(GameObject.Find("Bubbles_container"));
		Assert.Null(GameObject.Find("dirt"));
		Assert.Equal("clean_hair", Get<SpriteRenderer>("hair").sprite.name);
		Assert.True(Get<MNewButton>("btn2").enable);

		Rub("btn2", 0, -0.5f, 0, 0);
		Assert.True(Get<MNewButton>("btn3").enable);
		Click("btn3");
		Host.Wait(1.6f);
		Assert.Equal(1, Get<SpriteRenderer>("item").color.a, 3);
		Assert.True(Get<MNewButton>("NextBtn").enable);
		Click("NextBtn");
		Assert.Equal("dummy", Application.loadedLevelName);
	}

	[Fact]
	public void Game2TweezersBrushSpongeAndTowelEnableNext()
	{
		Host.Load("Game2");
		// A tagged stand-alone object lets the check after the brush show that it removes every
		// "acne"-tagged object, not just ones the scene made.
		new GameObject("acne(Clone)").tag = "acne";
		Host.Down("btn0");
		Host.Move(-0.2f, 0.4f);
		Host.Wait(0.5f);
		// Exactly one of the three hair sounds plays within the first 0.5 s of holding the
		// tweezers.
		Assert.Equal(1, Count("[sound] hair1") + Count("[sound] hair2") + Count("[sound] hair3"));
		Host.Wait(1.6f);
		Host.Move(1.8f, 0.4f);
		Host.Wait(2.1f);
		Host.Up();
		Host.Wait(0.6f);
		Assert.All(GameObject.Find("Item_eyebrows").GetComponentsInChildren<SpriteRenderer>(), e => Assert.Equal(0, e.color.a, 3));
		Assert.True(Get<MNewButton>("btn1").enable);

		Rub("btn1", 0, 0.5f, -1, 2);
		Assert.True(Get<MNewButton>("btn2").enable);
		Host.Wait(0.1f);
		Assert.Null(GameObject.FindGameObjectWithTag("acne"));

		// The sponge layer needs its own correction of (-1.35, 2). It must leave the water drops
		// visible for the towel to clear.
		Rub("btn2", 0, -0.5f, -1.35f, 2);
		Assert.True(Get<MNewButton>("btn3").enable);
		Assert.All(GameObject.Find("WaterOnFace_container").GetComponentsInChildren<SpriteRenderer>(), d => Assert.True(d.color.a > 0));

		Host.Down("btn3");
		// The towel sweeps along y = -3.2 and needs 2.1 s to remove the water container.
		Host.Move(-0.8f, -3.2f);
		Host.Move(0, -3.2f);
		Host.Up();
		Host.Wait(2.1f);
		Assert.Null(GameObject.Find("WaterOnFace_container"));
		Assert.True(Get<MNewButton>("NextBtn").enable);
		Click("NextBtn");
		Assert.Equal("dummy", Application.loadedLevelName);
	}

	[Fact]
	public void Game3PanelsDressTheFaceAndNextGoesToGame4()
	{
		Host.Load("Game3");
		Click("btn0");
		Host.Wait(1.1f);
		Assert.False(Get<MScrollLeftPannel>("pannel0").hidden);
		// Next stays hidden until BigBtn is pressed.
		Assert.False(Get<MNewButton>("NextBtn").visible);
		Click("hair_01a");
		Assert.Equal("hair_01a_1", Get<SpriteRenderer>("hair_01_new").sprite.name);

		Click("btn3");
		Host.Wait(2.1f);
		Click("acce_01a");
		Assert.NotNull(Get<SpriteRenderer>("acce_01_new").sprite);
		// The "x" item removes the accessory and plays the deny sound.
		Click("acce_01x");
		Assert.Contains("[sound] denySnd", output.ToString());
		Assert.Null(Get<SpriteRenderer>("acce_01_new").sprite);

		Click("BigBtn");
		Host.Wait(1.1f);
		Assert.True(Get<MNewButton>("NextBtn").visible);
		Click("NextBtn");
		Engine.Frame();
		Assert.Equal("Game4", Application.loadedLevelName);
	}

	[Fact]
	public void Game4DressesTheFaceCelebratesTakesThePhotoAndEndsInMenu()
	{
		Host.Load("Game4");
		// A panel with no camera and no buttons slides in and out as well.
		MScrollLeftPannel plain = Get<MScrollLeftPannel>("pannel3");
		// With no camera the panel must still slide in and out on its button.
		plain.cam = null;
		Click("btn3");
		Host.Wait(1.1f);
		Assert.False(plain.hidden);
		Click("btn3");
		Host.Wait(1.1f);
		Assert.True(plain.hidden);

		Click("btn0");
		Host.Wait(1.1f);
		Click("dress_1a");
		Assert.Equal("dress_1a_1", Get<SpriteRenderer>("dress_1_new").sprite.name);
		Click("BigBtn");
		Host.Wait(1.1f);

		Click("NextBtn");
		Assert.Contains("[sound] wowSnd", output.ToString());
		Host.Wait(0.1f);
		Assert.True(Get<MButton>("photo").enable);
		Assert.False(Get<MButton>("BackBtn").visible);
		Click("photo");
		// Saved() expects exactly one screenshot line, so a second save in this test would make it
		// throw.
		string saved = Saved();
		Assert.StartsWith("PrincessMagic ", Path.GetFileName(saved));
		Assert.True(File.Exists(saved));
		Host.Wait(0.7f);
		// The flash tween must be finished 0.7 s after the photo.
		Assert.False(LeanTween.isTweening(GameObject.Find("flashlight")));

		Click("NextBtn");
		Engine.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Engine.Frame();
		// The Music object is expected to be gone one frame after Menu loads.
		Assert.Null(GameObject.Find("Music"));
	}

	[Fact]
	public void SaveHidesTheButtonsSavesAPngAndFlashes()
	{
		Host.Load("Game4");
		Click("SaveBtn");
		Assert.False(Get<MButton>("BackBtn").visible);
		byte[] png = File.ReadAllBytes(Saved());
		// These are the PNG signature and the width and height fields of its header.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		Assert.Equal(new byte[] { 0, 0, 5, 0, 0, 0, 2, 208 }, png.Skip(16).Take(8));
		Host.Wait(0.3f);
		// The flash is bright at 0.3 s and faded to 0 by 0.7 s. The buttons hidden for the shot
		// come back after that.
		Assert.True(Get<SpriteRenderer>("flashlight").color.a > 0.5f);
		Host.Wait(0.4f);
		Assert.Equal(0, Get<SpriteRenderer>("flashlight").color.a, 3);
		Assert.False(LeanTween.isTweening(GameObject.Find("flashlight")));
		Assert.True(Get<MButton>("BackBtn").visible);
	}

	[Fact]
	public void BackButtonLoadsTheSceneOfItsIndex()
	{
		// The array index is the value set on iScene, and the entry is the scene expected to load.
		string[] scenes = { "Menu", "Game", "Game1", "Game2", "Game3" };
		for (int i = 0; i < scenes.Length; i++)
		{
			Host.Load("Game3");
			Get<BackBtnScript>("BackBtn").iScene = i;
			Click("BackBtn");
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
		Host.Load("Game3");
		// A press that leaves the button before it ends is no click.
		Host.Down("BackBtn");
		// Moving to (0, 0) takes the pointer off the button before release.
		Host.Move(0, 0);
		Host.Up();
		Assert.NotNull(GameObject.Find("BackBtn"));
		// An unknown index loads nothing, but the button is gone.
		Get<BackBtnScript>("BackBtn").iScene = 7;
		Click("BackBtn");
		Assert.Equal("Game3", Application.loadedLevelName);
		Assert.Null(GameObject.Find("BackBtn"));
	}

	[Fact]
	public void NextClockSwapsItsSpriteOnce()
	{
		Host.Load("Game4");
		SpriteRenderer clock = Get<SpriteRenderer>("clock");
		Click("clock");
		Assert.Equal("clock_next", clock.sprite.name);
		clock.sprite = null;
		// A second click leaves the sprite as it is, even when it is null.
		Click("clock");
		Assert.Null(clock.sprite);
	}

	[Fact]
	public void IronSlidesInSteamsOnWaterAndMatchesTheBurn()
	{
		Host.Load("Iron");
		Transform iron = GameObject.Find("iron").transform;
		Assert.False(iron.GetComponent<Renderer>().enabled);
		// The iron starts hidden and slides to y = 0 within 1.1 s of setEnable.
		Host.Send("iron", "setEnable");
		Host.Wait(1.1f);
		Assert.Equal(0, iron.position.y, 3);
		Host.Down("iron");
		Host.Move(0, 1.5f);
		Host.Move(0, 1.4f);
		// Only the first move plays the iron sound. The water collider is off while the iron is
		// held.
		Assert.Equal(1, Count("[sound] iron"));
		Assert.False(Get<Collider2D>("water(Clone)").enabled);
		Host.Up();
		Assert.Equal(1, Count("[sound] iron_place"));
		Assert.DoesNotContain("[sound] ding", output.ToString());
		Assert.False(Get<MButton>("next").enable);
		Assert.True(iron.GetComponent<Renderer>().enabled);
		// With no correction the pointer sweeps x 2.3 to 3.7 and y 1.9 to 3.1. Finishing that
		// layer plays ding once and enables next.
		Rub("iron", 3, 2.5f, 0, 0);
		Assert.Equal(1, Count("[sound] ding"));
		Assert.True(Get<MButton>("next").enable);
		Host.Wait(1.1f);
		Assert.False(iron.GetComponent<Renderer>().enabled);
		// After 1.1 s the iron slides back out to y = -10 and is hidden again.
		Assert.Equal(-10, iron.position.y, 3);
	}
}
