/*
 * Gives each shop knife item the sprite for its sibling index and scales it by its distance from
 * world x = 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace KnifeHit
{
    public class UIKnife : MonoBehaviour
    {
        public Image KnifeImg;
        int ID;

        void Awake()
        {
            ID = transform.GetSiblingIndex();

            KnifeImg.sprite = SpriteManager.Load("Knife/" + ID + ".png"); //name
            KnifeImg.SetNativeSize();
        }

        // Update is called once per frame
        void Update()
        {
            // Scale is 0.5 + 4^(-|x|): 1.5 at x = 0 and 0.75 at x = ±1.
            float scaleValue = Mathf.Pow(4, transform.position.x * (transform.position.x < 0 ? 1 : -1));
            KnifeImg.transform.localScale = Vector3.one * (0.5f + scaleValue);
        }
    }

}
