/*
 * Each test sets GameData fields on the state Booted has just reset, starts the game with
 * BootToModes and clicks through with Shell commands. It then checks GameData, the UIChooseMode
 * labels and Application.loadedLevel. PlayMatch ends a match by fixing both scores and calling
 * do_over instead of playing it. A GameData.load() before a check tests what was written to the
 * prefs file, not what is held in memory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The championship from the main menu, for a user who has finished the tutorial and owns teams
/// 7 and 9 (east) and 18 (west): the modes and their locks, the brackets, the results of the
/// league matches, the cups' rewards and the reset.
/// </summary>
public class ChampionshipTest : Booted
{
	/// <summary>
	/// Expression-bodied, so each use reads UIChooseMode.instance again, including after PlayMatch
	/// has changed levels.
	/// </summary>
	UIChooseMode ui => UIChooseMode.instance;

	/// <summary>
	/// Runs after Booted has reset the statics and loaded the empty prefs file, so these values
	/// replace the loaded ones before Boot reads them.
	/// </summary>
	public ChampionshipTest()
	{
		GameData.IsFinishTutorial = true;
		GameData.IsFirstEnterLeague = false;
		GameData.CardsCount[7] = GameData.CardsCount[9] = GameData.CardsCount[18] = 1;
		UIChooseMode.willShowWidgetType = WidgetType_Mode.MODE;
		UIChooseMode.gameMode = GameMode.SHORTSEASON;
	}

	void BootToModes()
	{
		Boot();
		Run("click BTN_UIMAIN_DAILYBONUS_CLAIM\nclick BTN_UIMAIN_DAILYBONUS_BACK\nclick BTN_UIMAINMENU_CHAMPIONSHIP");
	}

	/// <summary>
	/// From the bracket, starts its match through the kit screen and ends it as the court does,
	/// then leaves the game-over and reward panels as the user does, back to the modes.
	/// </summary>
	void PlayMatch(bool win)
	{
		Run("click BTN_UICHOOSEMODE_NEXT\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 2");
		Assert.Equal(4, Application.loadedLevel);
		// The computer's 55 sits between the user's two possible scores, so win alone picks the
		// outcome: 60 beats it and 50 loses to it.
		Court.instance.teamUser.Score = win ? 60 : 50;
		Court.instance.teamComputer.Score = 55;
		Court.instance.do_over();
		Run("wait 3\nclick BTN_UIGAME_RESUME\nwait 8\nclick BTN_UIGAME_RESUME");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void LockedModesCostGemsToOpen()
	{
		BootToModes();
		// Only the first of the six modes is open at the start; the five locked ones show INFO.
		Assert.Equal(new[] { "PLAY", "INFO", "INFO", "INFO", "INFO", "INFO" }, ui.labelModeInfo.Select(l => l.text));
		Run("click BTN_UICHOOSEMODE_LONG_COST");
		Assert.Equal("20", ui.labelUnlockCost.text);
		Run("click BTN_DIALOG_YES");
		// Reloading from the prefs file shows the unlock was saved; the gem count falling to 0
		// means the 20-gem price took every gem the user had.
		GameData.load();
		Assert.True(GameData.IsUnLockMode[1]);
		Assert.Equal(0, Platform.getGemCount());
		Assert.Equal("PLAY", ui.labelModeInfo[1].text);

		Run("click BTN_UICHOOSEMODE_EAST_COST\nclick BTN_DIALOG_YES");
		Assert.False(GameData.IsUnLockMode[2]);
		Assert.Equal(0, Platform.getGemCount());
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void ChoosingAModeAndATeamShowsItsBracket()
	{
		BootToModes();
		Run("click BTN_UICHOOSEMODE_SHORT_COST");
		Assert.Equal("Bayview Comets", ui.cards_ChooseTeam[0].labelName.text);
		Run("click BTN_UICHOOSEMODE_NEXT");
		// Slots pair up as 2k and 2k+1, so user ^ 1 is the partner slot: user 5 plays slot 4, and
		// user 2 plays slot 3.
		int user = GameData.UserIndexInPlayOffs_KnockJ;
		int[] teams = GameData.PlayOffsTeam_KnockJ;
		Assert.Equal(7, teams[user]);
		Assert.Equal(8, teams.Distinct().Count());
		Assert.All(teams, t => Assert.Equal("EAST", LoadData.teamDatas[t].data_location));
		Assert.Equal(teams.Select(t => LoadData.teamDatas[t].data_name_abbr), ui.labelLeft.Select(l => l.text));
		Assert.True(ui.widgetPlayOffs.gameObject.activeInHierarchy);
		Assert.Equal(teams[user ^ 1], UIChooseTeam.indexInTeamData_Com);
	}

	[Fact]
	public void AWonMatchMovesTheBracketOn()
	{
		BootToModes();
		Run("click BTN_UICHOOSEMODE_SHORT_COST\nclick BTN_UICHOOSEMODE_NEXT");
		int user = GameData.UserIndexInPlayOffs_KnockJ;
		PlayMatch(true);
		int[] result = GameData.PlayOffsResult_KnockJ;
		Assert.Equal(1, result[user]);
		// Every other pair has played its first round out.
		Assert.All(Enumerable.Range(0, 4), pair => Assert.Equal(1, result[2 * pair] + result[2 * pair + 1]));
		Assert.True(ui.widgetPlayOffs.gameObject.activeInHierarchy);
		Assert.Equal(LoadData.teamDatas[7].data_name_abbr, ui.labelMiddle[user / 2].text);
		// The next opponent is the other winner of the user's four.
		int next = Enumerable.Range(user / 4 * 4, 4).Single(i => i / 2 != user / 2 && result[i] == 1);
		Assert.Equal(GameData.PlayOffsTeam_KnockJ[next], UIChooseTeam.indexInTeamData_Com);
	}

	[Fact]
	public void ALostMatchEndsTheSeason()
	{
		BootToModes();
		Run("click BTN_UICHOOSEMODE_SHORT_COST\nclick BTN_UICHOOSEMODE_NEXT");
		int user = GameData.UserIndexInPlayOffs_KnockJ;
		PlayMatch(false);
		Assert.Equal(1, GameData.PlayOffsResult_KnockJ[user ^ 1]);
		Assert.Equal("You are out of the SHORT SEASON. Try again!", ui.dialog.labelContent.text);
		Run("click BTN_DIALOG_YES");
		Assert.False(GameData.IsModeChooseTeam[0]);
		Assert.False(GameData.IsUnLockMode[1]);
		Assert.Equal(0, GameData.Achieve_WinLeagueCup[0]);
		Assert.True(ui.widgetChooseMode.gameObject.activeInHierarchy);
	}

	[Fact]
	public void AWonCupGivesItsRewardAndOpensTheNextMode()
	{
		// East cup final, user (slot 0) against slot 4, two wins each; the user's third wins the cup.
		GameData.IsUnLockMode[2] = true;
		GameData.IsModeChooseTeam[2] = true;
		GameData.UserIndexInPlayOffs_East = 0;
		// Slot 4 holds team 0, which is why the opponent checked after the match is 0.
		new[] { 7, 5, 3, 4, 0, 1, 2, 6 }.CopyTo(GameData.PlayOffsTeam_East, 0);
		new[] { 5, 1, 3, 0, 5, 0, 2, 1 }.CopyTo(GameData.PlayOffsResult_East, 0);
		BootToModes();
		Run("click BTN_UICHOOSEMODE_EAST_COST");
		PlayMatch(true);
		Assert.Equal(0, UIChooseTeam.indexInTeamData_Com);
		Assert.Equal("You won the EAST CUP!", ui.dialog.labelContent.text);
		// The gems are read before confirming, so the check below measures only the cup's reward
		// of 8.
		int gems = Platform.getGemCount();
		Run("click BTN_DIALOG_YES");
		// What a restart loads: the cup paid once and the bracket cleared.
		GameData.load();
		Assert.Equal(gems + 8, Platform.getGemCount());
		Assert.True(GameData.IsUnLockMode[3]);
		// Index 2 is the east mode in every per-mode array here, so labelCupCount[2] counts east
		// cups; the next mode, index 3, is the one opened.
		Assert.Equal("x1", ui.labelCupCount[2].text);
		Assert.False(GameData.IsModeChooseTeam[2]);
		Assert.Equal(new int[8], GameData.PlayOffsResult_East);
	}

	[Fact]
	public void ResetStartsTheSeasonOver()
	{
		BootToModes();
		Run("click BTN_UICHOOSEMODE_SHORT_COST\nclick BTN_UICHOOSEMODE_NEXT");
		PlayMatch(true);
		Run("click BTN_UICHOOSEMODE_RESET");
		Assert.Equal("RESET", ui.dialog.labelTitle.text);
		Run("click BTN_DIALOG_YES");
		Assert.Equal(new int[8], GameData.PlayOffsResult_KnockJ);
		Run("click BTN_UICHOOSEMODE_SHORT_COST");
		Assert.True(ui.widgetChooseTeam.gameObject.activeInHierarchy);
	}

	[Fact]
	public void OpponentsAreSevenOtherTeamsOfTheMode()
	{
		LoadData.LoadDataInResource();
		// OrderBy makes the check ignore the order the helper returns: for east team 7 the
		// opponents are exactly teams 0 to 6.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6 }, GameHelper.getParaTeam_PlayOffs(true, 7).OrderBy(t => t));
		int[] season = GameHelper.getParaTeam_LongSeason(7);
		Assert.Equal(7, season.Distinct().Count());
		Assert.DoesNotContain(7, season);
		Assert.All(season, t => Assert.True(t < 30));
		Assert.Equal(31, GameHelper.getParaTeam_Finals(30));
	}

	[Fact]
	public void TheWorldCupDrawsSevenTeamsOtherThanTheUsers()
	{
		GameData.IsUnLockMode[5] = true;
		BootToModes();
		Run("click BTN_UICHOOSEMODE_WORLD_COST\nclick BTN_UICHOOSEMODE_SELECTTEAM_LEFF");
		for (int draw = 0; draw < 5; draw++)
		{
			Run("click BTN_UICHOOSEMODE_NEXT");
			Assert.Equal(18, GameData.WorldCupTeam[GameData.UserIndexInWorldCup]);
			Assert.Equal(8, GameData.WorldCupTeam.Distinct().Count());
			Run("click BTN_UICHOOSEMODE_RESET\nclick BTN_DIALOG_YES\nclick BTN_UICHOOSEMODE_WORLD_COST");
		}
	}

	[Fact]
	public void SimulatedGamesFavourTheStrongerTeam()
	{
		// Booted seeds Random with 1, so these counts are the same on every run; the first team
		// must win 700 to 780 of 1000 games, 70 to 78 percent.
		int wins = Enumerable.Range(0, 1000).Count(i => GameHelper.SimulateNPCGameResult("B", "C", 3, 4, CardType.OFFENSE, CardType.OFFENSE));
		Assert.InRange(wins, 700, 780);
		wins = Enumerable.Range(0, 1000).Count(i => GameHelper.SimulateNPCGameResult("B", "B", 4, 4, CardType.CONTROL, CardType.OFFENSE));
		Assert.InRange(wins, 300, 400);
	}
}
