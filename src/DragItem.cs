using UnityEngine;

public class DragItem : MonoBehaviour {
	public GameObject tool;

	public Vector3 oldPosition;
	public Vector3 initPosition;
	public SpriteRenderer tail;
	public SpriteRenderer crash;
	public float x = 0.0f;

	// Use this for initialization
	void Start () {
		//Make sprite disapear
		setDisable();

		x = 0.0f;
		// Starts hidden below the view at its left edge.
		initPosition = new Vector3(MApplication.instance.worldViewArea.xMin + x, -10, this.transform.position.z);
		this.transform.position = initPosition;
	}
	
	protected virtual void OnMouseDown() {
		if(this.gameObject.name == "iron"){
			getSound("iron_take").play();
		}
		oldPosition = tool.transform.position;
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		tool.transform.position = new Vector3(mousePos.x, mousePos.y , 0);
	}    
	
	void OnMouseDrag() {
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The tool is held at z -3 while dragging and at z 0 on press.
		tool.transform.position = new Vector3(mousePos.x, mousePos.y , -3);
	}
	
	protected virtual void OnMouseUp() {
		if(this.gameObject.name == "iron"){
			getSound("iron_place").play();
		}
		// The tool always returns to where it was grabbed, whether or not it matched.
		tool.transform.position = oldPosition;

		// Obtenemos los pixels de la herramienta
		Texture2D tex = GetComponent<Drawing>().brushTexture.texture;
		// Obtenemos los pixels de la quemadura
		Texture2D tex2 = crash.sprite.texture;

		// Con una herramienta cogemos la diferencia entre ambas texturas.
		bool isTheSame = CompareTexture(tex, tex2);

		
		// On a match the collider turns off so the item cannot score twice, then it slides back
		// and hides.
		if(isTheSame){
			// Make the button clickable
			GameObject.Find("next").GetComponent<MButton>().enable = true;
			getSound("ding").play();
			// Make the collider off
			GetComponent<Collider2D>().enabled = false;
			// When scene ends move item back to its initial position
			LeanTween.move(gameObject, initPosition, 1).setOnComplete(setDisable);
		}
	}

	/// <summary>
	/// Called when this item touches another collider
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerEnter2D(Collider2D coll) {
		// Si tocamos el agua mojamos la quemadura
		if(coll.gameObject.name.Equals("water(Clone)")){
			LeanTween.alpha(coll.gameObject, 0, 1);
			// Skips the sound while it is still playing, so it does not restart.
			if(!getSound("iron").GetComponent<AudioSource>().isPlaying){
			getSound ("iron").play();
			}
			// Each water piece triggers only once.
			coll.enabled = false;
		}
	}

	public void setEnable(){
		//Sprite renderer
		GetComponent<Renderer>().enabled = true;
		if(tail != null){
			tail.GetComponent<Renderer>().enabled = true;
		}
		//Collider2D
		GetComponent<Collider2D>().enabled = true;
		// Slides up to y 0 and keeps its starting x.
		LeanTween.move(gameObject, new Vector3(initPosition.x, 0, initPosition.z), 1).setOnComplete(placed);
	}

	private void placed(){

	}

	public void setDisable(){
		//Sprite renderer
		GetComponent<Renderer>().enabled = false;
		if(tail != null){
			tail.GetComponent<Renderer>().enabled = false;
		}
		//Collider2D
		GetComponent<Collider2D>().enabled = false;
		transform.position = initPosition;
	}

	/// <summary>
	/// Takes the burn's texture and the tool's texture and compares them.
	/// </summary>
	/// <returns><c>true</c>, if burn is equal to tool, <c>false</c> otherwise.</returns>
	/// <param name="aFirstTexture">A first texture (Tool texture).</param>
	/// <param name="aSecondTexture">A second texture (burn texture).</param>
	public static bool CompareTexture(Texture2D aFirstTexture, Texture2D aSecondTexture)
	{
		var firstPixels = aFirstTexture.GetPixels();
		var secondPixels = aSecondTexture.GetPixels();
		int first = firstPixels.Length;
		int second = secondPixels.Length;
		
		// Textures of different pixel counts never match.
		if (first != second)
			return false;
		
		var differentCount = 0;
		for (int i = 0; i < first; i++)
		{
			if (firstPixels[i] != secondPixels[i]){
				differentCount += 1;
			}
			// Counts differing pixels and fails once they pass 2%. With 1000 pixels, 20
			// differences still match and 21 fail.
			if (differentCount > first * 0.02) {
				return false;
			}
		}
		
		return true;
	}

	public MSound getSound(string name){
		// Looks up by object name on every call, and throws if no such object exists.
		return GameObject.Find(name).GetComponent<MSound>();
	}
}
