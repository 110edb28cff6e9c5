/// <summary>
/// Names six team-management views, valued 0 to 5 in declared order, with TEAM as the default zero.
/// </summary>
public enum TeamManageType
{
    TEAM,
    CLOTHE,
    ACTION,
    BALL,
    COACH,
    UPGRADE
}
