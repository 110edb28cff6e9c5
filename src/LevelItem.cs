using UnityEngine;

/// <summary>
/// One level of the level mode list.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public int indexOfLevel;

    public int getStarCount()
    {
        throw new System.NotImplementedException("issue 8");
    }

    public bool isCompleteQuest_1st()
    {
        throw new System.NotImplementedException("issue 8");
    }

    public bool isCompleteQuest_2nd()
    {
        throw new System.NotImplementedException("issue 8");
    }

    public bool isCompleteQuest_3rd()
    {
        throw new System.NotImplementedException("issue 8");
    }
}
