using UnityEngine;

/// <summary>
/// A sprite button: onDown on press, onClick when the press ends over it, only while it is enabled
/// and visible.
/// </summary>
public class MButton : MonoBehaviour {
	public delegate void ButtonEvent(MButton button);

	public ButtonEvent onDown;
	public ButtonEvent onClick;
	public bool enable = true;

	public bool visible {
		get { return GetComponent<Renderer>().enabled; }
		set { GetComponent<Renderer>().enabled = value; }
	}

	public float alpha {
		get { return GetComponent<SpriteRenderer>().color.a; }
		set {
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			Color c = sprite.color;
			sprite.color = new Color(c.r, c.g, c.b, value);
		}
	}

	void OnMouseDown () {
		if (enable && visible && onDown != null) onDown(this);
	}

	void OnMouseUpAsButton () {
		if (enable && visible && onClick != null) onClick(this);
	}
}
