/*
 * Routes GetObject to the pool for the ID's type, picking the overload by EnemyID,
 * EnemyProjectileID or PlayerProjectileID. Awake takes the three pool components from this same
 * object and publishes the static instance. Pool2 constructors use that instance as the parent for
 * their containers.
 */
using UnityEngine;

public class PoolingMaster : MonoBehaviour
{
    public static PoolingMaster instance;

    private PooledEnemies enemiesPool;
    private PooledEnemyProjectiles enemyProjectilesPool;
    private PooledPlayerProjectiles playerProjectilesPool;

    void Awake()
    {
        instance = this;
        enemiesPool = GetComponent<PooledEnemies>();
        enemyProjectilesPool = GetComponent<PooledEnemyProjectiles>();
        playerProjectilesPool = GetComponent<PooledPlayerProjectiles>();
    }

    public Transform GetObject(EnemyID id)
    {
        return enemiesPool.GetObject(id);
    }

    public Transform GetObject(EnemyProjectileID id)
    {
        return enemyProjectilesPool.GetObject(id);
    }

    public Transform GetObject(PlayerProjectileID id)
    {
        return playerProjectilesPool.GetObject(id);
    }
}
