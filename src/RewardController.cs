using UnityEngine;

public class RewardController : MonoBehaviour {

	float rewardTimer;
	public float timeBetweenRewards;
	public GameObject[] cratePrefab;

	void Awake ()
	{
		transform.parent = Overseer.overseer.transform;
	}

	// Checks if reward should be spawned
	public GameObject RewardSpawnCheck (bool forceReward)
	{
		GameObject obj = null;
		// forceReward skips the timer, and the timer restarts in both cases.
		if (Time.time > rewardTimer || forceReward)
		{
			// The integer Range excludes its maximum, so every prefab index is possible.
			obj = cratePrefab[UnityEngine.Random.Range(0, cratePrefab.Length)];	// Drop a random reward! :D
			rewardTimer = Time.time + timeBetweenRewards;
		}
		return obj;
	}
}
