/*
 * Handles the shower tool. While it is away from its start position, it loops the shower sound,
 * and on the first moved frame it turns on the bubble colliders instead. Each bubble it touches
 * fades out and is counted when the fade ends. The dirt and hair alpha follow the fraction of
 * bubbles left. When none are left, the dirt is destroyed, the hair sprite is swapped, the bubble
 * container is removed and the item bar moves its active button from slot 1 to slot 2.
 */
using UnityEngine;

public class Shower : MonoBehaviour
{
    public GameObject dirt;
    public GameObject witchHair;
    public Sprite cleanHair;

    private Vector3 initPosition;
    private int defeatedCount;
    private int Count;

    bool once = true;

    // Use this for initialization
    void Start()
    {
        initPosition = transform.position;
        once = true;
        // The bubble total is read once here, so bubbles added or removed later do not change the
        // target.
        Count = GameObject.Find("Bubbles_container").transform.childCount;
    }



    // Update is called once per frame
    void Update()
    {


        if (transform.position != initPosition)
        {
            // The first moved frame only enables the colliders, so the shower sound starts on the
            // next moved frame.
            if(once)
            {
                once = false;
                foreach (CircleCollider2D cc in GameObject.Find("Bubbles_container").GetComponentsInChildren<CircleCollider2D>())
                {
                    cc.enabled = true;
                }
            }
            else
            {
                if (!GameObject.Find("shower").GetComponent<AudioSource>().isPlaying)
                {
                    getSound("shower").play();
                }
            }
        }
        else
        {
            getSound("shower").stop();
        }

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name.Equals("bubbles"))
        {
            LeanTween.alpha(coll.gameObject, 0f, 2).setOnComplete(counter);
            // Disabling the collider stops the same bubble from being counted twice while its fade
            // runs.
            coll.enabled = false;
        }
        if (coll.gameObject.name.Equals("water_drop"))
        {
            LeanTween.alpha(coll.gameObject, 1f, 1);
            LeanTween.scale(coll.gameObject, new Vector3(1f, 1f, 1f), 2);
            coll.enabled = false;

        }
    }

    void counter()
    {

        defeatedCount++;
        float dirtyRate;
        // For example, with 4 bubbles and 3 counted, (4 - 3) / 4 = 0.25, so dirt and hair tween
        // toward 25% alpha.
        dirtyRate = (float)(Count - defeatedCount) / Count;

        // The rate reaches exactly zero only when defeatedCount equals Count.
        if (dirtyRate == 0)
        {

            LeanTween.alpha(dirt, dirtyRate, 2).setOnComplete(deleteDirt);
            LeanTween.alpha(witchHair, dirtyRate, 1).setOnComplete(setCleanHair);

            // Random.Range with integers excludes the upper bound, so this picks 0, 1 or 2, and 2
            // falls to default.
            switch (Random.Range(0, 3))
            {
                case 0: getSound("like1").play();
                    break;
                case 1: getSound("like2").play();
                    break;
                default: getSound("like3").play();
                    break;
            }

        }
        else
        {
            LeanTween.alpha(dirt, dirtyRate, 2);
            LeanTween.alpha(witchHair, dirtyRate, 1);
        }

    }

    void deleteDirt()
    {
        Destroy(dirt);
    }

    void setCleanHair()
    {
        witchHair.GetComponent<SpriteRenderer>().sprite = cleanHair;
        Debug.Log("NEXT!");
        Destroy(GameObject.Find("Bubbles_container"));
        PannelGame1 p = GameObject.Find("item_bar").GetComponent<PannelGame1>();

        // Slot 1 is switched off and slot 2 switched on, and the attention animation moves from
        // button 1 to button 2.
        p.bntState[1] = false;
        p.bntState[2] = true;

        p.btn[2].enable = true;
        p.btn[2].gameObject.AddComponent<AnimBtn>();


        Destroy(p.btn[1].GetComponent<AnimBtn>());
    }






    public MSound getSound(string name)
    {
        return GameObject.Find(name).GetComponent<MSound>();
    }
}
