/*
 * Tests the rules the features rest on, one at a time: texture emptiness and comparison
 * thresholds, scroll bounds, resize math, panel switching and tools released too early. Textures
 * come from a 100 × 100 clear blank that With paints a set number of pixels into, so each pixel is
 * 0.01% of 10,000. Tests that change global settings, such as the screen size or the banner flag,
 * undo them in finally so later tests start clean.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests : Play
{
	static Texture2D Clear() { return Scenes.Blank(100, 100, Color.clear).texture; }

	/// <summary>
	/// Pixels fill row-major from the bottom-left, so the texture must be 100 wide. For example,
	/// 201 fills rows 0 and 1 and pixel (0, 2).
	/// </summary>
	static Texture2D With(Texture2D tex, int count, Color color)
	{
		for (int i = 0; i < count; i++) tex.SetPixel(i % 100, i / 100, color);
		return tex;
	}

	[Fact]
	public void IsEmptyTextureAllowsOpaquePixelsUpToThePercent()
	{
		// 50 of 10,000 pixels is 0.5%, which passes at percent 0.5, while 51 fails. The bound is
		// inclusive and the percent is out of 100.
		Texture2D fifty = With(Clear(), 50, Color.white), fiftyOne = With(Clear(), 51, Color.white);
		Assert.True(PannelGame0.IsEmptyTexture(fifty, 0.5f));
		Assert.False(PannelGame0.IsEmptyTexture(fiftyOne, 0.5f));
		Assert.True(PannelGame2.IsEmptyTexture(fifty, 0.5f));
		Assert.False(PannelGame2.IsEmptyTexture(fiftyOne, 0.5f));
		// A tool with no percent of its own fails on one opaque pixel.
		Assert.False(PannelGame0.IsEmptyTexture(With(Clear(), 1, Color.white), 0));
	}

	[Fact]
	public void PannelGame2CompareTextureAllowsAlphaDifferencesUpToTwoPerMille()
	{
		// 20 pixels is 0.2% and passes, while 21 fails.
		Assert.True(PannelGame2.CompareTexture(Clear(), With(Clear(), 20, Color.white)));
		Assert.False(PannelGame2.CompareTexture(Clear(), With(Clear(), 21, Color.white)));
		// Only alpha counts.
		Assert.True(PannelGame2.CompareTexture(Clear(), With(Clear(), 100, new Color(1, 1, 1, 0))));
		// Textures of different sizes never compare equal.
		Assert.False(PannelGame2.CompareTexture(Clear(), Scenes.Blank(50, 50, Color.clear).texture));
	}

	[Fact]
	public void DragItemCompareTextureAllowsAnyDifferenceUpToTwoPercent()
	{
		// Red with alpha 0 differs only in color. That counts here, unlike in PannelGame2: 200
		// pixels (2%) pass and 201 fail.
		Assert.True(DragItem.CompareTexture(Clear(), With(Clear(), 200, new Color(1, 0, 0, 0))));
		Assert.False(DragItem.CompareTexture(Clear(), With(Clear(), 201, new Color(1, 0, 0, 0))));
		Assert.False(DragItem.CompareTexture(Clear(), Scenes.Blank(100, 99, Color.clear).texture));
	}

	[Fact]
	public void ScrollContentStaysWithinItsMarkersWiderWithoutABanner()
	{
		Host.Load("Game4");
		Click("btn0");
		Host.Wait(1.1f);
		Transform content = GameObject.Find("pannel0_content").transform;
		float x = content.position.x;
		// The markers sit at 2.4 and -1.8; without a banner the bounds are 1.1 times those.
		Host.Down(x, -1.5f);
		// Dragging far up and sideways stops at 2.4 × 1.1 = 2.64 and leaves x unchanged, so
		// scrolling is vertical only.
		Host.Move(x + 1, 9);
		Assert.Equal(2.64f, content.position.y, 3);
		Assert.Equal(x, content.position.x, 3);
		try
		{
			MApplication.instance.hasBanner = true;
			Host.Move(x, 9);
			Assert.Equal(2.4f, content.position.y, 3);
			Host.Move(x, -9);
			Assert.Equal(-1.8f, content.position.y, 3);
		}
		finally { MApplication.instance.hasBanner = false; }
	}

	[Fact]
	public void ResizeFollowsOrientationAndCutsTheBannerFromTheBottom()
	{
		Host.Load("Menu");
		MApplication app = MApplication.instance;
		try
		{
			Screen.width = 720;
			Screen.height = 1280;
			app.resize();
			Assert.Equal(720, app.appWidth);
			// In portrait the height of 1280 makes the half-height 6.4, and the half-width becomes
			// 3.6.
			Assert.Equal(6.4f, Camera.main.orthographicSize, 3);
			Assert.Equal(3.6f, app.worldViewArea.xMax, 3);
			Assert.Equal(6.4f, app.worldViewArea.yMax, 3);

			Screen.width = 1920;
			Screen.height = 1080;
			app.hasBanner = true;
			MBanner.height = 90;
			app.resize();
			// 1080 px spans 7.2 world units, so the 90 px banner cuts 0.6 off the bottom: -3.6 +
			// 0.6 = -3.0. The scale is 1080 / 720 = 1.5.
			Assert.Equal(new Rect(0, 90, 1920, 990), app.viewArea);
			Assert.Equal(1.5f, app.scaleFactor, 3);
			Assert.Equal(-3.0f, app.worldViewArea.yMin, 3);
			Assert.Equal(3.6f, app.worldViewArea.yMax, 3);
		}
		finally
		{
			Screen.width = 1280;
			Screen.height = 720;
			app.hasBanner = false;
			MBanner.height = 0;
			// Restoring 1280 × 720 with no banner matters because the engine state carries over
			// into the next test.
			app.resize();
		}
	}

	[Theory]
	[InlineData("Game3")]
	[InlineData("Game4")]
	public void PanelsOpenOneAtATimeAndTheirButtonClosesThem(string scene)
	{
		Host.Load(scene);
		MScrollLeftPannel first = Get<MScrollLeftPannel>("pannel0"), second = Get<MScrollLeftPannel>("pannel1");
		Click("btn0");
		Host.Wait(1.1f);
		Click("btn1");
		// A press while a panel slides is ignored.
		Host.Wait(0.5f);
		// This press lands while the second panel is still sliding, so the third panel stays
		// hidden.
		Click("btn2");
		Host.Wait(0.6f);
		Assert.True(first.hidden);
		Assert.True(LeanTween.isTweening(second.gameObject));
		Host.Wait(1.1f);
		Assert.False(second.hidden);
		Assert.True(Get<MScrollLeftPannel>("pannel2").hidden);
		Click("btn1");
		Host.Wait(1.1f);
		Assert.True(second.hidden);
	}

	[Fact]
	public void AToolReleasedBeforeItsLayerIsDoneUnlocksNothing()
	{
		Host.Load("Game");
		Host.Down("btn0");
		Host.Move(2.15f, 2.5f);
		Host.Up();
		// A release before the layer is done plays one dislike sound, keeps the next tool locked
		// and puts the tool back at (5, -1.5).
		Assert.Equal(1, Count("[sound] dislike1") + Count("[sound] dislike2"));
		Assert.False(Get<MNewButton>("btn1").enable);
		Assert.True(Get<MNewButton>("btn0").enable);
		Assert.Equal(new Vector3(5, -1.5f, 0), GameObject.Find("tool0").transform.position);

		Host.Load("Game2");
		// Setting the state and button by hand reaches the brush step directly. A short stroke
		// there plays wonder and leaves btn2 locked.
		Get<PannelGame2>("item_bar").bntState[1] = true;
		Get<MNewButton>("btn1").enable = true;
		Host.Down("btn1");
		Host.Move(1, -1.5f);
		Host.Up();
		Assert.Contains("[sound] wonder", output.ToString());
		Assert.False(Get<MNewButton>("btn2").enable);
	}
}
