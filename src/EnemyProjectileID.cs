/// <summary>
/// Names enemy projectile kinds, numbered from 1 so zero names none.
/// </summary>
public enum EnemyProjectileID
{
    kitowiecProjectile = 1,
    kitowiec2Projectile,
    abraProjectile,
    large2Projectile,
    large1Projectile,
}
