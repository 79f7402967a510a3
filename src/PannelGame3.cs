/*
 * Drives a set of slide-out side panels, one per button. Pressing a button opens its panel and
 * closes any other, pressing it again closes it, and BigBtn closes all of them. Button presses
 * only change bntState, and FixedUpdate turns those flags into Hide and Show calls once no panel
 * is tweening. The next button is shown only while every panel is hidden and idle.
 */
using UnityEngine;
using System;

public class PannelGame3 : MonoBehaviour {	
	public MScrollLeftPannel[] leftpannel;
	public MNewButton next;
	public MNewButton[] btn;
	/// <summary>
	/// At most one entry is true; it marks the panel that should be open.
	/// </summary>
	public bool[] bntState;

	private Vector3 oldPosition;
	private GameObject currentTool;
	private int I;
	private float target;
	private Vector3 itemPosCorrection;

	// Use this for initialization
	void Start () {
		target = gameObject.transform.position.y - gameObject.GetComponent<Renderer> ().bounds.size.y;
		next.enable = false;
		bntState = new bool[btn.Length];
		// No index equals -1, so every flag starts false.
		setTrue (bntState, -1);

		next.onDown = (MNewButton a) => {
			getSound("DownSnd").play();
		};
		next.onClick = (MNewButton a) => {
			if (GameObject.Find("reScene")) {
				getSound ("reScene").play ();
			}	
			// Stores the target scene, then loads the dummy scene.
			MApplication.instance.nextScene = "Game4";
			Application.LoadLevel ("dummy");
		};

		getButton ("BigBtn").onClick = (MNewButton a) => {
			setTrue (bntState, -1);
		};


		btn[0].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 0;
			OnDown(I);
		};
		btn[0].onClick = (MNewButton a) => {
		};

		btn[1].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 1;
			OnDown(I);
		};
		btn[1].onClick = (MNewButton a) => {
		};

		btn[2].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 2;
			OnDown(I);
		};
		btn[2].onClick = (MNewButton a) => {
		};

		btn[3].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 3;
			OnDown(I);
		};
		btn[3].onClick = (MNewButton a) => {
		};

		for (int i = 0; i < bntState.Length; i++) {
			// Panels are indexed by button index, so there must be at least as many panels as
			// buttons.
			leftpannel [i].panNum = i;
		}
		Game.instance.iScene = 4;
	}

	void OnDown(int i){
		// Presses are ignored while any panel is moving.
		if (!isLeftPannelTweening (leftpannel)) {
			if (!bntState [i]) {
				setTrue (bntState, i);
			} else {
				bntState [i] = false;
			}
		}
	}

	bool[] setTrue(bool[] arr, int I){
		for (int i = 0; i < arr.Length; i++) {
			if (i != I) {
				arr [i] = false;
			} else {
				arr [i] = true;
			}
		}
		return arr;
	}
	bool isLeftPannelTweening(MScrollLeftPannel[] pans){
		for (int i = 0; i < pans.Length; i++) {
			if (LeanTween.isTweening(pans[i].gameObject)) {
				return true;
			}
		}
		return false;
	}
	bool isLeftPannelShown(MScrollLeftPannel[] pans){
		for (int i = 0; i < pans.Length; i++) {
			if ( !pans[i].hidden) {
				return true;
			}
		}
		return false;
	}

	void FixedUpdate () {
		for (int i = 0; i < bntState.Length; i++) {
			if (!bntState[i] && !leftpannel[i].hidden && !isLeftPannelTweening(leftpannel)) {
				leftpannel [i].Hide ();
			}
			// A true flag opens its panel only when no panel is shown, so switching buttons first
			// hides the old panel and opens the new one on a later step.
			if (bntState[i] && !isLeftPannelTweening(leftpannel) && !isLeftPannelShown(leftpannel)) {
				leftpannel [i].Show ();
			}
		}

		// next shows only when all panels are closed and still.
		if (!isLeftPannelShown (leftpannel) && !isLeftPannelTweening (leftpannel)) {
			next.enable = true;
			next.visible = true;
		} else {
			next.enable = false;
			next.visible = false;
		}
	}

	public MNewButton getButton(String name) {
		return GameObject.Find (name).GetComponent<MNewButton> ();
	}
	public MSound getSound(String name) {
		return GameObject.Find (name).GetComponent<MSound> ();
	}

	void goToNextScene(){
		bntState [I] = false;
		Debug.Log ("go to next scene");
		next.enable = true;
		next.gameObject.AddComponent<AnimBtn> ();
	}
}
