// Also the index of a player's spot in Global's position tables.
public enum PlayerType
{
    POINTGUARD,
    SHOOTINGGUARD,
    SMALLFORWARD,
    POWERFORWARD,
    CENTER
}
