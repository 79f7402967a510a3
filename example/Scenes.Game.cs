using UnityEngine;

public static partial class Scenes
{
	/// <summary>The face: spots to clear, three layers to erase with tools 0 to 2, and the wand.</summary>
	static void Game()
	{
		GameObject bar = PlayScene(out MNewButton[] btn);
		Sounds("DownSnd", "reScene", "takeUp", "takeDown", "interest1", "interest2", "interest3", "interest4",
			"like1", "like2", "like3", "dislike1", "dislike2", "wand", "exp");
		GameObject face = Touchable("face", 0, 0.5f, 5, 300, 400);
		face.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		face.AddComponent<MResizeCopier>().CopySizeOf = GameObject.Find("back");

		GameObject acne = Picture("acne", 0, 0, 0, 20, 20);
		acne.tag = "acne";
		acne.AddComponent<AcneFixScript>();
		acne.AddComponent<CircleCollider2D>().radius = 0.1f;
		// Inactive, so finds by name or tag skip it and its behaviours get no Update until it is
		// switched on.
		acne.SetActive(false);

		// Tools 0 to 2 each get their own white layer, at y 1.5, 0.5 and -0.5. Index 3 is the
		// wand, which has no layer.
		GameObject[] tool = {
			DrawingTool("tool0", 5, -1.5f, Layer("layer0", 0, 1.5f, Color.white), Color.clear),
			DrawingTool("tool1", 5.5f, -1.5f, Layer("layer1", 0, 0.5f, Color.white), Color.clear),
			DrawingTool("tool2", 6, -1.5f, Layer("layer2", 0, -0.5f, Color.white), Color.clear),
			Picture("tool3", 5.5f, -0.8f, 0, 50, 50),
		};
		tool[3].AddComponent<Collider2D>();
		Wand wand = tool[3].AddComponent<Wand>();
		// Needs PlayScene to have made an active NextBtn already. Otherwise Find gives null and
		// GetComponent throws.
		wand.next = GameObject.Find("NextBtn").GetComponent<MNewButton>();
		wand.defeatedAcne = Blank(20, 20, Color.clear, "defeatedAcne");
		tool[3].AddComponent<MAnimationOnce>().frames = new[] { Blank(50, 50, Color.white, "wand_1"), Blank(50, 50, Color.white, "wand_2") };

		PannelGame0 pannel = bar.AddComponent<PannelGame0>();
		pannel.acne = acne;
		pannel.face = face;
		pannel.next = wand.next;
		pannel.btn = btn;
		pannel.tool = tool;
	}
}
