/*
 * Drops a copy of the effectImg prefab each time this object has climbed more than one unit since
 * the last copy, but only while isCreate is set. Copies go under an "Effects" object made in
 * Start. OnDestroy destroys that object along with the copies.
 */
using UnityEngine;

namespace BallJump
{
    //添加刷新特效
    public class AddSpeedEffect : MonoBehaviour
    {
        public GameObject effectImg;

        public GameObject parent;

        public bool isCreate;
        private float pos;
        public float time = 0.3f;

        // Start is called before the first frame update
        void Start()
        {
            Anim();
            pos = transform.position.y;
            // This replaces any parent assigned in the inspector, so copies always go under this
            // new object.
            parent = new GameObject("Effects");
        }

        // Update is called once per frame
        void Update()
        {
            if (isCreate)
            {
                CreateEffectImg();
            }
        }

        private void Anim()
        {
        }

        private void CreateEffectImg()
        {

            // Example: pos is 2.0 and y is now 3.05. The gap of 1.05 is over 1, so one copy is
            // made and pos resets to 3.05. Moving down never creates a copy.
            if (transform.position.y - pos > 1f)
            {
                pos = transform.position.y;
                GameObject effect = Instantiate(effectImg, parent.transform);
                effect.transform.position = transform.position;
            }
           
        }
        
        private void OnDestroy()
        {
            Destroy(parent);
            isCreate = false;
        }
    }
}
