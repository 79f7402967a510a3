/*
 * Lets the user drag this object with the mouse along the enabled axes, inside a rectangle taken
 * from two marker transforms. OnMouseDown stores the offset between the pointer's world point and
 * the object, OnMouseDrag subtracts it from the current pointer point, and TranslateTo clamps the
 * result.
 */
using UnityEngine;

public class DragContainerScript : MonoBehaviour {
	
	public Camera viewCamera;
	public bool dragAllowed = true;
	
	public bool verticalMove;
	public bool horizontalMove = true;
	
	public Transform dragTopLeft;
	public Transform dragBottomRight;
	
	public Vector3 topLeft;
	public Vector3 bottomRight;
	
	public Transform takeScaleFrom;
	private Vector3 takeLocalScale;
	
	// Use this for initialization
	void Start () {
		
		// The bounds are copied once in Start, so moving the markers later has no effect.
		topLeft = new Vector3(dragTopLeft.position.x, dragTopLeft.position.y, dragTopLeft.position.z);
		bottomRight = new Vector3(dragBottomRight.position.x, dragBottomRight.position.y, dragBottomRight.position.z);
		if(takeScaleFrom != null){
			takeLocalScale = takeScaleFrom.localScale;
		}else{
			takeLocalScale = new Vector3(1f,1f,1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private Vector3 startDragPosition;
	
	public void OnMouseDown() {
		startDragPosition = viewCamera.ScreenToWorldPoint(Input.mousePosition);
		startDragPosition -= transform.position;
		startDragPosition.z = transform.position.z;
	}
	
	public void OnMouseDrag() {
		if(dragAllowed){
			Vector3 p = viewCamera.ScreenToWorldPoint(Input.mousePosition);
			p -= startDragPosition;
			transform.position = TranslateTo(p);
		}
	}
	
	private Vector3 TranslateTo(Vector3 p)
	{
		
		// Reglas del juego, delimito el rectángulo de movimiento.
		float dragMargin = 1.1f;
		if(MApplication.instance.hasBanner){
			dragMargin = 1f;
		}
		
		if(horizontalMove){
			// Each limit is multiplied by the margin and divided by the scale source's local
			// scale. For example, with no banner, a bottomRight.x of 5 and a scale of 2 give a
			// maximum x of 5 × 1.1 / 2 = 2.75.
			p.x = Mathf.Max(Mathf.Min(p.x, bottomRight.x * dragMargin/takeLocalScale.x), topLeft.x * dragMargin /takeLocalScale.x);
		}else{
			p.x = transform.position.x;
		}
		
		if(verticalMove){
			p.y = Mathf.Max(Mathf.Min(p.y, topLeft.y * dragMargin/takeLocalScale.y), bottomRight.y * dragMargin/takeLocalScale.y);
		}else{
			p.y = transform.position.y;
		}
		p.z = transform.position.z;
		
		return p;
	}
}
