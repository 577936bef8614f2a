/*
 * Moves a character forward at 2 units per second while turning it toward a pivot looked up by
 * name in Start. Movement begins only after StartWalking or lastStartWalking sets the walk flag,
 * and each of these sets a different animator bool.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
    public bool isDestinationStand;
    private Transform objectToLook;

    public Animator anim;
    bool isWalking;

	// Use this for initialization
	void Start () {
        if (!isDestinationStand)
        {
            // If no object with this name exists, reading .transform on the null result throws.
            objectToLook = GameObject.Find("BusPivotLookAt").transform;
        }
        else
        {
            objectToLook = GameObject.Find("PivotForSeeing").transform;
        }       

        anim = GetComponent<Animator>();
    }
    public void StartWalking()
    {
        anim.SetBool("is_walk",true);
        isWalking = true;
    }
    public void lastStartWalking()
    {
        anim.SetBool("Walk", true);
        isWalking = true;
    }
    // Update is called once per frame
    void Update () {
	    if(isWalking)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 2f);
            transform.LookAt(objectToLook);
        }
    }
}
