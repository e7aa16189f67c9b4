/*
 * Moves the camera down until it sits 3.5 units above GameCtrl.CurrentBoard; it never moves up
 * here. While the sphere lives, it descends at the sphere's vertical speed; after death, it
 * descends at a fixed 5 units/s. A game restart puts it back at y 6.
 */
using UnityEngine;

namespace SpinJump
{
    public class CameraFollow : MonoBehaviour
    {
        public Rigidbody sphere;

        void OnEnable()
        {
            GameCtrl.GameRestartEvent += GameRestart;
        }

        void OnDisable()
        {
            GameCtrl.GameRestartEvent -= GameRestart;
        }

        void GameRestart()
        {
            DateSetting.SetPositionY(transform, 6);
        }

        void Update()
        {
            if (!Sphere.Bo_alive)
            {
                if (transform.position.y > GameCtrl.CurrentBoard.transform.position.y + 3.5f)
                {
                    transform.Translate(Vector3.down * Time.deltaTime * 5, Space.World);
                }

                return;
            }

            if (transform.position.y > GameCtrl.CurrentBoard.transform.position.y + 3.5f)
            {
                // Matching the ball's vertical speed magnitude keeps the camera pace with the
                // fall; a resting ball stops the camera.
                transform.Translate(Vector3.down * Time.deltaTime * Mathf.Abs(sphere.velocity.y), Space.World);
            }
        }
    }
}
