/*
 * Base for the back-key handlers. Update polls the Escape key and calls the subclass's Escape
 * once. After that Trigger keeps it latched until OnDisable or another handler clears it.
 */
using UnityEngine;

public abstract class Android_Back : MonoBehaviour
{
    [HideInInspector]
    public bool Trigger;

    public abstract void Escape();

    virtual protected void OnDisable()
    {
        Trigger = false;
    }

    void Update()
    {
        if (!Trigger && Input.GetKey(KeyCode.Escape))
        {
            Trigger = true;
            Escape();
        }
    }
}
