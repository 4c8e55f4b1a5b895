/*
 * Flock that follows the player. Boids that stray past abandonBoidRange are reassigned through
 * AssignToClosestFlock. One world flock is checked per frame, and if it is near, its
 * chasingOnSight boids within acquireBoidRange are taken over.
 */
using UnityEngine;

public class PlayerFlock : Flock
{
	public float abandonBoidRange;
	float abandonBoidRangePow;
	public float acquireBoidRange;
	float acquireBoidRangePow;
	
	void Awake()
	{
		// This Awake hides the base one, so the call is needed to create the boids list.
		base.Awake();
		
		abandonBoidRangePow = abandonBoidRange*abandonBoidRange;
		acquireBoidRangePow = acquireBoidRange*acquireBoidRange;
	}


	int nextFlockIndex;
	void Update ()
	{
		//Bye felicia!
		for (int b = 0; b < boids.Count; b++)
		{
		
			if ((boids[b].transform.position - transform.position).sqrMagnitude > abandonBoidRangePow)
			{

				boids[b].AssignToClosestFlock();

			}
		}
		
		//Ill take you
		Flock flock = Overseer.overseer.flockingManager.flocks [nextFlockIndex];
		nextFlockIndex = (nextFlockIndex + 1) % Overseer.overseer.flockingManager.flocks.Length;
		// The ranges are squared, so the 1.2 factor widens the flock check to about 1.1 times
		// acquireBoidRange.
		if ((flock.transform.position - transform.position).sqrMagnitude < acquireBoidRangePow*1.2f)
		{
			for (int b = 0; b < flock.boids.Count; b++)
			{
				if (flock.boids[b].type == Boid.boidType.chasingOnSight)
				{
					if ((flock.boids[b].transform.position - transform.position).sqrMagnitude < acquireBoidRangePow)
					{
						flock.boids[b].AssignToFlock(this);
					}
				}
			}	
		}
		

	}
}
