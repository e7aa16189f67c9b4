/*
 * Holds references to an icon image and two buttons; its lifecycle methods are empty, and its two
 * coroutines wait 3 s of scaled time and 2.5 s of real time, then end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpinJump
{
    public class TjminiCtr : MonoBehaviour
    {
        public Image tjminiIcon;
        public Button tjminiButton;
        public Button closeIcon;

        void Awake()
        {
        }

        void OnDestroy()
        {
        }
        private void OnDisable()
        {
        }
        void OnEnable()
        {


        }

        public IEnumerator ChanckStateIcon()
        {
            yield return new WaitForSeconds(3f);
        }

        IEnumerator AnimationWeixin()
        {
            yield return new WaitForSecondsRealtime(2.5f);
        }
    }
}
