/*
 * Puts this label's mesh on the sorting layer and order set in the inspector when it starts.
 */
using UnityEngine;

public class LabelUpUi : MLabel{
	
	public string layer;
	public int order =3;

	// Use this for initialization
	void Start () {
		this.GetComponent<MeshRenderer>().sortingOrder = order;
		this.GetComponent<MeshRenderer>().sortingLayerName = layer;

		
	}
	void Update(){
	}
}
