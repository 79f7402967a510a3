using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// One row per panel, indexed 0 to 3, so there must be at least four rows. A name ending in "x"
	/// makes that item a deny button.
	/// </summary>
	static readonly string[][] game3Items = {
		new[] { "hair_01a", "hair_01b" }, new[] { "eyes_01a" }, new[] { "lips_01a" }, new[] { "acce_01a", "acce_01x" },
	};

	/// <summary>The dressing room: four buttons open four side panels of items for the face.</summary>
	static void Game3()
	{
		GameObject bar = PlayScene(out MNewButton[] btn);
		Sounds("DownSnd", "reScene", "takeUp", "bonus", "denySnd");
		Picture("face_normal", 0, 0.5f, 4, 300, 400);
		BigButton();
		var panels = new MScrollLeftPannel[4];
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i] = SidePanel("pannel" + i).AddComponent<MScrollLeftPannel>();
			var items = new Transform[game3Items[i].Length];
			for (int j = 0; j < items.Length; j++)
			{
				MNewButton item = NewButton(game3Items[i][j], 0, 0, panels[i].transform);
				// Overrides the position NewButton gave and puts every item of a panel at the same
				// point, z -3.
				item.transform.position = new Vector3(0, 0, -3);
				// The deny flag is read from the item's name, so renaming an item changes its
				// behaviour.
				item.gameObject.AddComponent<MWrapper>().denyBtn = game3Items[i][j].EndsWith("x");
				items[j] = item.transform;
			}
			panels[i].btns = items;
		}
		PannelGame3 pannel = bar.AddComponent<PannelGame3>();
		pannel.leftpannel = panels;
		pannel.next = GameObject.Find("NextBtn").GetComponent<MNewButton>();
		pannel.btn = btn;
	}

	/// <summary>Behind everything: a press on the picture closes the panels.</summary>
	static void BigButton()
	{
		GameObject big = Picture("BigBtn", 0, 0, 8, 1280, 720);
		big.AddComponent<Collider2D>();
		big.AddComponent<MNewButton>();
	}

	static GameObject SidePanel(string name)
	{
		return Picture(name, 8, 0.3f, -2.5f, 250, 600);
	}
}
