/*
 * Runs a step-by-step tool minigame in which four buttons each pick up a tool object that follows
 * the pointer while dragged and snaps back to its start when released. Only one button is unlocked
 * at a time. On release, the tool's drawing result is checked, and success locks the current
 * button and unlocks and animates the next. FixedUpdate keeps every locked button disabled and,
 * once next is enabled, slides this panel down by its own height. The next button switches the
 * music and hands control to the match-3 scene.
 */
using UnityEngine;
using System;

public class PannelGame2 : MonoBehaviour {
	public GameObject hair;
	public MNewButton next;
	public MNewButton[] btn;
	public GameObject[] tool;

	/// <summary>
	/// Unlock flags per button, parallel to btn; a false entry makes FixedUpdate disable that
	/// button on every physics step.
	/// </summary>
	public bool[] bntState;
	/// <summary>
	/// Tool position saved on press so release can snap the tool back.
	/// </summary>
	private Vector3 oldPosition;
	private GameObject currentTool;
	/// <summary>
	/// Index of the button last pressed; OnUp and OnUp2 use it to decide which button to lock and
	/// which to unlock.
	/// </summary>
	private int I;
	private float target;
	/// <summary>
	/// Offset subtracted from the pointer's world position so the tool sits relative to the finger;
	/// it is set per button on press.
	/// </summary>
	private Vector3 itemPosCorrection;
	/// <summary>
	/// Set when leaving through next so OnDestroy keeps the acne-tagged objects.
	/// </summary>
	private bool loadNext = false;
	// Use this for initialization
	void Start () {
		// Final y for the slide-out is the current y minus the rendered height, so y 2 and height
		// 10 give -8.
		target = gameObject.transform.position.y -gameObject.GetComponent<Renderer> ().bounds.size.y;
		next.enable = false;
		bntState = new bool[btn.Length];

		btn[0].gameObject.AddComponent<AnimBtn> ();
		// Only the first tool starts unlocked; these writes assume at least four buttons.
		bntState [0] =  true;
		bntState [1] =  false;
		bntState [2] =  false;
		bntState [3] =  false;

		next.onDown = (MNewButton a) => {
			getSound("DownSnd").play();
		};
		next.onClick = (MNewButton a) => {
			getSound("UpSnd").play();
			loadNext = true;
			MMusic.stopAll();
			GameObject.Find("Music").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sounds/Update 27.01.2016/match3_music");
			GameObject.Find("Music").GetComponent<AudioSource>().Play();
			Game.instance.showMacth3 ();
		};

		btn[0].onDown = (MNewButton a) => {
			getSound("takeUp").play();
			currentTool = tool[0];
			itemPosCorrection = new Vector3(0.8f, -1.1f, 0);
			I = 0;
			OnDown();
		};
		btn[0].onDrag = (MNewButton a) => {
			OnDrag();
		};
		btn[0].onClick = (MNewButton a) => {
			getSound("takeDown").play();
			OnUp();
		};

		btn[1].onDown = (MNewButton a) => {
			getSound("takeUp").play();
			currentTool = tool[1];
			itemPosCorrection = new Vector3(0.7f, -1.1f, 0);
			// The Drawing correction is set on press, before OnDown forwards the mouse-down to
			// Drawing.
			currentTool.GetComponent<Drawing>().correction = new Vector3(-1.0f, 2f, 0);
			I = 1;
			OnDown();
		};
		btn[1].onDrag = (MNewButton a) => {
			OnDrag();
		};
		btn[1].onClick = (MNewButton a) => {
			getSound("takeDown").play();
			OnUp();
		};

		btn[2].onDown = (MNewButton a) => {
			getSound("takeUp").play();
			currentTool = tool[2];
			itemPosCorrection = new Vector3(1.85f, -1f, 0);
			currentTool.GetComponent<Drawing>().correction = new Vector3(-1.35f, 2f, 0);
			I = 2;
			OnDown();
		};
		btn[2].onDrag = (MNewButton a) => {
			OnDrag();
		};
		btn[2].onClick = (MNewButton a) => {
			getSound("takeDown").play();
			// The third tool is judged by OnUp2, by how little stays drawn, rather than by
			// matching the brush.
			OnUp2 ();
		};


		btn[3].onDown = (MNewButton a) => {
			getSound("takeUp").play();
			currentTool = tool[3];
			itemPosCorrection = new Vector3(0, -1.7f, 0);
			I = 3;
			OnDown();
		};
		btn[3].onDrag = (MNewButton a) => {
			OnDrag();
		};
		btn[3].onClick = (MNewButton a) => {
			getSound("takeDown").play();
			OnUp();
		};

		Game.instance.iScene = 3;
	}

	void FixedUpdate () {
		if (next.enable) {
			// Locks the last tool button once next is enabled.
			bntState [bntState.Length - 1] = false;
			// The tween is started only when none is running and the panel hasn't reached target,
			// so it isn't restarted every step.
			if (!LeanTween.isTweening (gameObject)) {
				if (gameObject.transform.position.y != target) {
					LeanTween.move (gameObject, new Vector3 (0, target, 0), 3f);
				}
			}
		}

		for (int i = 0; i < bntState.Length; i++) {
			if (!bntState [i]) {
				btn [i].enable = false;
			}
		}
	}

	public MNewButton getButton(String name) {
		return GameObject.Find (name).GetComponent<MNewButton> ();
	}
	public MSound getSound(String name) {
		return GameObject.Find (name).GetComponent<MSound> ();
	}

