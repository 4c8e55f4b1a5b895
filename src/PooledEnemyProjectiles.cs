/*
 * Hands the inspector's enemy projectile list to PoolingTemplate, which makes one pool per
 * EnemyProjectileID.
 */
using UnityEngine;

public class PooledEnemyProjectiles : PoolingTemplate<EnemyProjectileID>
{
    public PoolableEnemyProjectile[] projectiles;

    void Start()
    {
        poolableObjects = projectiles;
        base.Start();
    }
}

[System.Serializable]
public class PoolableEnemyProjectile : Poolable2<EnemyProjectileID>
{

}
