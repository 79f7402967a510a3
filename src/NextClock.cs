/*
 * On a click released over it, swaps its sprite for clockImg and disables its collider, so it
 * reacts only once.
 */
using UnityEngine;

public class NextClock : MonoBehaviour {
    public Sprite clockImg;
    SpriteRenderer t; 

	// Use this for initialization
	void Start () {
        t = GetComponent<SpriteRenderer>();
	}

	void OnMouseUpAsButton () {  
        if(t != null)
        {
             t.sprite = clockImg;
             t.GetComponent<Collider2D>().enabled = false;
        }            
	}
}
