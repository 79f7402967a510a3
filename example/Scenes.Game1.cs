using UnityEngine;

public static partial class Scenes
{
	/// <summary>The hair wash: shampoo grows the bubbles, the shower rinses them, tool 2 erases the foam, the tissue.</summary>
	static void Game1()
	{
		GameObject bar = PlayScene(out MNewButton[] btn);
		Sounds("DownSnd", "reScene", "takeUp", "takeDown", "interest1", "interest2", "interest3", "interest4",
			"like1", "like2", "like3", "tissue", "exp", "shampoo", "shower");
		GameObject hair = Picture("hair", 0, 1.5f, 3, 300, 200);
		GameObject item = Picture("item", 0, 1.5f, 2.5f, 300, 200);
		item.GetComponent<SpriteRenderer>().color = Color.clear;
		GameObject dirt = Picture("dirt", 0, 0.5f, 2, 300, 200);

		var bubbles = new GameObject("Bubbles_container");
		// The two arrays are read pairwise and the loop runs by xs.Length, so ys must be at least
		// as long. These four give the bubble corners (-1, 1.5), (1, 1.5), (-1, 0.5) and (1, 0.5).
		float[] xs = { -1, 1, -1, 1 }, ys = { 1.5f, 1.5f, 0.5f, 0.5f };
		for (int i = 0; i < xs.Length; i++) Small("bubbles", xs[i], ys[i], bubbles.transform);
		// Has no parent, so it stays outside Bubbles_container and whatever is done to that
		// container's children.
		Small("water_drop", 0, -0.5f, null);

		GameObject shampoo = Picture("tool0", 5, -1.5f, 0, 50, 50);
		shampoo.AddComponent<Collider2D>();
		shampoo.AddComponent<Wand>().next = GameObject.Find("NextBtn").GetComponent<MNewButton>();
		GameObject shower = Picture("tool1", 5.5f, -1.5f, 0, 50, 50);
		shower.AddComponent<Collider2D>();
		Shower rinse = shower.AddComponent<Shower>();
		rinse.dirt = dirt;
		rinse.witchHair = hair;
		rinse.cleanHair = Blank(300, 200, Color.white, "clean_hair");

		PannelGame1 pannel = bar.AddComponent<PannelGame1>();
		pannel.hair = hair;
		pannel.item = item;
		pannel.next = GameObject.Find("NextBtn").GetComponent<MNewButton>();
		pannel.btn = btn;
		pannel.tool = new[] { shampoo, shower, DrawingTool("tool2", 6, -1.5f, Layer("foam", 0, -0.5f, Color.white), Color.clear) };
	}

	/// <summary>A bubble or a drop: small and clear until a tool grows it, with a circle collider.</summary>
	static GameObject Small(string name, float x, float y, Transform parent)
	{
		GameObject g = Picture(name, x, y, 1, 100, 100, parent);
		// Drawn at 0.3 of its 100-by-100 size until a tool grows it.
		g.transform.localScale = new Vector3(0.3f, 0.3f, 1);
		// Only the colour is clear, so the circle collider still takes hits while the picture is
		// invisible.
		g.GetComponent<SpriteRenderer>().color = Color.clear;
		g.AddComponent<CircleCollider2D>();
		return g;
	}
}
