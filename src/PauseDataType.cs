// Index into Court.count_PauseData_*; slot 0 counts shots taken, 7 rebounds.
public enum PauseDataType
{
    SHOTS,
    FIELDGOALS,
    THREEPOINTS,
    SLAMDUNKS,
    PASSES,
    STEALS,
    BLOCKS,
    REBOUNDS
}
