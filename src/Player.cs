/*
 * Collects the player's sibling components in Awake so other scripts can reach them through one
 * object. StartGame enables movement, and FirstCrateCollected enables shooting.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	// Components
	public PlayerShooting pShooting {get;set;}
	public PlayerParticles particles {get;set;}
	public PlayerController controller {get;set;}

	public Transform sight;
	public Transform body; 
	public Transform screenCenter;
	public PlayerStatus status;

	void Awake ()
	{
		pShooting = GetComponent<PlayerShooting>();
		particles = GetComponent<PlayerParticles>();
		controller = GetComponent<PlayerController>();
		// This overwrites whatever was assigned to the public status field with the PlayerStatus
		// on this object.
		status = GetComponent<PlayerStatus>();
	}

	public void StartGame ()
	{
		controller.enabled = true;
	}

	public void FirstCrateCollected ()
	{
		pShooting.enabled = true;
	}
}
