/// <summary>
/// Names the 21 weapons in the same order and values as ProjectileType, so each weapon's integer
/// matches its projectile's.
/// </summary>
public enum WeaponType
{
    duelingPistol = 1,
    heirloomHellgun,
    missileMajesty,
    crownOfCorns,
    razorBlazor,
    royalRay,
    squiresShotgun,
    steamStream,
    theMinister,
    theBowler,
    yeOldeBzrooka,
    theMadHatter,
    sunnySideUp,
    tcm,
    justice,
    nobleRifle,
    sireSpark,
    steamBomb,
    snowballSwashbucker,
    donuteer,
    deadlyDisco,
}
