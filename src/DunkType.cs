/// <summary>
/// Dunk moves, ordered as the min/max distance pairs in DSS.dunkArea, so keep this order.
/// </summary>
public enum DunkType
{
    NORMAL,
    TWOHAND,
    ONEHAND,
    CROSSLEG,
    TURNAROUND,
    BACK,
    CROSSLEG2,
    /// <summary>
    /// Index 7, the last one DSS.IsCanDunk checks; its band is 3.3 to 4 m.
    /// </summary>
    ONEHAND_FAR
}
