/*
 * Gathers the child flocks and links each one to its two nearest. When maintainBalance is set it
 * balances one flock per frame in turn, and it places boids in flocks.
 */
using UnityEngine;

public class FlockingManager : MonoBehaviour
{

	[HideInInspector]
	public Flock[] flocks;
	public bool maintainBalance;

	public float maxRatio;
	public bool debug;
	int lastFlockIndex;

	readonly int flockNeighbours = 2;
	[HideInInspector]
	public int minBoidsCount = 3;
	
	void Awake ()
	{
		transform.parent = Overseer.overseer.transform;
		flocks = GetComponentsInChildren<Flock> ();


		foreach (Flock flock in flocks)
		{
			flock.FindNeighbours (flockNeighbours, this);
		}

	}

	void Update()
	{
		if (maintainBalance) {
			flocks [lastFlockIndex].BalanceCheck ();
			lastFlockIndex = (lastFlockIndex + 1) % flocks.Length;
		}
	}

	public Flock AssignToClosestFlock(Boid boid)
	{
		// Always-chasing boids get the player's flock, returned without being added to its list.
		if (boid.type ==  Boid.boidType.alwaysChasing)
			return Overseer.overseer.player.GetComponentInChildren<PlayerFlock>();

		float leastDistance = 999999f;
		Vector2 distance = Vector2.zero;
		Flock closestFlock = null;

		for (int f = 0; f < flocks.Length; f++)
		{
			distance = flocks[f].transform.position - boid.transform.position;

			if (distance.magnitude < leastDistance)
			{
				leastDistance = distance.magnitude;
				closestFlock = flocks [f];
			}
		}

		// At least one flock must exist; the nearest one gets the boid.
		closestFlock.AssignNewBoid (boid);
		return closestFlock;

	}
	

}
