/*
 * Tests write the saved values they need to PlayerPrefs or GameData and load them before Boot,
 * then click through UIMain with Shell commands; a GameData.load() after an action checks that the
 * result was saved. Coin counts start from 2000 plus the 200 of the day's bonus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu of a new user who has finished the tutorial, through its buttons.
/// </summary>
public class MainMenuTest : Booted
{
	UIMain ui => UIMain.instance;

	public MainMenuTest()
	{
		// Written as the string the prefs file holds and then loaded, so the flag comes in through
		// saved data rather than a field set directly.
		PlayerPrefs.SetString("IsFinishTutorial", "True");
		GameData.load();
		Platform.timeBonusTime = 0;
		UIMain.willShowWidgetType = WidgetType_Main.MAIN;
	}

	/// <summary>
	/// Claims the day's bonus the start shows and closes it.
	/// </summary>
	void BootPastBonus()
	{
		Boot();
		Run("click BTN_UIMAIN_DAILYBONUS_CLAIM\nclick BTN_UIMAIN_DAILYBONUS_BACK");
	}

	[Fact]
	public void DailyBonusAddsTheDaysRewardOnce()
	{
		Boot();
		Assert.Contains("label labelRewardCount: x 200", Shell.Execute("screen"));
		Run("click BTN_UIMAIN_DAILYBONUS_CLAIM\nclick BTN_UIMAIN_DAILYBONUS_BACK\nclick BTN_UIMAINMENU_BONUS\nclick BTN_UIMAIN_DAILYBONUS_CLAIM");
		// 2000 plus the 200 bonus counted once; the second claim through the BONUS button adds
		// nothing.
		Assert.Equal(2200, Platform.getCoinCount());
		Assert.Equal("CLAIMED", ui.labelClaim.text);
	}

	[Fact]
	public void ADayClosedUnclaimedIsOfferedAgainOnTheNextStart()
	{
		GameData.CurrentMonth = System.DateTime.Today.Year * 12 + System.DateTime.Today.Month;
		GameData.IsGetCurrentDayBonus = true;
		GameData.save();
		// The saved data marks today's bonus as taken while BonusDay is yesterday; both starts
		// must show the bonus, so leaving it unclaimed on the first start does not use it up.
		PlayerPrefs.SetString("BonusDay", System.DateTime.Today.AddDays(-1).ToString("yyyyMMdd"));
		for (int start = 0; start < 2; start++)
		{
			GameData.load();
			Boot();
			Assert.True(ui.widgetDailyBonus.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void TimeBonusIsReadyAfterFiveMinutes()
	{
		BootPastBonus();
		// After 290 seconds the bonus is not ready, so the click pays nothing; ten more seconds
		// make 300, the five minutes.
		Run("click BTN_UIMAINMENU_TIMEBONUS\nwait 290\nclick BTN_UIMAINMENU_TIMEBONUS");
		Assert.Equal(2200, Platform.getCoinCount());
		Run("wait 10\nclick BTN_UIMAINMENU_TIMEBONUS\nclick BTN_UIMAINMENU_TIMEBONUS");
		// The claim pays 100, and the label restarting at 04:59 shows that a new five-minute count
		// has begun.
		Assert.Equal(2300, Platform.getCoinCount());
		Assert.Equal("04:59", ui.labelTimeBonus.text);
		// The claim is kept: a restart does not offer the same bonus again.
		GameData.load();
		Assert.False(GameData.IsTimeBonusWaitClaim);
	}

	[Fact]
	public void PackagesBoughtAndOpenedAddTheirCards()
	{
		BootPastBonus();
		Run("click BTN_UIMAINMENU_PACKAGE\nclick BTN_UIMAINMENU_PACKAGE_BUY_NORMAL\nclick BTN_UIMAINMENU_PACKAGE_BUY_ADVANCE");
		Assert.Equal(1200, Platform.getCoinCount());
		Assert.Equal(0, Platform.getGemCount());
		// What is paid for is kept, as a restart would load it.
		GameData.load();
		Assert.Equal(2, GameData.NormalPackageCount + GameData.AdvancePackageCount);
		Run("click BTN_UIMAINMENU_PACKAGE_OPEN_NORMAL\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NEXT");
		Assert.Equal(LoadData.teamDatas[ui.card_Open2[1].indexInTeamData].data_name, ui.labelName.text);
		Run("click BTN_UIMAINMENU_PACKAGE_OPEN_SKIP\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NEXT\nclick BTN_UIMAINMENU_PACKAGE_OPEN_ADVANCE\nclick BTN_UIMAINMENU_PACKAGE_OPEN_SKIP");
		Assert.Equal(20, GameData.CardsCount.Sum());
		Assert.All(ui.card_Open2, card => Assert.True(GameData.CardsCount[card.indexInTeamData] > 0));
		Assert.Equal(0, GameData.NormalPackageCount + GameData.AdvancePackageCount);
	}

	[Fact]
	public void CardsATeamCannotUsePayCoinsInstead()
	{
		// Every one of the 32 teams is saved at level 10, so each card the normal package gives is
		// paid in coins instead, as the checks below expect.
		PlayerPrefs.SetString("TeamLevel", string.Join(",", Enumerable.Repeat(10, 32)));
		PlayerPrefs.SetString("NormalPackageCount", "1");
		GameData.load();
		BootPastBonus();
		Run("click BTN_UIMAINMENU_PACKAGE\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NORMAL\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NEXT\nclick BTN_UIMAINMENU_PACKAGE_OPEN_SKIP");
		Assert.All(GameData.CardsCount, count => Assert.Equal(0, count));
		// Each card pays packageReward_normal at the index of its team's rate in "DCBA": D is 0, C
		// is 1, B is 2 and A is 3.
		int coins = ui.card_Open2.Sum(card => Global.packageReward_normal["DCBA".IndexOf(LoadData.teamDatas[card.indexInTeamData].data_rate)]);
		Assert.Equal(2200 + coins, Platform.getCoinCount());
	}

	[Fact]
	public void BuyingWithTooLittleMoneyTakesNothing()
	{
		PlayerPrefs.SetInt("CoinCount", 799);
		BootPastBonus();
		Run("click BTN_UIMAINMENU_PACKAGE\nclick BTN_UIMAINMENU_PACKAGE_BUY_NORMAL");
		// 799 plus the 200 bonus is 999; the purchase is refused, the coins stay and the game
		// moves to level 7.
		Assert.Equal(999, Platform.getCoinCount());
		Assert.Equal(0, GameData.NormalPackageCount);
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void AReachedAchievementIsClaimedOnce()
	{
		PlayerPrefs.SetString("Achieve_Win", "1");
		GameData.load();
		BootPastBonus();
		Assert.True(ui.spriteAchievementDot.gameObject.active);
		Run("click BTN_UIMAINMENU_ARCHIEVEMENT");
		Assert.Equal(new[] { "1/1", "0/100" }, ui.achievementItems.Take(2).Select(item => item.labelProgress.text));
		// Claiming twice pays once: the second call adds no gems, and the item's next target is
		// 10.
		ui.achievementItems[0].claim();
		ui.achievementItems[0].claim();
		Assert.Equal(25, Platform.getGemCount());
		Assert.Equal("1/10", ui.achievementItems[0].labelProgress.text);
	}

	[Fact]
	public void SettingsAreKeptAfterARestart()
	{
		BootPastBonus();
		Run("click BTN_UIMAINMENU_SETTING\nclick BTN_UIMAINMENU_MUSIC\nclick BTN_UIMAINMENU_SOUND\nclick BTN_UIMAINMENU_NOTIFICATION\nclick BTN_UIMAINMENU_SETTING_BACK\nkey Escape\nclick BTN_UIMAINMENU_EXITYES");
		GameData.load();
		Boot();
		Run("click BTN_UIMAINMENU_SETTING");
		Assert.False(ui.toggleMusicTag.value || ui.toggleSoundTag.value || ui.toggleNotificationTag.value);
	}

	[Fact]
	public void MusicTurnedOffStaysOffAfterAPause()
	{
		BootPastBonus();
		Run("click BTN_UIMAINMENU_SETTING\nclick BTN_UIMAINMENU_MUSIC\ncall AudioController pause\ncall AudioController resume");
		Assert.DoesNotContain("music_main", Shell.Execute("screen"));
	}

	[Fact]
	public void EscapeAsksToExitAndNoKeepsTheMenu()
	{
		BootPastBonus();
		Run("key Escape");
		Assert.True(ui.widgetExit.gameObject.active);
		Run("click BTN_UIMAINMENU_EXITNO");
		Assert.False(ui.widgetExit.gameObject.active);
		Assert.True(ui.widgetMain.gameObject.active);
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void TheUnpaidOfferStaysUnbought()
	{
		BootPastBonus();
		// The offer's buy button takes no coins and gives no package here, and the offer stays
		// open with its button shown.
		Run("click BTN_UIMAINMENU_TIMELIMITOFFER\nclick BTN_UIMAINMENU_TIMELIMITOFFER_BUY");
		Assert.Equal(2200, Platform.getCoinCount());
		Assert.Equal(0, GameData.AdvancePackageCount);
		Assert.False(GameData.IsCloseLimitedTimeOffer);
		Assert.True(ui.btnLimitedTimeOffer.gameObject.active);
	}
}
