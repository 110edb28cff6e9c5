using UnityEngine;

/// <summary>
/// One quest of a level: a kind of count and the value it must reach.
/// </summary>
public class Mission
{
    public MissionType missionType;
    public int value;

    public void setMission(MissionType _missionType, int _value)
    {
        missionType = _missionType;
        value = _value;
    }

    public bool IsFinishMission(int count)
    {
        return count >= value;
    }
}
