/*
 * Stored volume settings; a new instance defaults to sound 1 and music 0.5.
 */
using UnityEngine;

[System.Serializable]
public class SettingsData
{
    public float sound, music;

    public SettingsData()
    {
        sound = 1;
        music = 0.5f;
    }
}
