/// <summary>
/// Repeats PlayerProjectileID's 21 kinds with identical values 1 to 21, so an integer cast between
/// the two keeps the kind; the twentieth member is spelled donuteer here.
/// </summary>
public enum ProjectileType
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
    donuteer,
    deadlyDisco,
}
