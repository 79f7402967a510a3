using UnityEngine;

public static partial class Scenes
{
	/// <summary>The eyebrows: tweezers, a patterned brush, the wet sponge item_03 and the towel.</summary>
	static void Game2()
	{
		GameObject bar = PlayScene(out MNewButton[] btn);
		Sounds("DownSnd", "UpSnd", "takeUp", "takeDown", "interest1", "interest2", "interest3", "interest4",
			"like1", "like2", "like3", "wonder", "hair1", "hair2", "hair3", "exp", "wand");
		// Found once and shared by the tweezers, the sponge, the towel and the panel, so all of
		// them point at the same button.
		MNewButton next = GameObject.Find("NextBtn").GetComponent<MNewButton>();
		GameObject hair = Picture("hair", 0, 2, 3, 300, 100);

		var eyebrows = new GameObject("Item_eyebrows");
		for (int group = 0; group < 2; group++)
		{
			var side = new GameObject("eyebrows_" + group);
			side.transform.parent = eyebrows.transform;
			// x = group * 2 - 1.2 + i * 0.4, which gives -1.2 and -0.8 for group 0 and 0.8 and 1.2
			// for group 1. Each brow is a pair of pictures with a collider.
			for (int i = 0; i < 2; i++) Picture("eyebrow", group * 2 - 1.2f + i * 0.4f, 1.5f, 1, 30, 10, side.transform).AddComponent<Collider2D>();
		}
		var drops = new GameObject("WaterOnFace_container");
		// Two drops, at x -0.8 and 0, both at y -1.5.
		foreach (float x in new[] { -0.8f, 0f }) Small("waterOnFace_drop", x, -1.5f, drops.transform);

		GameObject tweezers = Picture("tool0", 5, -1.5f, 0, 50, 50);
		tweezers.AddComponent<Collider2D>();
		tweezers.AddComponent<Wand>().next = next;
		tweezers.AddComponent<MAnimationOnce>().frames = new[] { Blank(50, 50, Color.white, "tweezers_1") };

		// Tool 1 paints a striped pattern over a clear layer.
		GameObject brush = DrawingTool("tool1", 5.5f, -1.5f, Layer("brows", 0, 0.5f, Color.clear), Color.clear);
		Texture2D pattern = brush.GetComponent<Drawing>().brushTexture.texture;
		// Blackens every fourth row: 0, 4, 8 and so on. A 16-pixel-high texture gets rows 0, 4, 8
		// and 12.
		for (int y = 0; y < pattern.height; y += 4)
			for (int x = 0; x < pattern.width; x++) pattern.SetPixel(x, y, Color.black);

		GameObject sponge = DrawingTool("item_03", 6, -1.5f, Layer("mask", 0, -0.5f, Color.white), Color.clear);
		sponge.AddComponent<Collider2D>();
		sponge.AddComponent<Wand>().next = next;

		GameObject towel = Picture("tool3", 5.5f, -0.8f, 0, 50, 50);
		towel.AddComponent<Collider2D>();
		towel.AddComponent<Polotentse>().next = next;

		PannelGame2 pannel = bar.AddComponent<PannelGame2>();
		pannel.hair = hair;
		pannel.next = next;
		pannel.btn = btn;
		pannel.tool = new[] { tweezers, brush, sponge, towel };
	}
}
