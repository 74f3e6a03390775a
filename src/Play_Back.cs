/*
 * Back key during play opens the stop screen via pushStop. The first enable leaves it armed; later
 * enables start latched until Stop_Back or Fairy_Back clears Trigger. Disabling it re-arms
 * Stop_Back.
 */
using UnityEngine;

public class Play_Back : Android_Back
{
    public Stop_Back _Stop;

    bool _FirstCheck;

    void OnEnable()
    {
        if (_FirstCheck == true)
        {
            Trigger = true;
        }
        else
        {
            Trigger = false;
            _FirstCheck = true;
        }
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        _Stop.Trigger = false;
    }

    override public void Escape()
    {
        GUIManager.GetInstance().pushStop();
    }
}
