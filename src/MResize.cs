/*
 * Rescales this sprite by the ratio of app aspect to view aspect. Once a parent exists, it divides
 * out any non-uniform scale on that parent, one time only.
 */
using UnityEngine;

public class MResize : MonoBehaviour {
	public MSprite sprite;
	public bool Yonly;
	private bool once;
	
	void Start () {
		sprite = GetComponent<MSprite>();
		once = false;

		if (sprite != null) {
			// For example, an app of 1000x800 with a 500x800 view gives (1000/500)/(800/800) = 2.
			// Yonly leaves scaleY unchanged.
			sprite.scaleX = MApplication.instance.appWidth / MApplication.instance.viewArea.width / (MApplication.instance.appHeight / MApplication.instance.viewArea.height);
			if(!Yonly)
			{
				sprite.scaleY = sprite.scaleX;
			}
		}
	}

	void Update () {
		if (transform.parent != null && !once) {
			if(transform.parent.localScale.x != transform.parent.localScale.y){
				sprite.scaleX /= transform.parent.localScale.x;
				sprite.scaleY /= transform.parent.localScale.y;
			}
			once = true;
		}
	}
}
