/*
 * Runs an acne-cleaning stage. It scatters acne copies over the face, and four tool buttons unlock
 * one after another. Pressing a button picks up its tool, which follows the pointer and forwards
 * pointer events to a Drawing component when it has one. On release the tool returns to its rest
 * position, and the drawn texture is checked for emptiness to decide whether the next button
 * unlocks. The Next button stops the music, keeps the acne copies alive and switches to the
 * match-3 game.
 */
using UnityEngine;

public class PannelGame0 : MonoBehaviour {
	/// <summary>
	/// Number of acne copies to spawn. Because the field is static, its value carries across
	/// instances.
	/// </summary>
	public static int acneCount = 5;
	public GameObject acne;
	public GameObject face;

	public MNewButton next;

	public MNewButton[] btn;
	public GameObject[] tool;
	/// <summary>
	/// Unlock flag for each button. FixedUpdate disables every button whose flag is false, so a
	/// button stays usable only while its flag is true.
	/// </summary>
	private bool[] bntState;

	public Vector3 oldPosition;
	public Vector3 initPosition;

	private GameObject currentTool;
	private int I;
	private float target;

	Vector3 itemPosCorrection;

	bool loadNext;

	void Start () {
		// Exit height for the panel, one own-height below where it starts; used once Next is
		// enabled.
		target = gameObject.transform.position.y - gameObject.GetComponent<Renderer>().bounds.size.y;
		next.enable = false;
		
		for (int i = 0; i < acneCount; i++) {
			GameObject local = (GameObject)Instantiate (acne);
			local.transform.position = genAcnePos ();
			// Acne copies survive scene loads. OnDestroy removes them unless the Next button was
			// used.
			DontDestroyOnLoad(local);
		}
		
		bntState = new bool[btn.Length];
		btn[0].gameObject.AddComponent<AnimBtn>();
		bntState[0] = true;
		bntState[1] = false;
		bntState[2] = false;
		bntState[3] = false;

		getButton ("NextBtn").onDown = (MNewButton a) => {getSound("DownSnd").play();};
		getButton ("NextBtn").onClick = (MNewButton a) => {getSound("reScene").play();
															loadNext=true;
															MMusic.stopAll();
															GameObject.Find ("Music").GetComponent<AudioSource> ().clip = Resources.Load<AudioClip> ("sounds/Update 27.01.2016/match3_music"); 
															GameObject.Find ("Music").GetComponent<AudioSource> ().Play ();
															Game.instance.showMacth3 ();
		};
		
		//btns
		btn[0].onDown = (MNewButton a) => {
							getSound("takeUp").play();
							currentTool = tool[0];
							// itemPosCorrection shifts the held tool away from the pointer. The
							// Drawing correction is set per tool, and tool 3 gets none.
							itemPosCorrection = new Vector3(1.2f, 0.35f, 0);
							currentTool.GetComponent<Drawing>().correction = new Vector3(-2.15f, -1f, 0);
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
			currentTool.GetComponent<Drawing>().correction = new Vector3(-1f, 2f, 0);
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
							itemPosCorrection = new Vector3(1.5f, 0.45f, 0);
							currentTool.GetComponent<Drawing>().correction = new Vector3(-1.8f, -1.3f, 0);
							I = 2;
							OnDown();
		};

		btn[2].onDrag = (MNewButton a) => {
							OnDrag();
		};

		btn[2].onClick = (MNewButton a) => {
							getSound("takeDown").play();
							OnUp();
		};

		btn[3].onDown = (MNewButton a) => {
							getSound("takeUp").play();
							currentTool = tool[3];
							itemPosCorrection = new Vector3(1.4f, -1.35f, 0);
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

		Game.instance.iScene = 1;
	}

	void FixedUpdate () {
		if(next.enable)
		{
			// Once Next is enabled, the last button is locked and the panel slides down to target
			// over 3 seconds. The slide starts only when no tween is running and the panel is not
			// already there.
			bntState[bntState.Length-1] = false;
			Debug.Log(bntState[bntState.Length-1] + " next");
			if(!LeanTween.isTweening(gameObject))
			{
				if(gameObject.transform.position.y != target)
				{
					LeanTween.move(gameObject, new Vector3(0, target, 0), 3f);
				}
			}
		}
		for(int i = 0; i < bntState.Length; i++)
		{
			if(!bntState[i])
				btn[i].enable = false;
			Debug.Log(btn[i].enable + " for " + i);
		}
	}
	
	
	public MNewButton getButton(string name){
		return GameObject.Find (name).GetComponent<MNewButton> ();
	}
	public MSound getSound(string name){
		return GameObject.Find (name).GetComponent<MSound> ();
	}

	void OnDown(){
		switch (Random.Range (0, 4)) {
			case 0:	getSound ("interest1").play (); break;
			case 1:	getSound ("interest2").play (); break;
			case 2:	getSound ("interest3").play (); break;
			default: getSound ("interest4").play (); break;
		}

		if (currentTool.GetComponent<Drawing> ())
		{
			currentTool.GetComponent<Drawing>().OnMouseDown();
		}
		oldPosition = currentTool.transform.position;
		// Saves the tool's rest position for OnUp, then moves the tool under the pointer at z 0.
		// OnDrag keeps it at z -3.
		Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		currentTool.transform.position = new Vector3 (m.x, m.y, 0)-itemPosCorrection;
	}
	
	void OnDrag(){
		if (currentTool.GetComponent<Drawing> ())
		{
			currentTool.GetComponent<Drawing>().OnMouseDrag();
		}
		Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		currentTool.transform.position = new Vector3 (m.x, m.y, -3)-itemPosCorrection;
	}
	
	void OnUp(){
		currentTool.transform.position = oldPosition;

		if (currentTool.GetComponent<Drawing> ())
		{
			float accuracyPercent = 0;
			// Allowed share of opaque pixels: 20% for tool 0, 0.5% for tools 1 and 2, and 0 for
			// any other index, where a single opaque pixel fails the check.
			switch (I) {
				case 0: accuracyPercent = 20; break;
				case 1:
				case 2: accuracyPercent = 0.5f; break;
			}

			Drawing dr = currentTool.GetComponent<Drawing> ();
			dr.OnMouseUp ();
			Texture2D scene = dr.drawTo.sprite.texture;
			//is empty?
			if (IsEmptyTexture(scene, accuracyPercent)) {
				Debug.Log("NEXT!");

				switch(Random.Range(0, 3))
				{
				case 0: getSound("like1").play(); break;
				case 1: getSound("like2").play(); break;
				default: getSound("like3").play(); break;
				}

				LeanTween.alpha(dr.drawTo.gameObject, 0, 1f);
				
				// Success locks this button and, unless it was the last one, unlocks the next.
				// Both the flag and enable are set, since FixedUpdate would otherwise switch the
				// button off again.
				bntState[I] = false;
				Destroy(btn[I].GetComponent<AnimBtn>());
				
				if(btn.Length != I+1)
				{
					bntState[I+1] = true;
					btn[I+1].enable = true;
					
					btn[I+1].gameObject.AddComponent<AnimBtn>();
				}
			} else {
				//sound
				switch(Random.Range(0,2))
				{
					case 0: getSound("dislike1").play();break;
					default: getSound("dislike2").play();break;
				}
			}
		}
	}
	
	Vector3 genAcnePos()
	{
		Vector3 n = Vector3.zero;
		// Draws random points in the world view until one falls inside the face collider, so that
		// collider must overlap the view for the loop to end.
		do {
			float x = Random.Range(MApplication.instance.worldViewArea.xMin, MApplication.instance.worldViewArea.xMax);
			float y = Random.Range(MApplication.instance.worldViewArea.yMin, MApplication.instance.worldViewArea.yMax);
			n.Set(x, y, 0);
		} while(!face.GetComponent<Collider2D>().OverlapPoint(n));
		return n;
	}

	void OnDestroy(){
		if(GameObject.FindGameObjectWithTag ("acne")){
			// When leaving through Next, the acne copies are kept for the next screen. Any other
			// destruction removes all acne-tagged objects.
			if(!loadNext){//true if swith to metch3 btn Next
				GameObject[] acns = GameObject.FindGameObjectsWithTag ("acne");
				foreach (GameObject acn in acns) {
					Destroy(acn);
				}
			}
		}
	}

	public static bool IsEmptyTexture(Texture2D aFirstTexture, float accuracyPercent)
	{
		Color[] pixels = aFirstTexture.GetPixels();

		int pixelCount = pixels.Length;
		int sum = 0;

		for (int i = 0; i < pixelCount; i++)
		{
			if (pixels[i].a != 0)
				sum++;

			// Returns false as soon as the count of opaque pixels exceeds the threshold. For
			// example, 10,000 pixels at 20% allow 2,000, so the 2,001st opaque pixel returns
			// false. GetPixels needs a readable texture.
			if (sum > (pixelCount*(accuracyPercent/100)))
				return false;
		}

		return true;
	}
}
