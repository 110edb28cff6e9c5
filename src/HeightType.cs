/// <summary>
/// Three player size classes; Global.posHairOffest takes these as its outer index, one array each.
/// </summary>
public enum HeightType
{
    SMALL,
    NORMAL,
    BIG
}
