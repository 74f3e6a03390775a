/*
 * Toggles two children, Hand_Up and Hand_Down, so that Up shows only the first and Down only the
 * second.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{
    void Up()
    {
        transform.FindChild("Hand_Up").gameObject.SetActive(true);
        transform.FindChild("Hand_Down").gameObject.SetActive(false);
    }

    public void Down()
    {
        transform.FindChild("Hand_Up").gameObject.SetActive(false);
        transform.FindChild("Hand_Down").gameObject.SetActive(true);
    }
}
