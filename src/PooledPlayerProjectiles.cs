/*
 * Hands the player projectile list to PoolingTemplate, which makes one pool per
 * PlayerProjectileID.
 */
using UnityEngine;

public class PooledPlayerProjectiles : PoolingTemplate<PlayerProjectileID>
{
	public PoolablePlayerProjectile[] projectiles;

	void Start()
	{
		poolableObjects = projectiles;
		base.Start();
	}
}

[System.Serializable]
public class PoolablePlayerProjectile : Poolable2<PlayerProjectileID>
{

}
