/*
 * Serializable spawn parameters for one EnemyID, filled in from the inspector.
 */
using UnityEngine;

[System.Serializable]
public class SpawnableEnemy2
{
	public int pointValue;
	public int slotsValue;
	public int unitsLimit;
	public Vector2 pointOccurrence;
	public EnemyID codeName;
	public int spawnUnitCooldown;
}
