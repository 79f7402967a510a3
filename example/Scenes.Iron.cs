using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The iron (DragItem, which no scene of this code uses): it slides in when sent setEnable,
	/// steams on the water and irons the burn: its Drawing paints clean cloth over the burnt mark,
	/// and the burn matches the iron's brush once the whole mark has been ironed over.
	/// </summary>
	static void Iron()
	{
		MainCamera();
		Sounds("iron_take", "iron_place", "ding");
		Button("next", 5.6f, 2.9f).enable = false;
		SpriteRenderer crash = Picture("crash", 3, 2.5f, 1, 100, 100).GetComponent<SpriteRenderer>();
		Texture2D burn = crash.sprite.texture;
		for (int y = 40; y < 60; y++)
			for (int x = 0; x < burn.width; x++) burn.SetPixel(x, y, Color.black);

		GameObject water = Picture("water", 0, 1.5f, 1, 50, 50);
		water.AddComponent<CircleCollider2D>();
		water.SetActive(false);
		Object.Instantiate(water);

		GameObject iron = Touchable("iron", 0, 0, -1, 80, 60);
		// DragItem finds its steam sound by its own name: the iron carries it.
		iron.AddComponent<AudioSource>().clip = AudioClip.Create("iron", 4000, 1, 8000, false);
		iron.AddComponent<MSound>();
		Drawing drawing = iron.AddComponent<Drawing>();
		drawing.brushTexture = Blank(burn.width, burn.height, Color.white, "cloth");
		drawing.drawTo = crash;
		DragItem item = iron.AddComponent<DragItem>();
		item.tool = iron;
		item.crash = crash;
	}
}
