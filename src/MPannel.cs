/*
 * Lays out a row of buttons across this panel's width at start, then on the first frame moves the
 * panel so its bottom rests on the bottom edge of the visible world area. All buttons shrink by
 * the same factor when the row would be wider than the panel.
 */
using UnityEngine;

public class MPannel : MonoBehaviour {
	public Transform[] btns;

	bool wideBack;
	public bool once;

	void Start () {
		wideBack = Camera.main.GetComponent<Game>().back.transform.localScale.x > 1.1f;
		Bounds b = GetComponent<Renderer>().bounds;
		Vector3 size = b.size;
		float max = size.x;
		float center;
		float width;

		if (btns.Length != 0) {
			center = (btns.Length - 1)/2f;
			Bounds btnB = btns[0].GetComponent<Renderer>().bounds;

			Vector3 btnsize = btnB.size;
			width = btnsize.x * btns.Length;

			if(width > max)
			{
				// Scale factor for an overflowing row, using the first button's width for every
				// button. For example, three buttons 2.5 wide on a 6-wide panel give 6/7.5 = 0.8.
				width = max/width;
			} else {
				width = 1;
			}

			for (int i = 0; i < btns.Length; i++) {
				Transform mt = btns[btns.Length-1 - i];
				Vector3 pos = transform.position;
				// Slots are max/n apart around the panel center, and the loop walks the array
				// backwards. With n = 3, btns[0] lands at pos.x - max/3 and btns[2] at pos.x +
				// max/3.
				float mpX = pos.x - (max/btns.Length)*(i - center);
				float mpY = transform.position.y - btns[btns.Length-1 - i].GetComponent<Renderer>().bounds.size.y/4.5f;
				float mpZ = btns[btns.Length-1 - i].position.z;
				mt.position = new Vector3(mpX, mpY, mpZ);

				if(width != 1)
				{
					btns[btns.Length-1-i].GetComponent<MSprite>().scaleX = 
						btns[btns.Length-1-i].GetComponent<MSprite>().scaleY = width;
					}
			}
		} else {
			Debug.Log("no btns - fail");
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(!once)
		{
			GetComponent<Renderer>().sortingLayerName = "ui"; 
			Vector3 pos = transform.position;
			// Centers the panel half its height above yMin, so its bottom sits on yMin. It drops
			// another 0.4 units when Start found the background scaled wider than 1.1.
			pos.y = MApplication.instance.worldViewArea.yMin + (GetComponent<Renderer>().bounds.size.y/2f) - (wideBack?0.4f:0f);
			transform.position = pos;
			once = true;
		}
	}
}
