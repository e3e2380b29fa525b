/*
 * Moves a passenger toward `target` while `isWalking`. When it enters the trigger named
 * `currentTargetPos`, it stops, freezes its rigidbody and eases into its seat. After that, named
 * trigger volumes fire animator triggers for idle and excited poses. Non-station characters start
 * the walking animation in Start. Station characters wait until ActivateStationCharacters parents
 * them to their cart and starts them walking.
 */
using UnityEngine;

public class Characters : MonoBehaviour {

    public Transform target;

    public bool isWalking;

    public bool isEntered;

    public float speed;

    public string currentTargetPos;

    Animator anim;

    public bool isStationCharacter;

    public string currentCart;

    public float currentYpos;

    int idleRandom;

	// Use this for initialization
	void Start () {
        anim = gameObject.GetComponent<Animator>();
        if (!isStationCharacter) {
            anim.SetTrigger("walking");
        }
        else {

        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isWalking) {
            float step = speed * Time.deltaTime; 
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }
        if (isEntered) {
            // Only the local Y value is driven toward currentYpos, while X and Z are kept. The
            // lerp factor deltaTime*speed closes a fraction of the gap each frame, so the value
            // approaches the target without reaching it exactly.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, currentYpos, transform.localPosition.z), Time.deltaTime * speed);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0,0,0), Time.deltaTime * speed);
        }
	}

    public void ActivateStationCharacters() {
        // Needs an object named currentCart in the scene. Assigning parent keeps the world
        // position, so the seated easing in Update then works in the cart's local space.
        gameObject.transform.parent = GameObject.Find(currentCart).transform;
        isWalking = true;
        anim.SetTrigger("walking");
    }

    void OnTriggerEnter(Collider other) {
        // The isWalking test makes this fire once. Later entries into the same target are ignored
        // because walking has already stopped. Freezing the rigidbody leaves Update as the only
        // thing moving the character.
        if (other.gameObject.name == currentTargetPos && isWalking) {
            print("reached");
            isWalking = false;
            isEntered = true;
            anim.SetTrigger("enter");
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        if (other.gameObject.name == "idleLoopTrigger") {
            // The integer overload excludes the upper bound, so this yields 1 or 2 and one of the
            // two idle triggers is always set.
            idleRandom = Random.Range(1,3);
            if (idleRandom == 1) { 
                anim.SetTrigger("idle2");
            }
            else if(idleRandom == 2) {
                anim.SetTrigger("idle3");
            }
        }
        if (other.gameObject.name == "idleNonLoopTrigger") {
            // Clears any pending excited1 so it cannot fire after the return to idle.
            anim.ResetTrigger("excited1");
            anim.SetTrigger("idle");
        }

        if (other.gameObject.name == "exitedAnimOnUpwards") {
            anim.SetTrigger("excited1");
        }

        if (other.gameObject.name == "exitedAnimDownUpwards") {
            anim.SetTrigger("excited2");
        }
    }
}
