using UnityEngine;

/**
Disables the sprite while the dummy scene is loaded
*/ 
public class AcneFixScript : MonoBehaviour {

	private SpriteRenderer rend;

	// Use this for initialization
	void Start () {
		rend = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the sprite reappears once another scene loads.
		if(Application.loadedLevelName.Equals("dummy")){
			rend.enabled = false;
		}else{
			rend.enabled = true;
		}
	}
}
