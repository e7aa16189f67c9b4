/*
 * When activated, the monster turns on its Rigidbody's gravity and makes its collider solid.
 */
using UnityEngine;

public class Monster_1_1 : Monster_1
{


    protected override void StartMove() {
        base.StartMove();
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<BoxCollider>().isTrigger = false;
        // This sets the gravity for the whole scene, so every Rigidbody is affected.
        Physics.gravity = new Vector3(0, -2, 0);
    }

}
