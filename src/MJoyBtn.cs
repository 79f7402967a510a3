using UnityEngine;

/// <summary>
/// An item button in a scrolling panel: onDown on press.
/// </summary>
public class MJoyBtn : MonoBehaviour {
	public delegate void ButtonEvent(MJoyBtn button);

	public ButtonEvent onDown;

	void OnMouseDown () {
		if (onDown != null) onDown(this);
	}
}
