using UnityEngine;

/// <summary>
/// One level of the level mode list: its number and stars, or locked. A level is open when it is
/// the first, or its own or the previous level's first quest (the win) is done.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public int indexOfLevel;
    public UILabel labelLevel;

    void OnEnable()
    {
        // Named by its level, so the item can be clicked by name.
        name = "level" + (indexOfLevel + 1);
        labelLevel.text = "LEVEL " + (indexOfLevel + 1) + (isOpen() ? ": " + getStarCount() + "/3 stars" : ": locked");
    }

    bool isOpen()
    {
        return indexOfLevel == 0 || isCompleteQuest_1st() || GameData.LevelStars[indexOfLevel - 1, 0];
    }

    /// <summary>
    /// Chooses this level, if it is open.
    /// </summary>
    public void OnClick()
    {
        if (isOpen())
        {
            Instance<UIChooseLevel>.instance.onClickItem(indexOfLevel);
        }
    }

    public int getStarCount()
    {
        return (isCompleteQuest_1st() ? 1 : 0) + (isCompleteQuest_2nd() ? 1 : 0) + (isCompleteQuest_3rd() ? 1 : 0);
    }

    public bool isCompleteQuest_1st()
    {
        return GameData.LevelStars[indexOfLevel, 0];
    }

    public bool isCompleteQuest_2nd()
    {
        return GameData.LevelStars[indexOfLevel, 1];
    }

    public bool isCompleteQuest_3rd()
    {
        return GameData.LevelStars[indexOfLevel, 2];
    }
}
