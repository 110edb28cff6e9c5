using System.Linq;
using UnityEngine;

/// <summary>
/// One row of the achievement list: a GameData counter against the next of its three goals, whose
/// cash is claimed with the row's button.
/// </summary>
public class AchieveItem : MonoBehaviour
{
    /// <summary>
    /// Set by init when this achievement has a reward waiting.
    /// </summary>
    public static bool isNeedClaim;
    /// <summary>
    /// The row's achievement: 0-10 the counters in names' order, 11-16 the league cups.
    /// </summary>
    public int index;
    public UILabel labelName;
    public UILabel labelProgress;
    public UISprite btnClaim;

    static string[] names = new[] { "WIN GAMES", "SCORE POINTS", "MAKE THREE-POINTERS", "MAKE DUNKS", "MAKE PASSES", "MAKE STEALS",
        "MAKE BLOCKS", "COMMIT FOULS", "OPEN PACKAGES", "EARN COINS", "EARN CASH" }.Concat(Global.str_leagueName.Select(s => "WIN THE " + s)).ToArray();
    /// <summary>
    /// The first goal of each row; the second and third are 10 and 50 times it.
    /// </summary>
    static int[] firstGoal = { 1, 100, 10, 10, 50, 10, 10, 10, 1, 10000, 100, 1, 1, 1, 1, 1, 1 };
    static int[] goalTimes = { 1, 10, 50 };
    /// <summary>
    /// Cash for the first, second and third goal.
    /// </summary>
    static int[] reward = { 5, 10, 20 };

    void OnEnable()
    {
        init();
    }

    int count()
    {
        int[] counts = { GameData.Achieve_Win, GameData.Achieve_Score, GameData.Achieve_3Point, GameData.Achieve_Dunk, GameData.Achieve_Pass,
            GameData.Achieve_Steal, GameData.Achieve_Block, GameData.Achieve_Foul, GameData.Achieve_OpenPackage, GameData.Achieve_GetCoinCount,
            GameData.Achieve_GetGemCount };
        return index < counts.Length ? counts[index] : GameData.Achieve_WinLeagueCup[index - counts.Length];
    }

    bool isReached()
    {
        return GameData.AchieveClaimed[index] < 3 && count() >= firstGoal[index] * goalTimes[GameData.AchieveClaimed[index]];
    }

    public void init()
    {
        labelName.text = names[index];
        labelProgress.text = GameData.AchieveClaimed[index] == 3 ? "DONE" : count() + "/" + firstGoal[index] * goalTimes[GameData.AchieveClaimed[index]];
        btnClaim.gameObject.SetActiveRecursively(isReached());
        if (isReached())
        {
            isNeedClaim = true;
        }
    }

    /// <summary>
    /// The claim button: pays the reached goal's cash and moves the row to its next goal.
    /// </summary>
    public void claim()
    {
        if (!isReached())
        {
            return;
        }
        Instance<UICoinGroup>.instance.reward(reward[GameData.AchieveClaimed[index]++], CoinType.GEM);
        Instance<AudioController>.instance.play(AudioType.Sound_achievestar);
        init();
    }
}
