/*
 * Keeps this object alive across scene loads, detaches its parent's children on the first Update,
 * and destroys it once Menu is loaded if DeleteInMenu is set.
 */
using UnityEngine;
using System.Collections;

public class DontDestroyOnLoadThis : MonoBehaviour {
	private bool once;
	public bool DeleteInMenu = true;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	IEnumerator Start () {
		once = false;
		yield return new WaitForSeconds(0.1f);
		DontDestroyOnLoad(gameObject);
	}
	void Update () {
		if(Application.loadedLevelName.Equals ("Menu") && DeleteInMenu){
			Destroy(gameObject);
		}

		if(!once){
			if(transform.parent != null){
				transform.parent.DetachChildren();
			}
			once = true;
		}
	}
	
}
