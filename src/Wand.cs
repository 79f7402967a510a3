/*
 * Handles a tool whose triggers act by the touched object's name. Acne gets a defeated sprite and
 * is counted against PannelGame0.acneCount to unlock the next button. Bubbles grow and fade in,
 * and are counted when their scale tween ends. Eyebrows fade out, with a one-second cooldown
 * between them. Water drops react only when this object is named item_03. All three counts share
 * defeatedCount, so only one kind is expected per scene.
 */
using UnityEngine;

public class Wand : MonoBehaviour 
{

	public Sprite defeatedAcne;
	public MNewButton next;
	private int defeatedCount;
	/// <summary>
	/// ready gates eyebrow hits: it is cleared on each hit and set again by setReady one second
	/// later.
	/// </summary>
	private bool ready=true;
	bool once = true;

	// Use this for initialization
	void Start () {
	
	}



	void FixedUpdate () {
	}

    void OnTriggerEnter2D (Collider2D coll)
    {
		if (coll.gameObject.name.Equals("acne(Clone)")) {
            getSound("wand").play();
			coll.gameObject.GetComponent<SpriteRenderer>().sprite = defeatedAcne;
			gameObject.GetComponent<MAnimationOnce>().play = true;
			defeatedCount++;
			// The comparison is for equality, so the next button unlocks at the exact hit that
			// reaches acneCount.
			if(defeatedCount==PannelGame0.acneCount){

                getSound("exp").play();

                Debug.Log("go to next scene");
                next.enable=true;
                next.gameObject.AddComponent<AnimBtn>();
            }
			// Disabling the collider keeps a touched acne from being counted again.
			coll.enabled=false;
		} 
        else if(coll.gameObject.name.Equals("bubbles"))
        {
            if (!GameObject.Find("shampoo").GetComponent<AudioSource>().isPlaying)
            {
                getSound("shampoo").play();
            }
            // countBubble counts the bubble when its scale tween ends, against the live child count of
            // Bubbles_container.
            LeanTween.scale(coll.gameObject, new Vector3(1f, 1f, 1f), 2).setOnComplete(countBubble);
            LeanTween.alpha(coll.gameObject, 1, 1);
            coll.enabled = false;
        }
        else if (coll.gameObject.name.Equals("eyebrow")&&ready)
        {
            // The integer range excludes 3, so the values are 0, 1 or 2, with 2 handled by
            // default.
            switch (Random.Range(0, 3))
            {
                case 0: getSound("hair1").play();
                    break;
                case 1: getSound("hair2").play();
                    break;
                default:getSound("hair3").play();
                    break;
            }
            
            ready = false;
            Invoke("setReady", 1f);
            LeanTween.alpha(coll.gameObject, 0, 0.5f).setOnComplete(countEyebrow);
            gameObject.GetComponent<MAnimationOnce>().play = true;
            coll.enabled = false;
        }
        else if (coll.gameObject.name.Equals("waterOnFace_drop") && gameObject.name.Equals("item_03"))
        {
            
            LeanTween.alpha(coll.gameObject, 1, 1);
            LeanTween.scale(coll.gameObject, new Vector3(1f, 1f, 1f), 2);
            coll.enabled = false;
        }
    }
    
    /// <summary>
    /// Eyebrows are re-checked while the tool stays over them, so a tool held in place plucks again
    /// once the cooldown clears ready.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if(coll.gameObject.name.Equals("eyebrow"))
        {
            OnTriggerEnter2D(coll);
        }
    }

    void countBubble()
    {
        defeatedCount++;
        // The container's child count is read again on each completion, not stored when the scene
        // starts.
        if (defeatedCount == GameObject.Find("Bubbles_container").transform.childCount)
        {
            switch (Random.Range(0, 3))
            {
                case 0: getSound("like1").play();
                    break;
                case 1: getSound("like2").play();
                    break;
                default: getSound("like3").play();
                    break;
            }
            Debug.Log("NEXT!");
            PannelGame1 p = GameObject.Find("item_bar").GetComponent<PannelGame1>();

            // The first item bar slot is retired and the second one enabled and animated.
            p.bntState[0] = false;
            p.bntState[1] = true;

            p.btn[1].enable = true;
            p.btn[1].gameObject.AddComponent<AnimBtn>();
            Destroy(p.btn[0].GetComponent<AnimBtn>());
        }
    }

    void countEyebrow()
    {
        defeatedCount++;
        int Count=0;
        // The target is the sum of each child's own child count. For example, two groups with 3
        // and 4 eyebrows give 7.
        for (int i = 0; i < GameObject.Find("Item_eyebrows").transform.childCount; i++)
        {
            Count += GameObject.Find("Item_eyebrows").transform.GetChild(i).childCount;
        }

        if (defeatedCount == Count)
        {
            switch (Random.Range(0, 3))
            {
                case 0: getSound("like1").play();
                    break;
                case 1: getSound("like2").play();
                    break;
                default: getSound("like3").play();
                    break;
            }
            Debug.Log("NEXT!");
            PannelGame2 p = GameObject.Find("item_bar").GetComponent<PannelGame2>();

            // The PannelGame2 item bar changes its active button from slot 0 to slot 1.
            p.bntState[0] = false;
            p.bntState[1] = true;

            p.btn[1].enable = true;
            p.btn[1].gameObject.AddComponent<AnimBtn>();
            Destroy(p.btn[0].GetComponent<AnimBtn>());
        }
    }

    void setReady()
    {
        ready = true;
    }


    public MSound getSound(string name)
    {
        return GameObject.Find(name).GetComponent<MSound>();
    }
}
