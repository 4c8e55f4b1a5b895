/*
 * Copies the player's rotation every frame.
 */
using UnityEngine;

public class RotateWithPlayer : MonoBehaviour
{
	void Update ()
    {
        this.transform.eulerAngles = Overseer.overseer.player.transform.eulerAngles;
	}
}
