/*
 * Pulses the object's x and y scale from 1 up to 1 + zoomIn and back to 1 once run() is called,
 * then calls ending(). Each half adds zoomIn * speed per second to zoomCount, so each half lasts 1
 * / speed seconds whatever zoomIn is; speed 2 gives 0.5 s up and 0.5 s down.
 */
using UnityEngine;

public class Zoom : CAtion
{
    public float speed = 1.0f;
    public float zoomIn = 1.0f;
    private float zoomCount = 0.0f;
    private bool InCheck = false;

	void Update ()
    {
        if (trigger)
        {
            if (InCheck == false)
            {
                zoomCount += zoomIn * Time.deltaTime * speed;
                transform.localScale = new Vector3(1 + zoomCount, 1 + zoomCount, 1);
                // Snaps to the exact peak to drop the last frame's overshoot and resets the
                // counter for the shrink half.
                if (zoomCount >= zoomIn)
                {
                    transform.localScale = new Vector3(1 + zoomIn, 1 + zoomIn, 1);
                    zoomCount = 0.0f;
                    InCheck = true;
                }
            }
            else
            {
                zoomCount += zoomIn * Time.deltaTime * speed;
                transform.localScale = new Vector3(1 + zoomIn - zoomCount, 1 + zoomIn - zoomCount, 1);
                if (zoomCount >= zoomIn)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    ending();
                }
            }
        }
    }

    /// <summary>
    /// Ignored while a pulse is running, so it is never restarted halfway.
    /// </summary>
    public override void run()
    {
        if (!trigger)
        {
            zoomCount = 0.0f;
            InCheck = false;
            trigger = true;
        }
    }
}
