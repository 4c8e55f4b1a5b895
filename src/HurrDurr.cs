/*
 * Numbers enemy kinds from 1 and keys a pooled component by them.
 */
using UnityEngine;

public enum EnemyID
{
    kitowiec = 1,
    kitowiec_veteran,
    kitowiec2,
    kitowiec2_veteran,
    abra,
    kadabra,
    alakazam,
    kitowiec_armor,
    kitowiec_armor2,
    crate_bot,
    crate_bot2,
    boss_uno,
    crate_bot3,
    boss_zero,
    kitowiec_canoneer,
    kitowiec2_canoneer,
}

public class HurrDurr : PoolingTemplate<EnemyID>
{
    /// <summary>
    /// Default zero matches no enemy kind.
    /// </summary>
    public EnemyID hurr;
}
