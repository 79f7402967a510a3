using UnityEngine;

/// <summary>
/// The hint on the button to use next: pulses its scale while present, and gives the scale back
/// when removed.
/// </summary>
public class AnimBtn : MonoBehaviour {
	Vector3 baseScale;

	void Start () {
		baseScale = transform.localScale;
	}

	void Update () {
		transform.localScale = baseScale * (1 + 0.1f * Mathf.Sin(Time.time * 2 * Mathf.PI));
	}

	void OnDestroy () {
		if (baseScale != Vector3.zero) transform.localScale = baseScale;
	}
}
