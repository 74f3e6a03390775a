/*
 * A serializable pairing of a SystemLanguage with an Object reference and a list of ImageWord
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct Country
{
    public SystemLanguage CountryLanguage;
    public Object TXTFile;
    public List<ImageWord> ImageList;
}
