using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's progress and settings. Every public static field is kept in PlayerPrefs under its
/// own name; the values written here are those of a new install. Arrays are changed in place, so
/// callers may keep them.
/// </summary>
public class GameData
{
    public static bool IsFinishTutorial = false;
    public static bool isMusicOn = true;
    public static bool isSoundOn = true;
    public static bool isNotificationOn = true;

    // Teams, by team index.
    public static int[] TeamLevel = Enumerable.Repeat(1, 32).ToArray();
    public static int[] CardsCount = new int[32];
    /// <summary>
    /// Five coaches, eight stat bonuses each.
    /// </summary>
    public static int[,] CoachAdd = new int[5, 8];
    public static bool[] IsUnlockAction = new bool[11];
    /// <summary>
    /// Kits 5 to 17 (index = kit - 5).
    /// </summary>
    public static bool[] IsUnlockClothe = new bool[13];
    /// <summary>
    /// Ball 0, the one in use on a new install, is owned from the start.
    /// </summary>
    public static bool[] IsUnlockBall = { true, false, false, false, false, false, false, false, false };
    public static int indexOfUseingBall = 0;

    // Hearts and the unlimited-energy potion; times are seconds counted from 1 January 2000.
    public static int HeartCount = 10;
    public static int TimeLackOfHeart = 0;
    public static int TimeOfBuyPhysical = 0;
    public static int indexOfBuyPhysical = 0;

    // Main menu: packages, daily and time bonus, offers and red dots.
    public static int NormalPackageCount = 0;
    public static int AdvancePackageCount = 0;
    public static int CountOpenPackage = 0;
    public static int CurrentDay = 0;
    /// <summary>
    /// The last day seen (yyyyMMdd, see Platform.isNextDayBonus), kept with CurrentDay.
    /// </summary>
    public static string BonusDay = "";
    /// <summary>
    /// year * 12 + month of the month whose daily bonus cycle runs (see Platform.isNewMonth).
    /// </summary>
    public static int CurrentMonth = 0;
    public static bool IsGetCurrentDayBonus = false;
    public static int indexOfTimeBonus = 0;
    public static bool IsTimeBonusWaitClaim = false;
    /// <summary>
    /// Seconds since the start of the year when the limited-time offer began.
    /// </summary>
    public static int TimeStartGameTimeLimit = 0;
    public static bool IsCloseLimitedTimeOffer = false;
    public static bool IsClickMoreGames = false;
    public static bool IsFirstBuyNormal = true;
    public static bool IsFirstBuyAdvance = true;
    public static bool IsFirstEnterTeam = true;
    public static bool IsFirstEnterAction = true;
    public static bool IsFirstEnterClothe = true;
    public static bool IsFirstEnterBall = true;
    public static bool IsFirstEnterShopCard = true;
    public static bool IsFirstEnterLeague = true;

    // Shop: cards left of today's ten, and where each rate's list of offered teams stands.
    public static int[] TodayCardLeft = Enumerable.Repeat(100, 10).ToArray();
    public static int indexInRateA = 0;
    public static int indexInRateB = 0;
    public static int indexInRateC = 0;
    public static int indexInRateD = 0;
    /// <summary>
    /// The day (yyyyMMdd) the offer above was last moved on.
    /// </summary>
    public static string ShopDay = "";

    // Level mode: three stars for each of the 40 levels.
    public static bool[,] LevelStars = new bool[40, 3];

    // Leagues, by GameMode 0-5. Only the first is open on a new install.
    public static bool[] IsUnLockMode = { true, false, false, false, false, false };
    public static bool[] IsModeChooseTeam = new bool[6];
    public static int UserIndexInPlayOffs_KnockJ = 0;
    public static int[] PlayOffsTeam_KnockJ = new int[8];
    public static int[] PlayOffsLevel_KnockJ = new int[8];
    public static int[] PlayOffsResult_KnockJ = new int[8];
    public static int UserIndexInPlayOffs_KnockS = 0;
    public static int[] PlayOffsTeam_KnockS = new int[8];
    public static int[] PlayOffsLevel_KnockS = new int[8];
    public static int[] PlayOffsResult_KnockS = new int[8];
    public static int UserIndexInPlayOffs_East = 0;
    public static int[] PlayOffsTeam_East = new int[8];
    public static int[] PlayOffsLevel_East = new int[8];
    public static int[] PlayOffsResult_East = new int[8];
    public static int UserIndexInPlayOffs_West = 0;
    public static int[] PlayOffsTeam_West = new int[8];
    public static int[] PlayOffsLevel_West = new int[8];
    public static int[] PlayOffsResult_West = new int[8];
    public static int[] FinalsTeam = new int[2];
    public static int[] FinalsTeam_Level = new int[2];
    public static int[] FinalsTeam_Result = new int[2];
    public static int UserIndexInWorldCup = 0;
    public static int[] WorldCupTeam = new int[8];
    public static int[] WorldCupLevel = new int[8];
    public static int[] WorldCupResult = new int[8];

    // Achievement counters.
    public static int Achieve_Win = 0;
    public static int Achieve_Score = 0;
    public static int Achieve_3Point = 0;
    public static int Achieve_Dunk = 0;
    public static int Achieve_Pass = 0;
    public static int Achieve_Steal = 0;
    public static int Achieve_Block = 0;
    public static int Achieve_Foul = 0;
    public static int Achieve_OpenPackage = 0;
    public static int Achieve_GetCoinCount = 0;
    public static int Achieve_GetGemCount = 0;
    public static int[] Achieve_WinLeagueCup = new int[6];
    /// <summary>
    /// Goals claimed (0-3) of each AchieveItem row.
    /// </summary>
    public static int[] AchieveClaimed = new int[17];

    static Dictionary<string, string> newInstall = new Dictionary<string, string>();

    static GameData()
    {
        foreach (FieldInfo f in fields())
        {
            newInstall[f.Name] = text(f.GetValue(null));
        }
        load();
    }

    static FieldInfo[] fields()
    {
        return typeof(GameData).GetFields(BindingFlags.Public | BindingFlags.Static);
    }

    /// <summary>
    /// A value as stored: arrays as their elements in row order, separated by commas.
    /// </summary>
    static string text(object value)
    {
        Array array = value as Array;
        return array == null ? value.ToString() : string.Join(",", array.Cast<object>());
    }

    /// <summary>
    /// Reads every field from PlayerPrefs; a field never saved gets its new-install value.
    /// </summary>
    public static void load()
    {
        foreach (FieldInfo f in fields())
        {
            string[] values = PlayerPrefs.GetString(f.Name, newInstall[f.Name]).Split(',');
            Array array = f.GetValue(null) as Array;
            if (array == null)
            {
                f.SetValue(null, Convert.ChangeType(values[0], f.FieldType));
                continue;
            }
            int columns = array.Rank == 1 ? array.Length : array.GetLength(1);
            for (int i = 0; i < array.Length; i++)
            {
                object v = Convert.ChangeType(values[i], f.FieldType.GetElementType());
                if (array.Rank == 1)
                    array.SetValue(v, i);
                else
                    array.SetValue(v, i / columns, i % columns);
            }
        }
    }

    /// <summary>
    /// Writes the fields that differ from what PlayerPrefs holds.
    /// </summary>
    public static void save()
    {
        foreach (FieldInfo f in fields())
        {
            string value = text(f.GetValue(null));
            if (PlayerPrefs.GetString(f.Name, newInstall[f.Name]) != value)
            {
                PlayerPrefs.SetString(f.Name, value);
            }
        }
        PlayerPrefs.Save();
    }
}
