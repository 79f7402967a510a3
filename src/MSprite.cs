using UnityEngine;

/// <summary>
/// The sprite's horizontal and vertical scale.
/// </summary>
public class MSprite : MonoBehaviour {

	public float scaleX {
		get { return transform.localScale.x; }
		set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
	}
}
