/*
 * A serializable record holding a user's id, photo sprite, name and score, with the score kept as
 * a string.
 */
using UnityEngine;

[System.Serializable]
public struct FBUser
{
    public string id;
    public Sprite Photo;
    public string Name;
    public string Score;
}
