/*
 * Holds one integer that CartTriggerCheck copies into the break force and break torque of cart
 * joints.
 */
using UnityEngine;

public class CartPhysicChanger : MonoBehaviour {

    public int breakTorque;
}
