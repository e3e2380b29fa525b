/*
 * When the cart collides with an object named "AiCart", the level is marked failed. Every
 * TrackCart found at Start is disabled, made heavy, limited to yaw rotation and pushed away from
 * the hit, and then LevelFailed is called.
 */
using UnityEngine;
namespace ZenFulcrum.Track {
public class CartCollisionCheck : MonoBehaviour {

    TrackCart[] allCarts;

	// Use this for initialization
	void Start () {
        // Carts are cached once, so carts created after Start are not affected.
        allCarts = FindObjectsOfType(typeof(TrackCart)) as TrackCart[];
	}
	
	// Update is called once per frame
	void Update () {
	 
	}

    void OnCollisionEnter(Collision collision) {
        print("name of collistion " + collision.gameObject.name);
        if (collision.gameObject.name == "AiCart") {
            GameManager._instance.isLevelFailed = true;
            foreach (var cart in allCarts) {
                cart.enabled = false;
                cart.gameObject.GetComponent<Rigidbody>().mass = 100;
                // This assignment replaces every earlier constraint flag, so only X and Z rotation
                // remain frozen.
                cart.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                // Force 2 within a radius of 20. The upwards modifier of 20 places the apparent
                // origin below the carts, so they are pushed mostly upward.
                cart.gameObject.GetComponent<Rigidbody>().AddExplosionForce(2f,collision.gameObject.transform.position,20,20);
                cart.gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            }
            GameManager._instance.LevelFailed();
        }
    }
}

}
