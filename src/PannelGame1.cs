/*
 * Runs a four-step tool panel in which pressing a button picks up its tool, dragging moves the
 * tool under the pointer, and releasing puts the tool back. On release, a tool with a Drawing
 * component passes its drawn-on texture to PannelGame0.IsEmptyTexture with a per-tool percent, and
 * a pass unlocks the next button. The press, drag and release handlers share currentTool,
 * itemPosCorrection, oldPosition and I, which the press handler sets. bntState decides which
 * buttons stay enabled. The fourth button fades the hair out and then enables next, which switches
 * the music and slides the panel down by its own height.
 */
using UnityEngine;

public class PannelGame1 : MonoBehaviour
{
	public GameObject hair;
	public GameObject item;

	public MNewButton next;
	public MNewButton[] btn;
	public GameObject[] tool;
	public bool[] bntState;

	private Vector3
		oldPosition;
	private GameObject
		currentTool;
	private int
		I;
	
	private float
		target = 0;
	private Vector3
		itemPosCorrection;
	private bool
		loadNext = false;

	void Start()
	{
		// The panel's current y minus its rendered height, so a panel at y 2 with height 3 slides
		// to -1.
		target = gameObject.transform.position.y - gameObject.GetComponent<Renderer>().bounds.size.y;

		next.enable = false;

		// bntState is sized from btn, but the lines below and the handler wiring use indices 0 to
		// 3, so btn needs at least four entries.
		bntState = new bool[btn.Length];
		// Only the first button starts animated and allowed, and FixedUpdate disables the others
		// because their flags are false.
		btn[0].gameObject.AddComponent<AnimBtn>();
		bntState[0] = true;
		bntState[1] = false;
		bntState[2] = false;
		bntState[3] = false;

		next.onDown = (MNewButton a) => {
			getSound("DownSnd").play();
		};
		next.onClick = (MNewButton a) => {
			if (GameObject.Find ("reScene")) {
				getSound ("reScene").play ();
			}
			// Makes OnDestroy keep the "acne"-tagged objects when leaving through next.
			loadNext = true;
			MMusic.stopAll();
			GameObject.Find("Music").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sounds/Update 27.01.2016/match3_music");
			GameObject.Find("Music").GetComponent<AudioSource>().Play();
			Game.instance.showMacth3();
		};

		btn[0].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			currentTool = tool[0];
			// Subtracted from the pointer position so the tool sits offset from the pointer; a
			// pointer at (1, 1) puts tool 0 at (1, 1.7).
			itemPosCorrection = new Vector3 (0f, -0.7f, 0f);
			I = 0;
			OnDown ();
		};
		btn [0].onDrag = (MNewButton a) => {
			OnDrag ();
		};
		btn [0].onClick = (MNewButton a) => {
			getSound ("takeDown").play ();
			OnUp ();
		};

