/*
 * Saved progress of one skin. The parameterless constructor leaves both flags false. The asset
 * constructor sets both to true for a firstSkin asset and both to false for any other.
 */
using UnityEngine;

[System.Serializable]
public class SkinState
{
    public bool unlocked, selected;

    public SkinState()
    {
    }

    public SkinState(SkinScriptableObject skinScriptable)
    {
        if (skinScriptable.firstSkin)
        {
            selected = true;
            unlocked = true;
        }
        else
        {
            selected = false;
            unlocked = false;
        }
    }
}
