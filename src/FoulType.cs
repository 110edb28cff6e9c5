/// <summary>
/// Whistled calls: CourtStateFoul sends BLOCK to free throws and OUTSIDE to an inbound at
/// Ball.pos_Out.
/// </summary>
public enum FoulType
{
    OUTSIDE,
    BACKCOURT,
    CHARGING,
    BLOCK,
    STEAL
}