		btn[1].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			currentTool = tool[1];
			itemPosCorrection = new Vector3(1.85f, -1f, 0f);
			I = 1;
			OnDown ();
		};
		btn [1].onDrag = (MNewButton a) => {
			OnDrag ();
		};
		btn [1].onClick = (MNewButton a) => {
			getSound ("takeDown").play ();
			OnUp ();
		};

		btn[2].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			currentTool = tool[2];
			itemPosCorrection = new Vector3 (0f, -2f, 0f);
			I = 2;
			OnDown ();
		};
		btn [2].onDrag = (MNewButton a) => {
			OnDrag ();
		};
		btn [2].onClick = (MNewButton a) => {
			getSound ("takeDown").play ();
			OnUp ();
		};

		// Button 3 has no drag handler and does not change currentTool, and OnDown3 is empty, so
		// its work happens on release in OnUp3.
		btn[3].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 3;
			OnDown3 ();
		};
		btn [3].onClick = (MNewButton a) => {
			getSound ("takeDown").play ();
			OnUp3();
		};

		Game.instance.iScene = 2;
	}

	void FixedUpdate ()
	{
		if (next.enable) {
			// Once next is enabled, the last button's flag is cleared, so the loop below disables
			// it.
			bntState[bntState.Length-1] = false;
			// The isTweening check keeps repeated fixed steps from stacking moves, and the y check
			// stops new moves once the panel reaches target.
			if (!LeanTween.isTweening(gameObject)) {
				if (gameObject.transform.position.y != target) {
					LeanTween.move (gameObject, new Vector3 (0, target, 0), 3f);				
				}
			}
		}

		// Buttons are only disabled here; enabling happens directly in OnUp and goToNextScene.
		for (int i = 0; i < bntState.Length; i++)
			if (!bntState [i])
				btn [i].enable = false;
	}

	public MNewButton getButton(string name) {
		return GameObject.Find (name).GetComponent<MNewButton>();
	}

	public MSound getSound(string name) {
		return GameObject.Find(name).GetComponent<MSound>();
	}

	private void OnDown() {
		// The int overload excludes 4, so the result is 0 to 3 and the default branch covers 3.
		switch (Random.Range (0, 4))
		{
		case 0 : getSound("interest1").play (); 
			break;
		case 1 : getSound("interest2").play (); 
			break;
		case 2 : getSound("interest3").play (); 
			break;
		default : getSound("interest4").play (); 
			break;
		}
		
		if(currentTool.GetComponent<Drawing>()) {
			currentTool.GetComponent<Drawing>().OnMouseDown ();
		}
		
		// Saved so OnUp can return the tool to where it was picked up.
		oldPosition = currentTool.transform.position;
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		currentTool.transform.position = new Vector3(mousePosition.x, mousePosition.y, 0) - itemPosCorrection;
	}

	private void OnDrag() {
		if(currentTool.GetComponent<Drawing>()) {
			currentTool.GetComponent<Drawing>().OnMouseDrag();
		}
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Dragging places the tool at z -3, while a press places it at z 0.
		currentTool.transform.position = new Vector3(mousePosition.x, mousePosition.y, -3) - itemPosCorrection;
	}

	private void OnUp() {
		// The tool goes back before the check, whether or not it has a Drawing.
		currentTool.transform.position = oldPosition;
		if(currentTool.GetComponent<Drawing>()) {
			float accuracyPercent = 0f;
			// Percent threshold for the emptiness check. Tool 0 uses 20, tools 1 and 2 use 0.5, and
			// any other index keeps 0.
			switch (I)
			{
			case 0: accuracyPercent = 20f; break;
			case 1:
			case 2: accuracyPercent = 0.5f; break;
			}
			Drawing drawing = currentTool.GetComponent<Drawing>();
			
			drawing.OnMouseUp();
			
			Texture2D drawTotex = drawing.drawTo.sprite.texture;
			
			// On a pass, the drawn layer fades out, this button is locked and stops animating, and
			// the following button is unlocked. For example, I 1 with four buttons unlocks button
			// 2, while the last index unlocks nothing.
			if(PannelGame0.IsEmptyTexture(drawTotex, accuracyPercent)) {
				Debug.Log("HERE!");
				LeanTween.alpha(drawing.drawTo.gameObject, 0, 1);
				bntState[I] = false;
				Destroy(btn[I].GetComponent<AnimBtn>());
				if (btn.Length != I+1) {
					bntState[I+1] = true;
					btn [I+1].enable = true;
					btn [I+1].gameObject.AddComponent<AnimBtn>();
				}
			}
		}
	}
	
	private void OnDown3() {
	}

	private void OnUp3() {
		getSound ("tissue").play ();
		// Cancels any running tween on the hair before fading, then fades the item in over 0.75 s
		// and the hair out over 1.5 s. goToNextScene runs when the hair fade completes.
		LeanTween.cancel(hair);
		LeanTween.alpha(item, 1, 0.75f);
		LeanTween.alpha(hair, 0, 1.5f).setOnComplete(goToNextScene);
	}

	private void goToNextScene() 
	{
		getSound ("exp").play ();
		bntState [I] = false;
		Destroy (btn [I].GetComponent<AnimBtn> ());

		Debug.Log ("go to next scene");
		next.enable = true;
		next.gameObject.AddComponent<AnimBtn>();

	}

	void OnDestroy() {
		// Removes every "acne"-tagged object unless the panel is leaving through next.
		if (GameObject.FindGameObjectWithTag ("acne") && !loadNext) {
			foreach(GameObject g in GameObject.FindGameObjectsWithTag ("acne"))
				Destroy(g);
		}
	}
}
