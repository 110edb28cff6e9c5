/// <summary>
/// The four shop categories: coins, gems, physical and team.
/// </summary>
public enum ShopType
{
    COINS,
    GEMS,
    PHYSICAL,
    TEAM
}
