/*
 * Makes a floor fall shortly after the player first touches it, and puts it back on revive. The
 * first Player trigger starts DropFloor, which turns gravity on after 2.5 seconds and off again 5
 * seconds later. The Revive handler restores the Start position, clears velocity and the entered
 * flag, and stops the coroutine.
 */
using UnityEngine;
using System.Collections;
public class FloorDrop : MonoBehaviour
{
    private bool hasEnter;
    private Vector3 InitPos;
    private float waitDropTime = 2.5f;

    void Start()
    {
        InitPos = transform.position;
    }

    void OnEnable()
    {
        GameEvent.Instance.Revive += Revive;
    }

    void OnDisable()
    {
        GameEvent.Instance.Revive -= Revive;
    }

    void Revive()
    {
        hasEnter = false;
        transform.position = InitPos;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        StopCoroutine("DropFloor");
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("~~~~~~~~~~~~OnTriggerEnter   FloorDrop");
        if (other.gameObject.CompareTag("Player")&&!hasEnter)
        {
            hasEnter = true;
            // Started by name so that the string-based StopCoroutine in Revive can stop it.
            StartCoroutine("DropFloor");
        }

    }

    IEnumerator DropFloor()
    {
        yield return new WaitForSeconds(waitDropTime);
        GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(5f);
        GetComponent<Rigidbody>().useGravity = false;
    }
}
