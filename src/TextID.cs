/// <summary>
/// Names text kinds, numbered from 1 so zero names none.
/// </summary>
public enum TextID
{
    score = 1,
    weaponChange,
    multiKill,
}
