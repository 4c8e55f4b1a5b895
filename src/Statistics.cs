/*
 * Holds two counters, coins collected and kill count, each starting at zero.
 */
using UnityEngine;

public class Statistics : MonoBehaviour {

	public int coinsCollected{
		get;
		set;
	}
	
	public int killCount{
		get;
		set;
	}
}
