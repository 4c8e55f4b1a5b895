/*
 * Adds boss-body behaviour to EnemyStatus: each time it is enabled, every BossWeaponStatus part
 * cached from its children in Awake is re-enabled after the base setup.
 */
using UnityEngine;

public class BossBodyStatus : EnemyStatus
{
    private BossWeaponStatus[] bodyParts;

    protected void Awake()
    {
        base.Awake();
        bodyParts = GetComponentsInChildren<BossWeaponStatus>();
    }

    protected void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].EnablePart();
        }
    }
}
