using UnityEngine;

/// <summary>
/// A tool button: onDown on press, onDrag while held, and onClick when the press ends wherever the
/// pointer is, so a dragged tool is dropped with it. Presses count only while it is enabled and
/// visible.
/// </summary>
public class MNewButton : MonoBehaviour {
	public delegate void ButtonEvent(MNewButton button);

	public ButtonEvent onDown;
	public ButtonEvent onDrag;
	public ButtonEvent onClick;
	public bool enable = true;
	bool pressed;

	public bool visible {
		get { return GetComponent<Renderer>().enabled; }
		set { GetComponent<Renderer>().enabled = value; }
	}

	void OnMouseDown () {
		if (!enable || !visible) return;
		pressed = true;
		if (onDown != null) onDown(this);
	}

	void OnMouseDrag () {
		if (pressed && onDrag != null) onDrag(this);
	}

	void OnMouseUp () {
		if (!pressed) return;
		pressed = false;
		if (onClick != null) onClick(this);
	}
}
