/// <summary>
/// Tells the user's team from the computer's; COM is only another name for COMPUTER's value.
/// </summary>
public enum TeamType
{
    USER,
    COMPUTER,
    COM = COMPUTER
}
