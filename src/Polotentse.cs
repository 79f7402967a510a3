/*
 * A towel that wipes water drops. After it first moves from its start position, it turns on the
 * circle colliders under WaterOnFace_container. Each "waterOnFace_drop" it touches fades over 2 s
 * and counts once. When the count reaches the container's child count taken at Start, the
 * container is destroyed, PannelGame2's fourth button flag is cleared and next is enabled.
 */
using UnityEngine;

public class Polotentse : MonoBehaviour {

	public MNewButton next;

	private Vector3 initPosition;

	private int defeatedCount;
	private int Count;
	private bool once = true;

	void Start () {
		initPosition = transform.position;
		once = true;
		Count = GameObject.Find ("WaterOnFace_container").transform.childCount;

	}
	
	void Update () {
		if (transform.position != initPosition && once) {
			once = false;
			foreach (CircleCollider2D collider2d in GameObject.Find("WaterOnFace_container").GetComponentsInChildren<CircleCollider2D> ())
				collider2d.enabled = true;
		}

	}

	void OnTriggerEnter2D (Collider2D coll)	{
		if (coll.gameObject.name.Equals ("waterOnFace_drop")) {
			LeanTween.alpha (coll.gameObject, 0, 2).setOnComplete (counter);
			// Turning the collider off stops the same drop from triggering and counting again.
			coll.enabled = false;
		}
	}

	private void counter() {
		defeatedCount++;
		// With Count 5, the fifth faded drop gives 0 and deletes the drops.
		float alpha = (float)(Count-defeatedCount)/Count;

		if (alpha == 0)
			deleteDrops ();
		if (defeatedCount == Count) {
			Debug.Log ("NEXT!");
			getSound ("exp").play ();
			PannelGame2 panel = GameObject.Find ("item_bar").GetComponent<PannelGame2>();
			panel.bntState[3] = false;
			Debug.Log ("go to next scene");
			next.enable = true;
			next.gameObject.AddComponent<AnimBtn>();

		}
	}

	private void deleteDrops() {
		Destroy (GameObject.Find ("WaterOnFace_container"));
	}

	public MSound getSound(string name)
	{
		return GameObject.Find(name).GetComponent<MSound>();
	}
}
