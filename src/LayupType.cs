/// <summary>
/// Layup styles; BACK to THROW follow the order of getActionAnimationName's layup animations.
/// </summary>
public enum LayupType
{
    NORMAL,
    BACK,
    EUROSTEP,
    TURNAROUND,
    THROW
}
