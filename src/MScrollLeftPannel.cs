/*
 * Drives a side panel that slides in from beyond the right edge of the world view and back out.
 * With buttons it lays them out in a column; with none it places scroll arrows and markers. In
 * Show and Hide, an assigned camera, the content collider and the arrows switch with visibility;
 * without a camera the buttons' visible flags switch instead. The first Update snaps the panel off
 * screen, LeanTween animates the slides, and an assigned camera is also turned off while the app
 * is paused.
 */
using UnityEngine;

public class MScrollLeftPannel : MonoBehaviour {
	public Transform btnUp;
	public Transform btnDown;
	public Transform markerUp;
	public Transform markerDown;

	public Camera cam;
	public GameObject content;

	public Transform[] btns;
	public int panNum;
	public bool hidden = true;

	/// <summary>
	/// once gates the first-frame setup in Update. beOn records that the camera was on when the
	/// pause began, so it can be restored afterwards.
	/// </summary>
	private bool once;
	private bool beOn;

	private MNewButton[] btn = new MNewButton[0];
	private Vector3 oldPosition;
	private int I;

	void Start () {
		once = false;
		
		if (cam != null) {
			cam.enabled = !hidden;
			content.GetComponent<Collider2D>().enabled = !hidden;
			btnUp.gameObject.GetComponent<Renderer>().enabled = !hidden;
			btnDown.gameObject.GetComponent<Renderer>().enabled = !hidden;
		} 
		if (btns.Length != 0) {	
			btn = new MNewButton[btns.Length];
			for (int i = 0; i < btns.Length;i++){
				btn[i] = btns[i].gameObject.GetComponent<MNewButton>();
			}

			float center = (btns.Length - 1)/2f;
			Bounds btnB = btns[0].GetComponent<Renderer>().bounds;
			Vector3 btnsize = btnB.size;
			// Total column height, based on the first button's height. If it exceeds the panel
			// height, every button is scaled by panel height divided by that total.
			float width = btnsize.y * btns.Length;

			if(width > gameObject.GetComponent<Renderer>().bounds.size.y)
			{
				width = gameObject.GetComponent<Renderer>().bounds.size.y/width;
			} else {
				width = 1;
			}

			for (int i = 0; i < btns.Length; i++) {
				float mpX = transform.position.x + GetComponent<Renderer>().bounds.size.x/10f;


				Transform mt = btns[i];
				// Rows are spaced panel height / n apart around the center, with btns[0] at the
				// top. With n = 4 and height 8, center is 1.5 and btns[0] sits 3 units above the
				// panel's center.
				float mpY = transform.position.y - (gameObject.GetComponent<Renderer>().bounds.size.y/btns.Length)*(i - center);
				float mpZ = btns[i].position.z;
				mt.position = new Vector3(mpX, mpY, mpZ);

				if(width != 1)
				{
					btns[i].GetComponent<MSprite>().scaleX = btns[i].GetComponent<MSprite>().scaleY = width;
				}
			}

			for(int i = 0; i < btn.Length; i++)
			{
				btn[i].visible = !hidden;
			}

		} else {
			float offset = 3f;
			float pX = transform.position.x + GetComponent<Renderer>().bounds.size.x/10f;

			// The arrows sit 3/7 of the panel height above and below its center. The markers sit
			// 0.35 of it above and below, on the left and right edges respectively.
			btnUp.position = new Vector3(pX, transform.position.y-(gameObject.GetComponent<Renderer>().bounds.size.y/7)*(0 - offset), btnUp.position.z);
			btnDown.position = new Vector3(pX, transform.position.y-(gameObject.GetComponent<Renderer>().bounds.size.y/7)*(6 - offset), btnDown.position.z);
			offset = 4.5f;
			markerUp.position = new Vector3(transform.position.x-(gameObject.GetComponent<Renderer>().bounds.size.x/2), transform.position.y-(gameObject.GetComponent<Renderer>().bounds.size.y/10)*(1 - offset), markerUp.position.z);
			markerDown.position = new Vector3(transform.position.x+(gameObject.GetComponent<Renderer>().bounds.size.x/2), transform.position.y-(gameObject.GetComponent<Renderer>().bounds.size.y/10)*(8 - offset), markerDown.position.z);
		}
	}
	
	void Update () {
		if (cam != null) {
			if(MApplication.instance.pause && cam.enabled)
			{
				cam.enabled = false;
				beOn = true;
			}
			if(!MApplication.instance.pause && beOn)
			{
				cam.enabled = true;
				beOn = false;
			}
		}
		if(!once)
		{
			GetComponent<Renderer>().sortingLayerName = "ui";
			// After the first frame, hidden is always true and the panel is off screen. Components
			// that Start enabled are left as they were.
			HideImmidiate();
			once = true;
		}
	}

	public void Show()
	{
		Vector3 target = transform.position;
		// Slides in until the panel's right edge meets the view's right edge. Hide uses + instead,
		// which leaves the panel just fully off screen.
		target.x = MApplication.instance.worldViewArea.xMax - GetComponent<Renderer>().bounds.size.x/2f;
		LeanTween.move(gameObject, target, 1f).setOnComplete(setShown);
	}

	public void Hide(){
		Vector3 target = transform.position;
		target.x = MApplication.instance.worldViewArea.xMax + GetComponent<Renderer>().bounds.size.x/2f;
		// Interactive parts switch off before the slide out starts, while setShown turns them on
		// only after the slide in completes.
		if (cam != null) {
			cam.enabled = false;
			content.GetComponent<Collider2D>().enabled = false;
			btnUp.gameObject.GetComponent<Renderer>().enabled = false;
			btnDown.gameObject.GetComponent<Renderer>().enabled = false;
		} else if (btn.Length != 0) {
			for (int i = 0; i < btn.Length; i++)
			{
				btn[i].visible = false;
			}
		}
		LeanTween.move(gameObject, target, 1f).setOnComplete(setHidden);
	}

	public void HideImmidiate()
	{
		Vector3 target = transform.position;
		target.x = MApplication.instance.worldViewArea.xMax + GetComponent<Renderer>().bounds.size.x/2f;
		transform.position = target;
		setHidden();
	}

	void setHidden()
	{
		hidden = true;
		LeanTween.cancel(gameObject);
	}

	void setShown()
	{
		hidden = false;
		if (cam != null) {
			cam.enabled = true;
			content.GetComponent<Collider2D>().enabled = true;
			btnUp.gameObject.GetComponent<Renderer>().enabled = true;
			btnDown.gameObject.GetComponent<Renderer>().enabled = true;
		} else if (btn.Length != 0) {
			for (int i = 0; i < btn.Length; i++)
			{
				btn[i].visible = true;
			}
		}
		LeanTween.cancel(gameObject);
		getSound("bonus").play();
	}

	void OnDown(){
		for(int i = 0; i < btn.Length; i++)
		{
			if(!btn[i].enable)
			{
				I = i;
			}
		}
		Debug.Log("OnDown");
	}
	
	void OnUp()
	{
		Debug.Log ("OnUp");
	}

	public MNewButton getButton(string name){
		return GameObject.Find (name).GetComponent<MNewButton> ();
	}

	public MSound getSound(string name){
		return GameObject.Find (name).GetComponent<MSound> ();
	}
}
