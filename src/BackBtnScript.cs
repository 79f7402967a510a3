/*
 * Wires the back button so that a click loads the scene chosen by iScene, from 0 for Menu to 4 for
 * Game3, then destroys this object.
 */
using UnityEngine;

public class BackBtnScript : MonoBehaviour {

	public int iScene; 
	public MButton backBtn;

	// Use this for initialization
	void Start () {

		backBtn.onClick = delegate(MButton a){
			if(iScene == 0){
				Application.LoadLevel("Menu");
			}else if(iScene == 1){
				Application.LoadLevel("Game");
			}else if(iScene == 2){
				Application.LoadLevel("Game1");
			}else if(iScene == 3){
				Application.LoadLevel("Game2");
			}else if(iScene == 4){
				Application.LoadLevel("Game3");
			}
			// Runs for any iScene, even one that matches no scene.
			Destroy(gameObject);
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
