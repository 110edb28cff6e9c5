/// <summary>
/// Side of the basket a team attacks; LEFT means negative z is its attacking half.
/// </summary>
public enum OffenseDirection
{
    LEFT,
    RIGHT
}
