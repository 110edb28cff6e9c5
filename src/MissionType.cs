// Values are the mission codes of the level data.
public enum MissionType
{
    SCORE,
    DUNK,
    THREE,
    PASS,
    STEAL,
    BLOCK,
    GREATSCORE,
    QUARTERSCORE
}
