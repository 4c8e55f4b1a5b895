/*
 * Holds the shooting flag that weapons read. Any touch sets it each frame, broadcast messages can
 * also set it, and Death stops updates and clears it. GetShootingVector returns the unit direction
 * from the body to the sight.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour {

	Transform playerBody;
	Transform playerSight;

	public bool shooting {get;set;}

	void Awake ()
	{
		shooting = false;
	}

	void Start ()
	{
		playerBody = Overseer.overseer.player.body;
		playerSight = Overseer.overseer.player.sight;
	}

	void Update ()
	{
		// While enabled, Update overwrites the flag every frame, so a StartShooting or
		// StopShooting message lasts only until the next Update.
		if (Input.touchCount > 0) shooting = true;
		else shooting = false;
	}

	//BROADCAST MESSAGES
	
	void StartShooting ()
	{
		shooting = true;
	}

	void StopShooting ()
	{
		shooting = false;
	}

	public Vector2 GetShootingVector ()
	{
		return (playerSight.position - playerBody.position).normalized;
	}

	public void Death ()
	{
		enabled = false;
		shooting = false;
	}
}
