/*
 * Holds an audio source and a playing limit; Play has an empty body.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public AudioSource audioSource;
    public int playingAudioLimit;

    public void Play()
    {

    }
}
