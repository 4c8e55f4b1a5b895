/*
 * Design-time skin definition; firstSkin decides whether its default state starts unlocked and
 * selected.
 */
using UnityEngine;

public class SkinScriptableObject : ScriptableObject
{
    public bool firstSkin;
    public SkinID skinID;
    public string skinName;
    public string description;
    public Sprite skinImage;
    public GameObject prefab;
}
