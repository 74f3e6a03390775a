/*
 * Moves an arm tip out to a world point and back. Run lerps the world position toward the target,
 * and on arrival Stop detaches the arm so it stays put while the body moves. BackRun reattaches it
 * and lerps the local position back to the spot recorded in Start, three times faster. Both phases
 * share _TimeCount and call their optional callback when done.
 */
using UnityEngine;

public class RoboArmMove : MonoBehaviour
{

    public float _Speed;
    private float _TimeCount = 0f;
    private Transform _StartParent;
    private Vector3 _StartLocalPosition;
    private bool _RunTrigger = false;
    private Vector3 _StartPosition;
    private Vector3 _EndPosition;
    private RunEndEvent _RunEndEvent;
    private bool _BackRunTrigger = false;
    private Vector3 _BackLocalPosition;
    private BackRunEndEvent _BackRunEndEvent;

    void Start()
    {
        _StartParent = transform.parent;
        _StartLocalPosition = transform.localPosition;
    }

    void Update()
    {
        if (_RunTrigger == true)
        {
            // Progress runs from 0 to 1 over 1/_Speed seconds; for example, _Speed 2 takes 0.5 s.
            // Lerp clamps the last frame's overshoot to the target.
            _TimeCount += Time.deltaTime * _Speed;
            transform.position = Vector3.Lerp(_StartPosition, _EndPosition, _TimeCount);
            if (_TimeCount >= 1.0f)
            {
                // Stop clears the trigger before the callback, so a callback that calls Run again
                // keeps its new run.
                Stop();
                if (_RunEndEvent != null)
                {
                    _RunEndEvent();
                }
            }
        }
        if (_BackRunTrigger == true)
        {
            // The return takes a third of the outbound time.
            _TimeCount += Time.deltaTime * _Speed * 3;
            transform.localPosition = Vector3.Lerp(_BackLocalPosition, _StartLocalPosition, _TimeCount);
            if (_TimeCount >= 1.0f)
            {
                BackStop();
                if (_BackRunEndEvent != null)
                {
                    _BackRunEndEvent();
                }
            }
        }
    }

    public delegate void RunEndEvent();
    public delegate void BackRunEndEvent();

    public void Run(Vector2 position, RunEndEvent endEvent)
    {
        _StartPosition = transform.position;
        _EndPosition = new Vector3(position.x, position.y, transform.position.z);
        _TimeCount = 0f;
        _RunEndEvent = endEvent;
        _RunTrigger = true;
    }

    public void Stop()
    {
        // Detached so the arm keeps its world spot while its former parent moves.
        transform.SetParent(null);
        _RunTrigger = false;
    }

    public void BackRun(BackRunEndEvent backEndEvent)
    {
        // SetParent keeps the world position, so the return starts from wherever the arm now sits
        // in the parent's local space.
        transform.SetParent(_StartParent);
        _BackLocalPosition = transform.localPosition;
        _TimeCount = 0f;
        _BackRunEndEvent = backEndEvent;
        _BackRunTrigger = true;
    }

    public void BackStop()
    {
        _BackRunTrigger = false;
    }

}
