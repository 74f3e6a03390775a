/*
 * Widening action. setting picks a target sprite and its PerfectPop child, and run detaches that
 * child and starts the growth. Each frame, Update grows the target's x scale and shifts its colour
 * from red toward blue. Once the scale passes magnification, it clamps the scale, reattaches the
 * child and calls ending.
 */
using UnityEngine;

public class TransPointer : CAtion
{
    private GameObject target;
    private SpriteRenderer targetRenderer;
    public float scaleCount;
    public float colorCount;
    Transform _Target_Sub;

    public float speed = 1.0f;
    public float magnification = 2.0f;

    void Update()
    {
        if (trigger)
        {
            scaleCount += speed * Time.deltaTime;
            // Both counters grow at the same rate, so the colour nears pure blue just as the x
            // scale passes a magnification of 2. With speed 1.5 that takes about 0.67 s.
            colorCount += speed * Time.deltaTime;
            targetRenderer.color = new Color(1f - colorCount, 0f, colorCount);
            target.transform.localScale = new Vector3(1f + scaleCount, 1f, 1f);

            if (target.transform.localScale.x > magnification)
            {
                target.transform.localScale = new Vector3(magnification, 1f, 1f);
                // Reattached only after the stretch; the parent assignment keeps its world size,
                // so the child is not widened.
                _Target_Sub.parent = target.transform;
                ending();
            }
        }
    }

    public override void run()
    {
        // A run already in progress is not restarted.
        if (trigger == false)
        {
            // Moved up to the target's parent so the growing scale does not stretch it.
            _Target_Sub.parent = _Target_Sub.parent.parent;
            scaleCount = 0f;
            colorCount = 0f;
            trigger = true;
        }
    }

    public void setting(GameObject target)
    {
        this.target = target;
        this.targetRenderer = this.target.GetComponent<SpriteRenderer>();
        this._Target_Sub = target.transform.FindChild("PerfectPop");
    }

    public void setting(GameObject target, float speed)
    {
        this.speed = speed;
        this.target = target;
        this.targetRenderer = this.target.GetComponent<SpriteRenderer>();
        this._Target_Sub = target.transform.FindChild("PerfectPop");
    }
}
