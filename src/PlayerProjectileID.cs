/// <summary>
/// Names player projectile kinds numbered 1 to 21 in the same order, and so with the same values,
/// as ProjectileType and WeaponType; only some member spellings differ.
/// </summary>
public enum PlayerProjectileID
{
    duelingPistolProjectile = 1,
    heirloomHellgunProjectile,
    missileMajestyProjectile,
    crownOfCornsProjectile,
    razorBlazorProjectile,
    royalRayProjectile,
    squiresShotgunProjectile,
    steamStreamProjectile,
    theMinisterProjectile,
    theBowlerProjectile,
    yeOldeBzrookaProjectile,
    theMadHatterProjectile,
    sunnySideUpProjectile,
    tcmProjectile,
    justiceProjectile,
    nobleRifleProjectile,
    sireSparkProjectile,
    steamBombProjectile,
    snowballSwashbuckerProjectile,
    donuteerProjectile,
    deadlyDisco,
}
