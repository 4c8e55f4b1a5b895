/*
 * Steers a 2D rigidbody as one member of a flock. Each Update adds random jitter, a pull toward
 * the assigned flock's position (or away from the origin once the player is dead), a push away
 * from close flock mates and a push off the area near the origin, then clamps the result and eases
 * it into the rigidbody's velocity. A flock must be assigned through AssignToClosestFlock or
 * AssignToFlock before the first Update, since the force step reads it.
 */
using UnityEngine;

public class Boid : MonoBehaviour {

	[Header ("Cfg")]
	public float randomForcePower, cohesionRate, cohesionRange;
	public float separationRate, separationRange;
	public float minSpeed, maxSpeed, agility;
	public enum boidType {alwaysChasing = 1, chasingOnSight = 2, notChasing = 3};
	public boidType type;



	//To see how these 2 interact.
	public Vector2 FUCKINGVELOCITY;

	Vector2 velocity;
	Flock flock;

	Rigidbody2D rb2d;


	public Vector2 _newForces;
	public Vector2 _cohesionForce;
	public Vector2 _separationForce;
	public float hue;

	void Awake(){
		rb2d = GetComponent<Rigidbody2D>();
	}

	void Update () {
		FUCKINGVELOCITY = rb2d.velocity;


		Vector2 newVelocity = velocity;
		newVelocity+=CalculateNewForces ();

		// The clamp is chosen from the speed held before this frame's forces are added, and it
		// rescales the new velocity to exactly minSpeed or maxSpeed.
		float currentSpeed = velocity.magnitude;


		if (currentSpeed < minSpeed)
			newVelocity = newVelocity.normalized * minSpeed;
		else if (currentSpeed > maxSpeed)
			newVelocity = newVelocity.normalized * maxSpeed;
		
		// Vector2.Lerp clamps its factor to 0..1, so an agility of 5 at 60 frames per second moves
		// about 8% of the way each frame.
		velocity = Vector2.Lerp (velocity, newVelocity, agility * Time.deltaTime);
		rb2d.velocity = velocity;
	}

	//Balanced mess of forces to simulate swarm behaviour. Cleaned up but still takes lots of distance variables into account (<distance passages).
	Vector2 CalculateNewForces(){

		//global randomizer to fuck up whole flock and simulate some level of AI.
		Vector2 newForces = new Vector2 (Random.Range(-randomForcePower, randomForcePower), Random.Range(-randomForcePower, randomForcePower));

		//Group stays "close".
		Vector2 cohesionForce;
		Vector2 distance;

		bool targetPlayer = Overseer.overseer.playerStatus.alive;

		if (targetPlayer)
		    distance = flock.transform.position - transform.position;
		else
		{
			// With no player alive the vector is the boid's own position, so cohesion pushes it
			// away from the origin until it passes disableRange on either axis and is deactivated.
			distance = transform.position;

			if (Mathf.Abs(transform.position.x) > disableRange || Mathf.Abs (transform.position.y) > disableRange)
			{
				gameObject.SetActive(false);
			}
		}
		float dist_mag = distance.magnitude;

		// The pull only starts beyond cohesionRange and grows with distance squared: offset (6,8),
		// range 4 and rate 0.1 give 6 × (6,8) × 0.1 = (3.6,4.8).
		cohesionForce = Mathf.Max(0,dist_mag - cohesionRange) * distance * cohesionRate;
		newForces += cohesionForce;



		//Group doesn't stack together - needs space for individuals.
		Vector2 separationForce = Vector2.zero; //Only counts non zero numbers!
		int separationAmount = 0;
		for (int f = 0; f < flock.boids.Count; f++) {
			distance = transform.position - flock.boids [f].transform.position;

			if (distance.magnitude < separationRange)
			{
				// Closer mates push harder: with range 2 an offset of (1,0) adds (1,0) × 1. A mate
				// at zero offset adds nothing but still counts toward the average.
				separationForce += distance * (separationRange - distance.magnitude);
				separationAmount++;
			}

		}
		if (separationAmount > 0)
		{
			separationForce /= separationAmount;
			newForces += separationForce * separationRate; 
		}

		distance = transform.position;
		// Within 17 units of the origin the push is outward; at (10,0) it adds 2 × (10,0) × 7 =
		// (140,0).
		if (transform.position.magnitude < avoidPlanetRange)
		{
			newForces += avoidPlanetRate * distance * (avoidPlanetRange-distance.magnitude);
		}

		_cohesionForce = cohesionForce;
		_newForces = newForces;
		_separationForce = separationForce;
		hue = separationAmount;

		return newForces;

	}


	//--------------------------
	private float avoidPlanetRange = 17;
	private float avoidPlanetRate = 2f;

	private float disableRange = 100f;

	//-----------------FLOCKING

	public void AssignToClosestFlock()
	{
		if (flock)
			flock.boids.Remove (this);

		flock = Overseer.overseer.flockingManager.AssignToClosestFlock (this);
	}

	public void AssignToFlock (Flock newFlock)
	{
		if (flock)
			flock.boids.Remove (this);
		
		newFlock.boids.Add (this);
		flock = newFlock;
		
	}

	public void Deactivate()
	{
	if (flock)
			flock.boids.Remove (this);
	}

}
