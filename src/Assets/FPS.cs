/*
 * Counts frames in a sliding one-second window of unscaled time, shows that count as an fps label,
 * and moves this object after its siblings every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class FPS : MonoBehaviour
{
    GUIText fpsShow;
    Queue<float> updatePoints = new Queue<float>();
    void Awake()
    {
        fpsShow = GetComponent<GUIText>();
    }

    void Update()
    {
        transform.SetAsLastSibling();

        while (updatePoints.Count > 0)
        {
            if (Time.unscaledTime - updatePoints.Peek() > 1)
            {
                updatePoints.Dequeue();
            }
            else
                break;
        }
        updatePoints.Enqueue(Time.unscaledTime);

        // The queue holds this frame's timestamp plus those from the last second, so one is
        // subtracted from the count.
        fpsShow.text = updatePoints.Count - 1 + " fps";
    }
}
