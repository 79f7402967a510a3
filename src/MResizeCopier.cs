/*
 * Copies another object's local scale onto this one on the first physics step.
 */
using UnityEngine;

public class MResizeCopier : MonoBehaviour {
	public GameObject CopySizeOf;

	bool once = true;

	void Start () {
		once = true;
	}

	void FixedUpdate () {
		if (once)
		{
			once = false;
			gameObject.transform.localScale = CopySizeOf.transform.localScale ;
		}
	}
}
