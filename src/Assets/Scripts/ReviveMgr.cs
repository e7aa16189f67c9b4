/*
 * Gathers revive points from level and endless maps into one list, in the order they are added. It
 * returns a respawn position for a given location, falling back to where the hero started.
 */
using UnityEngine;
using System.Collections.Generic;
public class ReviveMgr : MonoBehaviour {
    public static ReviveMgr instance;
    Vector3 heroInitPos;
    List<Transform> revivePoints = new List<Transform>();

    void Awake(){
        instance = this;
    }

	void Start () {
        // HeroCtrl.instance must exist when this Start runs.
        heroInitPos = HeroCtrl.instance.transform.position;
	}

    public void AddLevelRevivePoints(Transform revivePointParent) {
        Debug.Log("AddLevelRevivePoints:" + revivePointParent.childCount);

        for (int i = 0; i < revivePointParent.childCount; i++) {
            revivePoints.Add(revivePointParent.GetChild(i));
        }
    }

    public void AddEndlessRevivePoints(Transform revivePointParent) {
        for (int i = 0; i < revivePointParent.childCount; i++) {
            revivePoints.Add(revivePointParent.GetChild(i));
        }
    }

    public Vector3 GetRevivePoints(Vector3 pos) {
        Vector3 result = heroInitPos;
        Debug.Log("revivePoints.Count:" + revivePoints.Count);
        // Returns the last point in the list that lies behind pos on x. For example, with points
        // at x 10, 30 and 50 and pos.x 40, it returns 30. This is the nearest point behind only
        // when the list is ordered by x.
        for (int i = 0; i < revivePoints.Count; i++) {
            Debug.Log("revivePoints.position:" + i + "," + revivePoints[i].position);
            if (pos.x > revivePoints[i].position.x) {
                result = revivePoints[i].position;
            }
        }

        return result;
    }
}
