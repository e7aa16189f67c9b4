/*
 * This is a child trigger of the hero. While the ball-type trigger stays in contact with a
 * collider tagged floor, and the hero's volume is above its minimum move step, it calls TouchFloor
 * on every physics step.
 */
using UnityEngine;

public class HeroTrigger : MonoBehaviour {

    public HeroTriggerType triggerType;
    private HeroCtrl hero;

    void Start() {
        // The parent object must carry a HeroCtrl, or hero stays null.
        hero = transform.parent.GetComponent<HeroCtrl>();
    }

    void OnTriggerStay(Collider other) {
        if (triggerType == HeroTriggerType.ball) {
            if (other.gameObject.CompareTag("floor")) {
                if (hero.volume > hero.GetMoveMinStep()) {

                    hero.TouchFloor();

                }
            }
        } else if (triggerType == HeroTriggerType.foot) {
        }
    }

    private void OnTriggerEnter(Collider other) {

    }
}