	void OnDown(){
		// Random.Range with ints excludes the upper bound, giving 0 to 3, one per interest sound.
		switch (UnityEngine.Random.Range (0, 4)) {
		case 0:
			getSound ("interest1").play ();
			break;
		case 1:
			getSound ("interest2").play ();
			break;
		case 2:
			getSound ("interest3").play ();
			break;
		default:
			getSound ("interest4").play ();
			break;
		}

		if (currentTool.GetComponent<Drawing> ()) {
			currentTool.GetComponent<Drawing> ().OnMouseDown();
		}
		oldPosition = currentTool.transform.position;
		var mouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// The tool jumps to the pointer at z 0; dragging then places it at z -3.
		currentTool.transform.position = new Vector3 (mouse.x, mouse.y, 0) - itemPosCorrection;
	}

	void OnDrag(){
		if (currentTool.GetComponent<Drawing> ()) {
			currentTool.GetComponent<Drawing> ().OnMouseDrag();
		}
		var mouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		currentTool.transform.position = new Vector3 (mouse.x, mouse.y, -3) - itemPosCorrection;
	}
	void OnUp(){
		// Restoring comes first so the tool returns even when the result fails.
		currentTool.transform.position = oldPosition;

		if (currentTool.GetComponent<Drawing> ()) {
			Drawing d = currentTool.GetComponent<Drawing> ();
			d.OnMouseUp ();
			Texture2D brush = d.brushTexture.texture;
			Texture2D draw = d.drawTo.sprite.texture;
			// Success means the target's alpha matches the brush texture's alpha.
			if (CompareTexture (brush, draw)) {
				switch (UnityEngine.Random.Range (0, 3)) {
				case 0:
					getSound ("like1").play ();
					break;
				case 1:
					getSound ("like2").play ();
					break;
				default:
					getSound ("like3").play ();
					break;
				}
				Debug.Log ("NEXT!");
				bntState [I] = false;
				Destroy (btn [I].GetComponent<AnimBtn> ());
				if (btn.Length != I + 1) {
					bntState [I + 1] = true;
					btn [I + 1].enable = true;
					btn [I + 1].gameObject.AddComponent<AnimBtn> ();
				}
				if (GameObject.FindGameObjectWithTag ("acne")) {
					foreach (GameObject acn in GameObject.FindGameObjectsWithTag("acne")) {
						Destroy (acn);
					}
				}
			} else {
				getSound("wonder").play();
			}
		}
	}
	void OnUp2(){
		
		currentTool.transform.position = oldPosition;
		if (currentTool.GetComponent<Drawing> ()) {
			float percent = 0;
			switch (I) {
			case 0:
				percent = 20f;
				break;
			default:
				percent = 0.5f;
				break;
			}

			Drawing d = currentTool.GetComponent<Drawing> ();
			d.OnMouseUp ();
			Texture2D draw = d.drawTo.sprite.texture;
			if (IsEmptyTexture (draw, percent)) {
				switch (UnityEngine.Random.Range (0, 3)) {
				case 0:
					getSound ("like1").play ();
					break;
				case 1:
					getSound ("like2").play ();
					break;
				default:
					getSound ("like3").play ();
					break;
				}
				Debug.Log ("NEXT!");
				Destroy (btn [I].GetComponent<AnimBtn> ());
				// Fades the drawn target out over one second after success.
				LeanTween.alpha (d.drawTo.gameObject, 0f, 1f);
				bntState [I] = false;
				if (btn.Length != I + 1) {
					bntState [I + 1] = true;
					btn [I + 1].enable = true;
					btn [I + 1].gameObject.AddComponent<AnimBtn> ();
				}

			} else {
				getSound("wonder").play();
			}
		}
	}

	void goToNextScene(){
		bntState [I] = false;
		Debug.Log ("go to next scene");
		next.enable = true;
		next.gameObject.AddComponent<AnimBtn> ();
	}

	/// <summary>
	/// Counts pixels whose alpha differs, and textures with unequal pixel counts never match. More
	/// than 0.2% differing fails early, so 10000 pixels tolerate 20 differences and fail on the
	/// 21st.
	/// </summary>
	public static bool CompareTexture(Texture2D aFirstTexture, Texture2D aSecondTexture)
	{
		Debug.Log ("TryCompare");
		var fp = aFirstTexture.GetPixels();
		var sp = aSecondTexture.GetPixels();
		var fpl = fp.Length;
		var spl = sp.Length;
		if (fpl != spl)
			return false;
		int count = 0;
		for (int i = 0; i < fpl; i++)
		{
			if (fp [i].a != sp [i].a)
				count++;
			if (count > fpl * 0.002) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Returns false as soon as the count of pixels with non-zero alpha exceeds accuracyPercent of
	/// all pixels; with 1000 pixels and 0.5, the sixth such pixel fails.
	/// </summary>
	public static bool IsEmptyTexture(Texture2D aFirstTexture, float accuracyPercent)
	{
		var fp = aFirstTexture.GetPixels();
		var fpl = fp.Length;
		int count = 0;
		for (int i = 0; i < fpl; i++)
		{
			if (fp [i].a != 0)
				count++;
			if (count > fpl * (accuracyPercent/100)) {
				return false;
			}
		}
		return true;
	}

	void OnDestroy()
	{
        // Clears leftover acne objects unless the scene is being left through next.
        if ((GameObject.FindGameObjectWithTag("acne") && loadNext == false))
        {
            foreach (GameObject acn in GameObject.FindGameObjectsWithTag("acne"))
            {
				Destroy (acn);
			}
		}
	}
}
