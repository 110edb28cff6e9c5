/*
 * Checks GameData's saving and loading, spending through UICoinGroup, the heart refill and the
 * daily bonus, each on the fresh state and empty prefs file that Booted gives.
 */
using System;
using UnityEngine;
using Xunit;

public class GameDataTest : Booted
{
	static int Now()
	{
		return (DateTime.Today - new DateTime(2000, 1, 1)).Days * 24 * 3600 + DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;
	}

	[Fact]
	public void ProgressAndMoneySurviveARestart()
	{
		GameData.TeamLevel[3] = 7;
		GameData.isMusicOn = false;
		Platform.addCoinCount(500);
		GameData.save();
		GameData.TeamLevel[3] = 1;
		GameData.isMusicOn = true;
		// UseFile drops the cached values, so load reads the file as a new process would.
		PlayerPrefs.UseFile(prefsFile);
		GameData.load();
		Assert.Equal(7, GameData.TeamLevel[3]);
		Assert.False(GameData.isMusicOn);
		// 2500 is the 2000 coins a new user starts with plus the 500 added.
		Assert.Equal(2500, Platform.getCoinCount());
	}

	[Fact]
	public void CostRefusesWhenShortAndTakesWhenEnough()
	{
		GameData.IsFinishTutorial = true;
		Boot();
		Platform.addGemCount(10 - Platform.getGemCount());
		Assert.False(UICoinGroup.instance.cost(11, CoinType.GEM));
		Assert.Equal(10, Platform.getGemCount());
		Assert.True(UICoinGroup.instance.cost(10, CoinType.GEM));
		Assert.Equal(0, Platform.getGemCount());
		Assert.False(UICoinGroup.instance.cost(Platform.getCoinCount() + 1, CoinType.COIN));
	}

	[Fact]
	public void HeartsRefillOneEach900SecondsUpToTen()
	{
		GameData.IsFinishTutorial = true;
		Boot();
		UICoinGroup.instance.show();
		GameData.HeartCount = 5;
		// 1810 seconds is two full 900-second periods, so 5 becomes 7; 4500 seconds would add five
		// more, but the count stops at 10 and the timer is cleared.
		GameData.TimeLackOfHeart = Now() - 1810;
		Engine.Frame();
		Assert.Equal(7, GameData.HeartCount);
		GameData.TimeLackOfHeart = Now() - 5 * 900;
		Engine.Frame();
		Assert.Equal(10, GameData.HeartCount);
		Assert.Equal(0, GameData.TimeLackOfHeart);
	}

	[Fact]
	public void TheTeamTableHolds32Teams()
	{
		LoadData.LoadDataInResource();
		Assert.Equal(32, LoadData.teamDatas.Length);
	}

	[Fact]
	public void TheDailyBonusComesOnceADay()
	{
		GameData.BonusDay = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
		Assert.True(Platform.isNextDayBonus());
		Assert.False(Platform.isNextDayBonus());
	}
}
