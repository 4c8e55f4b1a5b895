/*
 * Holds the game's audio sources for other code to play and publishes itself as the static
 * instance. Awake moves it under Overseer. SetMusicVolume records the level and applies it only to
 * ambientMusic.
 */
using UnityEngine;

public class SfxManager : MonoBehaviour
{
    public static SfxManager instance;
    public AudioSource coinCollected;
    public AudioSource weaponCrateCollected;
    public AudioSource ambientMusic;
    public AudioSource enemyExplosion;
    public AudioSource moniesCrateSound;
    public AudioSource giftAppearing;
    public AudioSource giftOpening;
    public float musicVolume = 0;

	private void Awake()
	{
        instance = this;
        transform.parent = Overseer.overseer.transform;	
	}

    public void SetMusicVolume(float volume)
    {
        musicVolume = volume;
        ambientMusic.volume = volume;
    }
}
