using System;
using Phone;
using UnityEngine;

/// <summary>
/// The game's bridge to the phone. Coins, gems and a few flags are kept in PlayerPrefs and the
/// day checks run on the date; ads, analytics, store pages, the network and billing go to the
/// phone's SDKs (stubs/Phone).
/// </summary>
public class Platform
{
    /// <summary>
    /// Set once the start-up ad has had its turn in this process.
    /// </summary>
    public static bool isFeatureViewShowed;
    /// <summary>
    /// Time.realtimeSinceStartup of the last time bonus claim; the next is ready 300 s later.
    /// </summary>
    public static float timeBonusTime;

    public static int getCoinCount()
    {
        return PlayerPrefs.GetInt("CoinCount", 2000);
    }

    public static int getGemCount()
    {
        return PlayerPrefs.GetInt("GemCount", 20);
    }

    public static void addCoinCount(int count)
    {
        PlayerPrefs.SetInt("CoinCount", getCoinCount() + count);
    }

    public static void addGemCount(int count)
    {
        PlayerPrefs.SetInt("GemCount", getGemCount() + count);
    }

    /// <summary>
    /// True when the month has changed since the daily bonus cycle began. It then sets
    /// GameData.CurrentMonth to the month before this one, as the callers count it up by one, and
    /// marks today as seen for isNextDayBonus.
    /// </summary>
    public static bool isNewMonth()
    {
        int month = DateTime.Today.Year * 12 + DateTime.Today.Month;
        if (GameData.CurrentMonth == month)
        {
            return false;
        }
        GameData.CurrentMonth = month - 1;
        isNextDayBonus();
        return true;
    }

    /// <summary>
    /// True on the first call of a day other than the day of the last call (GameData.BonusDay,
    /// saved with the day it moves to).
    /// </summary>
    public static bool isNextDayBonus()
    {
        string today = DateTime.Today.ToString("yyyyMMdd");
        if (GameData.BonusDay == today)
        {
            return false;
        }
        GameData.BonusDay = today;
        return true;
    }

    public static bool IsEnterRealGame()
    {
        return PlayerPrefs.GetInt("EnterRealGame", 0) == 1;
    }

    public static void setEnterRealGame()
    {
        PlayerPrefs.SetInt("EnterRealGame", 1);
    }

    public static bool IsShowedRate()
    {
        return PlayerPrefs.GetInt("ShowedRate", 0) == 1;
    }

    public static void setShowedRate()
    {
        PlayerPrefs.SetInt("ShowedRate", 1);
    }

    /// <summary>
    /// Set by buying any coin or gem pack but the smallest of its kind.
    /// </summary>
    public static bool getIsAdFree()
    {
        return PlayerPrefs.GetInt("AdFree", 0) == 1;
    }

    public static bool IsLowSDK()
    {
        return Device.IsLowSdk();
    }

    public static bool isNetworkAccess()
    {
        return Device.IsNetworkReachable();
    }

    /// <summary>
    /// Buys item 0-5 (coin packs), 6-11 (gem packs) or 12 (the limited-time offer). When billing
    /// says paid, the goods are added and the screen that asked is told.
    /// </summary>
    public static void callBilling(int index)
    {
        if (!Billing.Buy(index))
        {
            return;
        }
        if (index < 6)
        {
            addCoinCount(Global.shopreward_coin[index]);
        }
        else if (index < 12)
        {
            addGemCount(Global.shopreward_gem[index - 6]);
        }
        if (index % 6 > 0)
        {
            PlayerPrefs.SetInt("AdFree", 1);
        }
        if (index == 12)
        {
            // The offer: 50 cards of the starting team, 3 advance packages and 2000 coins.
            GameData.CardsCount[7] += 50;
            GameData.AdvancePackageCount += 3;
            addCoinCount(2000);
            Instance<UIMain>.instance.OnIAPSuccess();
        }
        else
        {
            Instance<UIShop>.instance.OnIAPSuccess(index);
        }
        GameData.save();
    }

    public static bool isFullScreenReady()
    {
        return Ads.IsReady();
    }

    public static bool isFullScreenShowing()
    {
        return Ads.IsShowing();
    }

    public static void showFullScreen(bool isPause)
    {
        Ads.Show(isPause);
    }

    public static void closeFullScreen()
    {
        Ads.Close();
    }

    public static void showFeatureView()
    {
        Ads.ShowFeatureView();
    }

    public static void closeFeatureView()
    {
        Ads.CloseFeatureView();
    }

    public static void hideFakeLoading()
    {
        Ads.HideLoading();
    }

    public static void moreGame()
    {
        Store.MoreGames();
    }

    public static void rate()
    {
        Store.Rate();
    }

    // Analytics events, each logged under its own name with its number (0 when it has none).
    public static void flurryTutorial(int step) { Analytics.Log("Tutorial", step); }
    public static void flurryLevel_Enter(int level) { Analytics.Log("Level_Enter", level); }
    public static void flurryLevel_Win(int level) { Analytics.Log("Level_Win", level); }
    public static void flurryLevel_Lose(int level) { Analytics.Log("Level_Lose", level); }
    public static void flurryEventQuickPlayStart() { Analytics.Log("QuickPlayStart", 0); }
    public static void flurryEventQuickPlayResult(int isLose) { Analytics.Log("QuickPlayResult", isLose); }
    public static void flurryEventLeaguePlayStart(int mode) { Analytics.Log("LeaguePlayStart", mode); }
    public static void flurryEventLeaguePlayResult(int isLose) { Analytics.Log("LeaguePlayResult", isLose); }
    public static void flurryEventPlayLeagueCount(int mode) { Analytics.Log("PlayLeagueCount", mode); }
    public static void flurryEventWinLeagueCount(int mode) { Analytics.Log("WinLeagueCount", mode); }
    public static void flurryEventUnlockLeague(int mode) { Analytics.Log("UnlockLeague", mode); }
    public static void flurryCostGemUnlockMode() { Analytics.Log("CostGemUnlockMode", 0); }
    public static void flurryEventBuyCard(int slot) { Analytics.Log("BuyCard", slot); }
    public static void flurryEventBuyPhysical(int potion) { Analytics.Log("BuyPhysical", potion); }
    public static void flurryEventIAP(int item) { Analytics.Log("IAP", item); }
    public static void flurryBuyPackage_Normal() { Analytics.Log("BuyPackage_Normal", 0); }
    public static void flurryBuyPackage_Advance() { Analytics.Log("BuyPackage_Advance", 0); }
    public static void flurryFirstBuyNormalPackage() { Analytics.Log("FirstBuyNormalPackage", 0); }
    public static void flurryFirstBuyAdvancePackage() { Analytics.Log("FirstBuyAdvancePackage", 0); }
    public static void flurryOpenPackageCount(int step) { Analytics.Log("OpenPackageCount", step); }
    public static void flurryEventTimeBonus(int count) { Analytics.Log("TimeBonus", count); }
    public static void flurryEventCoachUpgrade(int isGem) { Analytics.Log("CoachUpgrade", isGem); }
    public static void flurryEventUnlockAction(int index) { Analytics.Log("UnlockAction", index); }
    public static void flurryEventUnlockClothe(int index) { Analytics.Log("UnlockClothe", index); }
    public static void flurryEventUnlockBall(int index) { Analytics.Log("UnlockBall", index); }
    public static void flurryEventHighestLevel(int level) { Analytics.Log("HighestLevel", level); }
    public static void flurryEventHighestLevelTeam(int team) { Analytics.Log("HighestLevelTeam", team); }
}
