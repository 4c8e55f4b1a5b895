/*
 * Sets this object's AudioSource volume to SfxManager's music volume on start.
 */
using UnityEngine;

public class SetVolume : MonoBehaviour {

	void Start () {
		GetComponent<AudioSource>().volume = SfxManager.instance.musicVolume;
	}
}
