/*
 * Hands the inspector's enemy list to PoolingTemplate, which makes one pool per EnemyID.
 */
using UnityEngine;

public class PooledEnemies : PoolingTemplate<EnemyID>
{
    public PoolableEnemy[] enemies;

    void Start()
    {
        poolableObjects = enemies;
        base.Start();
    }
}

[System.Serializable]
public class PoolableEnemy : Poolable2<EnemyID>
{
}
