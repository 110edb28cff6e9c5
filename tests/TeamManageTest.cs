using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Team management from the main menu, for a user past the tutorial and past each page's first-visit
/// help, with 2000 coins and 20 gems. A card is clicked as NGUI would (call UICard OnClick, the
/// first card shown).
/// </summary>
public class TeamManageTest : Booted
{
	UITeamManage ui => UITeamManage.instance;

	public TeamManageTest()
	{
		GameData.IsFinishTutorial = true;
		GameData.IsFirstEnterTeam = GameData.IsFirstEnterAction = GameData.IsFirstEnterClothe = GameData.IsFirstEnterBall = false;
		UITeamManage.currentType = TeamManageType.TEAM;
		UIMain.willShowWidgetType = WidgetType_Main.MAIN;
	}

	void Open(string commands = "")
	{
		Boot();
		Run("click BTN_UIMAINMENU_TEAMMANAGE" + (commands.Length > 0 ? "\n" + commands : ""));
	}

	/// <summary>
	/// The button of slot i of the ball, kit and action lists.
	/// </summary>
	static string Slot(int i)
	{
		return ((int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_UNLOCK1 + i).ToString();
	}

	[Fact]
	public void TheTeamPageShowsTheOwnedTeamsCardsAndTheirValues()
	{
		GameData.CardsCount[0] = 3;
		GameData.CardsCount[16] = 1;
		GameData.TeamLevel[30] = 2;
		Open();
		string screen = Shell.Execute("screen");
		Assert.Contains("label labelCount_East: 1/15\nlabel labelCount_West: 1/15\nlabel labelCount_Special: 1/2", screen);
		Assert.Contains("label labelName: Harbor Gulls\nlabel labelRate: A\nlabel labelLevel: LV.1\nlabel labelCardCount: 3/2", screen);
		Assert.Contains("label labelName: Aurora Legends\nlabel labelRate: S\nlabel labelLevel: LV.2\nlabel labelCardCount: 0/4", screen);

		Run("call UICard OnClick");
		Assert.Equal(GameHelper.getData("A", 1, 0).Select(v => v.ToString()), ui.labelValues.Select(l => l.text));
		Assert.Equal("500", ui.labelCost.text);
		Assert.True(ui.player_User.gameObject.activeInHierarchy);
	}

	[Fact]
	public void AnUpgradeTakesTheCardsAndCoinsAndRaisesTheLevel()
	{
		GameData.CardsCount[0] = 3;
		Open("call UICard OnClick\nclick BTN_UITEAMMANAGE_NEXT\nwait 5");
		Assert.Equal(new[] { 2, 1, 1500 }, new[] { GameData.TeamLevel[0], GameData.CardsCount[0], Platform.getCoinCount() });
		Assert.Equal(GameHelper.getData("A", 2, 0).Select(v => v.ToString()), ui.labelValues_success.Select(l => l.text));
		Run("click BTN_UITEAMMANAGE_UPGRADE_SUCCESS_BG");
		Assert.Equal("LV.2", ui.cards[0].labelLevel.text);
	}

	[Fact]
	public void FromLevelEightAnUpgradeCostsGemsAndTheLevelReachedUnlocksActionsKitsAndBalls()
	{
		GameData.TeamLevel[0] = 8;
		GameData.CardsCount[0] = 40;
		Open("call UICard OnClick\nclick BTN_UITEAMMANAGE_NEXT");
		Assert.Equal(new[] { 9, 0, 2000, 0 }, new[] { GameData.TeamLevel[0], GameData.CardsCount[0], Platform.getCoinCount(), Platform.getGemCount() });
		// Actions at levels 2, 3, 9, 10; kits at 2, 4, 6, 8, 10; balls at 1, 5, 9.
		Assert.Equal(new[] { true, true, true, false, false }, GameData.IsUnlockAction.Take(5));
		Assert.Equal(new[] { true, true, true, true, false, false }, GameData.IsUnlockClothe.Take(6));
		Assert.Equal(new[] { true, true, true, false }, GameData.IsUnlockBall.Take(4));
		Run("click BTN_UITEAMMANAGE_UPGRADE_SUCCESS_BG\nclick BTN_UITEAMMANAGE_MOVE");
		Assert.Equal(new[] { "OWNED", "OWNED", "OWNED", "LEVEL 10 TO UNLOCK" }, ui.labelBallBtns.Take(4).Select(l => l.text));
	}

	[Theory]
	[InlineData(1, 2000)]
	[InlineData(3, 499)]
	public void TooFewCardsOrCoinsRefuseTheUpgradeAndTakeNothing(int cards, int coins)
	{
		GameData.CardsCount[0] = cards;
		PlayerPrefs.SetInt("CoinCount", coins);
		Open("call UICard OnClick\nclick BTN_UITEAMMANAGE_NEXT");
		Assert.Equal(new[] { 1, cards, coins }, new[] { GameData.TeamLevel[0], GameData.CardsCount[0], Platform.getCoinCount() });
		// Too few cards offers to make them of other cards; too few coins leads to the shop.
		Assert.Equal(cards < 2 ? 6 : 7, Application.loadedLevel);
		Assert.Equal(cards < 2, ui != null && ui.dialog.gameObject.activeInHierarchy);
	}

	[Fact]
	public void MissingCardsAreMadeOfOtherCards()
	{
		GameData.CardsCount[0] = 1;
		GameData.CardsCount[7] = 6;
		// Team 0 is rated A: five other cards make one of its cards.
		Open("call UICard OnClick\nclick BTN_UITEAMMANAGE_NEXT\nclick BTN_DIALOG_YES");
		Assert.False(ui.cards[0].gameObject.activeInHierarchy);
		Run(string.Join("\n", Enumerable.Repeat("call UICard OnClick", 6)));
		Assert.Equal("5/5", ui.labelCombineCount.text);
		Run("click BTN_UITEAMMANAGE_NEXT");
		Assert.Equal(new[] { 2, 0, 1, 1500 }, new[] { GameData.TeamLevel[0], GameData.CardsCount[0], GameData.CardsCount[7], Platform.getCoinCount() });
	}

	[Fact]
	public void ACoachUpgradeRaisesThatPlayersValuesForItsCost()
	{
		GameData.CardsCount[0] = 1;
		Open("click BTN_UITEAMMANAGE_COACH\nclick " + (int)(ButtonID.BTN_UITEAMMANAGE_COACH_AB1 + 2) + "\nwait 3");
		int[] coach = Enumerable.Range(0, 8).Select(i => GameData.CoachAdd[1, i]).ToArray();
		Assert.Equal(1700, Platform.getCoinCount());
		Assert.True(coach.Sum() > 0);
		Assert.Equal(0, GameData.CoachAdd.Cast<int>().Sum() - coach.Sum());
		Assert.Equal(coach.Select(v => v.ToString()), ui.labelAbility2.Select(l => l.text));

		Run("click BTN_UITEAMMANAGE_TEAM\ncall UICard OnClick\nclick " + (int)(ButtonID.BTN_UITEAMMANAGE_BTN_NUM1 + 1));
		Assert.Equal(coach.Select(v => "+" + v), ui.labelValues_coach.Select(l => l.text));
	}

	[Fact]
	public void TheUpgradePageOpensOnTheStarPlayerWithHisCoachValues()
	{
		// Team 1's star is its second player.
		GameData.CardsCount[1] = 1;
		GameData.CoachAdd[1, 0] = 5;
		Open("call UICard OnClick");
		Assert.Equal(Color.white, ui.spriteNums[1].color);
		Assert.Equal("+5", ui.labelValues_coach[0].text);
	}

	[Fact]
	public void ABallAndAKitUnlockedForTheirPriceAreChosenAndUsedInTheNextMatch()
	{
		GameData.CardsCount[0] = 1;
		UIChooseClothe.indexOfClothe_User = 4;
		Open("click BTN_UITEAMMANAGE_BALL\nclick " + Slot(3) + "\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NEXT\nclick " + Slot(3));
		Assert.Equal(new[] { 1000, 3 }, new[] { Platform.getCoinCount(), GameData.indexOfUseingBall });
		Assert.Equal("EQUIPED", ui.labelBallBtns[3].text);
		// Kit slot 5 is kit 10.
		Run("click BTN_UITEAMMANAGE_CLOTHE\nclick " + Slot(5) + "\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NEXT");
		Assert.Equal(0, Platform.getCoinCount());
		Assert.Equal("OWNED", ui.labelBallBtns[5].text);

		Run("click BTN_UITEAMMANAGE_BACK\nclick BTN_UIMAINMENU_QUICKPLAY\nclick BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_USER_NEXT_CLOTHE\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 1.6");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(10, Court.instance.teamUser.indexInClothe);
		Assert.Equal("Ball/3", Ball.instance.renderer.material.mainTexture.name);
	}

	[Fact]
	public void AnActionUnlockedForItsPriceIsOwned()
	{
		GameData.CardsCount[0] = 1;
		Open("click BTN_UITEAMMANAGE_MOVE\nclick " + Slot(1) + "\nclick " + Slot(4) + "\nclick BTN_UIMAINMENU_PACKAGE_OPEN_NEXT");
		// Slot 1 comes with level 3 only; slot 4 costs 2000 coins.
		Assert.Equal(new[] { false, true }, new[] { GameData.IsUnlockAction[1], GameData.IsUnlockAction[4] });
		Assert.Equal(0, Platform.getCoinCount());
		Assert.Equal("OWNED", ui.labelBallBtns[4].text);
	}

	[Fact]
	public void BackReturnsToTheMainMenu()
	{
		GameData.CardsCount[0] = 1;
		Open("click BTN_UITEAMMANAGE_BACK");
		Assert.Equal(1, Application.loadedLevel);
	}
}
