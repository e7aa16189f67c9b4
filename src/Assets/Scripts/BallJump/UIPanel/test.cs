using UnityEngine;
using DG.Tweening;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Time.timeScale = 0;
		// SetUpdate(true) uses unscaled time, so the tween still moves with timeScale at 0.
		transform.DOMoveX (50f, 5f, true).SetUpdate(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
