/// <summary>
/// Names player skins, numbered from 1 so zero names none.
/// </summary>
public enum SkinID
{
    baronDeBasic = 1,
    countCopper,
    kingArthur,
    blueSuedeKing,
    commanderSteel,
    lordVonZinc,
    ladyRex,
    marquiseMercury,
    viceroyVan,
    chevalierChrome,
}
