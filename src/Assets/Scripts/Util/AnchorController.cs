/*
 * Attaches this object's tk2dCameraAnchor to the tk2dCamera on the object tagged MainCamera. This
 * is done in Awake, so it happens before any Start runs.
 */
using UnityEngine;

public class AnchorController : MonoBehaviour {

    void Awake() {
        tk2dCamera catera=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<tk2dCamera>();
        GetComponent<tk2dCameraAnchor>().SetCamera(catera);
    }
}
