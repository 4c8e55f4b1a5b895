/*
 * A point that boids are pulled toward, holding its member list and its nearest other flocks;
 * BalanceCheck hands boids to neighbours that hold too few.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flock : MonoBehaviour {

	public Flock[] neighbourFlocks;
	public List<Boid> boids { get; set; }

	FlockingManager fm;

	protected void Awake()
	{
		boids = new List<Boid> ();
	}

	public void FindNeighbours(int neighbours, FlockingManager flockingManager)
	{
		fm = flockingManager;
		float biggestDistance = 99999f;

		neighbourFlocks = new Flock[neighbours];
		float[] distances = new float[fm.flocks.Length];

		for (int d = 0; d < distances.Length; d++)
		{
			distances [d] = (transform.position - fm.flocks [d].transform.position).magnitude;
		}

		int[] indexes = new int[fm.flocks.Length];

		// Selection sort of all flocks by distance, with each pick marked biggestDistance so it is
		// not chosen again. The flock itself comes first at distance zero, so results start at
		// index 1: distances 0, 5, 3, 9 give order 0, 2, 1, 3 and neighbours 2 and 1.
		for (int i = 0; i < indexes.Length; i++)
		{
			float currentLeast = biggestDistance;
			int currentLeastIndex = 0;

			for (int d = 0; d < indexes.Length; d++)
			{
				if (distances [d] < currentLeast) {
					currentLeast = distances [d];
					currentLeastIndex = d;
				}
			}

			indexes [i] = currentLeastIndex;
			distances [currentLeastIndex] = biggestDistance;
		}


		//Store results.
		for (int r = 1; r < neighbours+1; r++)
		{
			neighbourFlocks [r-1] = fm.flocks [indexes [r]];
		}

	}

	public void AssignNewBoid(Boid boid)
	{
		boids.Add (boid);
	}

	void ReassignBoid(Flock newOwner)
	{
		boids [boids.Count - 1].AssignToFlock (newOwner);
		if (fm.debug)
			Debug.Log ("Reassigning boid from " + gameObject.name + " to " + newOwner.name);
	}

	public void BalanceCheck()
	{
		for (int f = 0; f < neighbourFlocks.Length; f++)
		{
			if (boids.Count > fm.minBoidsCount)
			{
				// With 9 boids, a neighbour holding 3 and maxRatio 2, 9/3 = 3 exceeds 2, so one
				// boid moves.
				if (neighbourFlocks[f].boids.Count == 0 || ((float)boids.Count / neighbourFlocks[f].boids.Count) > fm.maxRatio)
				{
					ReassignBoid(neighbourFlocks[f]);
				}
			}
		}
	}
	
}
