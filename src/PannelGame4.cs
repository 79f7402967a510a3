/*
 * Lets four toggle buttons open one of the left scrolling panels each, where selecting a button
 * clears every other flag and pressing it again deselects it. FixedUpdate turns the flags into
 * hide and show calls, so a panel is only shown after the others are hidden and no panel is
 * tweening. next is visible only while every panel is hidden and idle. The first press on next
 * plays sounds and sets finish, after which FixedUpdate slides the panel down and calls goToEnd. A
 * second press loads "dummy" with "Menu" as the next scene.
 */
using UnityEngine;
using System;

public class PannelGame4 : MonoBehaviour
{
    public MScrollLeftPannel[] leftpannel;

	public MButton next;
	public MButton photo;
	public MNewButton[] btn;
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
	public bool
		finish;
	private MNewButton
		nextBtn;

	private bool once = false;

	void Start()
	{

		target = gameObject.transform.position.y - gameObject.GetComponent<Renderer>().bounds.size.y;

		next.enable = false;

		bntState = new bool[btn.Length];
		btn[0].gameObject.AddComponent<AnimBtn>();
		// No index equals -1, so this clears every flag.
		setTrue(bntState, -1);
		finish = false;

		// BigBtn closes whichever panel is selected.
		getButton("BigBtn").onClick = (MNewButton a) => { 
            setTrue(bntState, -1);
		};

        next.onDown = (MButton a) => {
			getSound ("DownSnd").play ();
		};
		next.onClick = (MButton a) => {
			// finish is false on the first press, so only the sounds play. finish is then set, so
			// the next press loads the scene.
			if (finish)
            {
                MApplication.instance.nextScene = "Menu";
				Application.LoadLevel ("dummy");
            }
			else {
				getSound ("yeahSnd").play ();
				getSound ("wowSnd").play ();
			}
			finish = true;
            MApplication.instance.useStars = false;
		};

		btn[0].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 0;
			// The toggle itself is in OnDown, which ignores presses while any left panel is
			// tweening.
			OnDown(I);
		};
		btn[0].onClick = (MNewButton b) => {};

		btn[1].onDown = (MNewButton a) => { 
			getSound ("takeUp").play ();
			I = 1;
			OnDown(I);
		};
		btn[1].onClick = (MNewButton b) => {};

		btn[2].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 2;
			OnDown(I);
		};
		btn[2].onClick = (MNewButton b) => {};

		btn[3].onDown = (MNewButton a) => {
			getSound ("takeUp").play ();
			I = 3;
			OnDown(I);
		};
		btn[3].onClick = (MNewButton b) => {};

        // The loop bound is bntState.Length, so leftpannel needs at least as many entries as btn.
        for (int i = 0; i < bntState.Length; i++)
            leftpannel[i].panNum = i;

		photo.enable = false;
		photo.alpha = 0;
    }

    private void OnDown(int i) {
		if (!isLeftPannelTweening(leftpannel))
        {
            if (!bntState[i])
                setTrue(bntState, i);
			else
				bntState [i] = false;
        }
	}

	/// <summary>
	/// With length 4 and I 2, this yields false, false, true, false. It changes and returns the
	/// same array.
	/// </summary>
	private bool[] setTrue(bool[] arr, int I)
    {
        for (int i = 0; i < arr.Length; i++)
            if (i != I) arr[i] = false;
            else arr[i] = true;
        return arr;
    }

	private bool isLeftPannelTweening(MScrollLeftPannel[] pans)
    {
        for (int i = 0; i < pans.Length; i++) if (LeanTween.isTweening(pans[i].gameObject)) return true;
        return false;
    }

	private bool isLeftPannelShown(MScrollLeftPannel[] pans) {
		for (int i = 0; i < pans.Length; i++)
			if (!pans [i].hidden)
				return true;

		return false;
	}

    void FixedUpdate ()
	{

		if (finish) {
            if (!LeanTween.isTweening(gameObject)) {
				if (gameObject.transform.position.y != target) {
                    // The move, goToEnd and clearing of all flags run only when no tween is on the
                    // panel and it is away from target.
                    LeanTween.move (gameObject, new Vector3 (0, target, 0), 3f);
					goToEnd ();
					setTrue (bntState, -1);
				}
			}
		}



		// Hiding needs only that no panel tweens, but showing also needs every panel hidden. So
		// switching from panel 0 to 1 hides 0 first and shows 1 on a later step.
		for (int i = 0; i < bntState.Length; i++) {
			if (!bntState [i] && !leftpannel [i].hidden && !isLeftPannelTweening (leftpannel))
				leftpannel [i].Hide ();
		
			if (bntState [i] && !isLeftPannelTweening (leftpannel) && !isLeftPannelShown(leftpannel))
				leftpannel [i].Show ();
		}

		if (!isLeftPannelShown(leftpannel) && !isLeftPannelTweening (leftpannel)) {
 			next.enable = true;
			next.visible = true;
		}
		else {
			next.enable = false;
			next.visible = false;
		}

		// The face sprite is replaced on the first fixed step where "face_normal" exists, and only
		// once.
		if (!once) {
			if (GameObject.Find ("face_normal")) {
				once = true;
				GameObject.Find ("face_normal").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("img/girl_normal_1_0");
			}
		}
	}

	public MNewButton getButton(string name) {
		return GameObject.Find (name).GetComponent<MNewButton>();
	}

    public MSound getSound(String name)
    {
		return GameObject.Find(name).GetComponent<MSound>();
    }

	/// <summary>
	/// Hides the back button, moves next into its place and reveals the photo button.
	/// </summary>
	private void goToEnd() {
		MButton back = GameObject.Find ("BackBtn").GetComponent<MButton> ();
		back.enable = false;
		back.visible = false;
		next.gameObject.transform.position = back.gameObject.transform.position;
		photo.enable = true;
		photo.gameObject.AddComponent<AnimBtn>();
		photo.alpha = 1;
	}
}
