/*
 * Binds a button on this object to a target sprite renderer. Pressing the button plays a sound and
 * then either clears the target's sprite (deny mode) or loads an image named after this object
 * into it. The target is found by name, or created under the face object if no object has that
 * name.
 */
using UnityEngine;

public class MWrapper : MonoBehaviour {
	public bool denyBtn;
	public string targetName;
	SpriteRenderer target;
	public GameObject downSndObject;

	void Start () {
		// The fallback name keeps the first seven characters of this object's name, so "abcdefgh"
		// gives "abcdefg_new". Wrappers whose names share those seven characters end up sharing
		// one target.
		if (targetName != string.Empty) {
			target = GameObject.Find (targetName).GetComponent<SpriteRenderer> ();
		} else if (GameObject.Find (gameObject.name.Remove (7) + "_new")) {
			target = GameObject.Find (gameObject.name.Remove (7) + "_new").GetComponent<SpriteRenderer> ();
		} else {
			GameObject newObj = new GameObject (gameObject.name.Remove (7) + "_new");
			newObj.transform.parent = GameObject.Find ("face_normal").transform;
			newObj.transform.localScale = new Vector3 (1, 1, 1);
			newObj.AddComponent<SpriteRenderer>();
			target = newObj.GetComponent<SpriteRenderer> ();

			newObj.GetComponent<Renderer>().sortingLayerName = "main";
			newObj.GetComponent<Renderer>().sortingOrder = 5;
		}
		if (denyBtn) {
			gameObject.GetComponent<MNewButton> ().onDown = (MNewButton a) => {
				getSound("denySnd").play();
				target.sprite = null;
		};
		} else if(gameObject.GetComponent<MJoyBtn>()) {
			gameObject.GetComponent<MJoyBtn> ().onDown = (MJoyBtn a) => {

				if(downSndObject != null)
				{
					downSndObject.GetComponent<MSound>().play();
				}
				else{
					getSound("DownSnd").play();
				}

				target.sprite = Resources.Load<Sprite> ("img/" + gameObject.name+ "_1");
			};
		} else if(gameObject.GetComponent<MNewButton>()) {
			gameObject.GetComponent<MNewButton> ().onDown = (MNewButton a) => {
							if(downSndObject != null)
							{
								downSndObject.GetComponent<MSound>().play();
							}
							else{
								getSound("DownSnd").play();
							}
							
							target.sprite = Resources.Load<Sprite> ("img/" + gameObject.name+ "_1");
			};
		}

	}

	void Update () {
	
	}

	public MNewButton getButton(string name){
		return GameObject.Find (name).GetComponent<MNewButton> ();
	}

	public MSound getSound(string name){
		return GameObject.Find (name).GetComponent<MSound> ();
	}
}
