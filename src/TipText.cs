/*
 * Keeps a TextMesh's colour equal to mapMat's colour. The colour is copied only on frames when the
 * cached value differs.
 */
using UnityEngine;

namespace BallJump
{
    public class TipText : MonoBehaviour
    {
        private Color textColor;
        private TextMesh textMesh;
        public Material mapMat;

        void Start()
        {
            textMesh = GetComponent<TextMesh>();
            textColor = textMesh.color;
        }

        void Update()
        {
            if (textColor != mapMat.color)
            {
                textColor = mapMat.color;
                textMesh.color = mapMat.color;
            }
        }
    }
}
