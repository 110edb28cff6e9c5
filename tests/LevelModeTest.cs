/*
 * Drives level mode through the shell as a player would: each test saves level 1's quest stars,
 * boots, clicks through the level list and kit choice, and checks labels, the chosen level, the
 * loaded scene and the stars in PlayerPrefs. PlayLevel1 forces the result by setting the court's
 * scores and pass count before do_over, so the quests a match meets follow the test's numbers. The
 * constructor's settings run after the base class has reset the game's static fields, and before
 * any Boot.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Level mode from the main menu: the level list, a level's quests, and the stars a match gives.
/// </summary>
public class LevelModeTest : Booted
{
	UIChooseLevel ui => UIChooseLevel.instance;

	public LevelModeTest()
	{
		GameData.IsFinishTutorial = true;
		// The user owns team 7 (east), as after the tutorial.
		GameData.CardsCount[7] = 1;
		UIChooseLevel.willShowWidgetType = WidgetType_Level.CHOOSELEVEL;
		UIChooseLevel.isEndGame = false;
	}

	/// <summary>
	/// The flags go to row 0, which is level 1, one per quest; save puts them in the prefs file
	/// before Boot.
	/// </summary>
	void BootWithStars(params bool[] level1)
	{
		for(int q = 0; q < level1.Length; q++) {
			GameData.LevelStars[0, q] = level1[q];
		}
		GameData.save();
		Boot();
	}

	/// <summary>
	/// Plays level 1 from the menu through kit choice, and ends the match with this score and count
	/// of passes the way the court ends it, up to the return to the level screen.
	/// </summary>
	void PlayLevel1(int userScore, int comScore, int passes)
	{
		// Clicking level1 picks level 1 over the screen's default choice; the three level-screen
		// NEXT clicks and the kit NEXT then reach the court, as in the kit-choice test.
		Assert.DoesNotContain("error", Run("click BTN_UIMAINMENU_LEVEL\ncall level1 OnClick\nclick BTN_UICHOOSELEVEL_NEXT\nclick BTN_UICHOOSELEVEL_NEXT\nclick BTN_UICHOOSELEVEL_NEXT\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 2"));
		Court.instance.teamUser.Score = userScore;
		Court.instance.teamComputer.Score = comScore;
		Court.instance.count_PauseData_User[(int)PauseDataType.PASSES] = passes;
		Court.instance.do_over();
		Assert.DoesNotContain("error", Run("wait 3\nclick BTN_UIGAME_RESUME\nclick BTN_UIGAME_RESUME"));
	}

	static bool[] Stars(int level)
	{
		return new[] { GameData.LevelStars[level, 0], GameData.LevelStars[level, 1], GameData.LevelStars[level, 2] };
	}

	[Fact]
	public void LevelsShowTheirStarsAndOnlyOpenedOnesCanBeChosen()
	{
		// Level 1 shows two of its three stars, level 2 is open and level 3 is locked; "x 2" is
		// the total of all stars.
		BootWithStars(true, false, true);
		Run("click BTN_UIMAINMENU_LEVEL");
		string screen = Shell.Execute("screen");
		Assert.Contains("label labelLevel: LEVEL 1: 2/3 stars", screen);
		Assert.Contains("label labelLevel: LEVEL 2: 0/3 stars", screen);
		Assert.Contains("label labelLevel: LEVEL 3: locked", screen);
		Assert.Contains("label labelStarCount: x 2", screen);
		// The first open level short of three stars is chosen.
		Assert.Equal(1, UIChooseLevel.currentSelectLevel);

		// currentSelectLevel counts from 0, so 1 here is LEVEL 2; clicking a locked level leaves
		// it as it is, and clicking level1 gives 0.
		Run("call level3 OnClick");
		Assert.Equal(1, UIChooseLevel.currentSelectLevel);
		Run("call level1 OnClick");
		Assert.Equal(0, UIChooseLevel.currentSelectLevel);
	}

	[Fact]
	public void ChosenLevelShowsItsOpponentAndQuestsFromTheTable()
	{
		BootWithStars(true);
		Run("click BTN_UIMAINMENU_LEVEL\nclick BTN_UICHOOSELEVEL_NEXT");
		// Level 2's row: team 10, GREATSCORE 1, DUNK 1, STEAL 1.
		Assert.Equal("LEVEL 2", ui.labelLevel.text);
		Assert.Equal(LoadData.teamDatas[10].data_name, ui.cardOpponent.labelName.text);
		Assert.Equal("Win by 1 points or more", ui.labelQusets[0].text);
		Assert.Equal("Make 1 dunks", ui.labelQusets[1].text);
		Assert.Equal("Make 1 steals", ui.labelQusets[2].text);
	}

	[Fact]
	public void NextLeadsThroughKitChoiceToTheMatchAgainstThatTeam()
	{
		BootWithStars(true);
		Run("click BTN_UIMAINMENU_LEVEL\nclick BTN_UICHOOSELEVEL_NEXT\nclick BTN_UICHOOSELEVEL_NEXT\nclick BTN_UICHOOSELEVEL_NEXT");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(GameMode.LEVELMODE, UIChooseMode.gameMode);
		Run("click BTN_UICHOOSECLOTHE_NEXT\nwait 2");
		Assert.Equal(4, Application.loadedLevel);
		// Team 7 is the one the constructor gave the user, and 10 is level 2's opponent.
		Assert.Equal(7, Court.instance.teamUser.indexInTeamData);
		Assert.Equal(10, Court.instance.teamComputer.indexInTeamData);
		Assert.Equal(MissionType.DUNK, Court.instance.mission2.missionType);
		Assert.Equal(MissionType.STEAL, Court.instance.mission3.missionType);
	}

	[Fact]
	public void WonMatchSavesTheStarsOfItsQuestsAndOpensTheNextLevel()
	{
		BootWithStars();
		// Level 1: win, score 20 points, make 3 passes.
		PlayLevel1(30, 10, 2);
		// The 30-10 win clears the 20-point quest, but 2 passes fall short of 3, so the stars are
		// true, true, false.
		Assert.Equal(8, Application.loadedLevel);
		Assert.Contains("textureWin", Shell.Execute("screen"));
		Assert.Equal(new[] { "sprite_achievement_star", "sprite_achievement_star", "sprite_achievement_star_gray" },
			System.Array.ConvertAll(ui.spriteStars, s => s.spriteName));
		// Reloading from the prefs file shows the stars were saved to it, not only held in memory.
		PlayerPrefs.UseFile(prefsFile);
		GameData.load();
		Assert.Equal(new[] { true, true, false }, Stars(0));

		Run("click BTN_UICHOOSELEVEL_NEXT");
		Assert.Equal("LEVEL 2", ui.labelLevel.text);
		Run("click BTN_UICHOOSELEVEL_BACK");
		Assert.Contains("label labelLevel: LEVEL 2: 0/3 stars", Shell.Execute("screen"));
	}

	[Fact]
	public void StarsAreNeverFewerThanBefore()
	{
		BootWithStars(true, false, true);
		// The 15-10 win with no passes meets only the first quest, yet the saved third star stays.
		PlayLevel1(15, 10, 0);
		Assert.Equal("LEVEL 1", ui.labelLevel.text);
		Assert.Equal(new[] { true, false, true }, Stars(0));
	}

	[Fact]
	public void LostMatchGivesNoStarsAndOpensNothing()
	{
		BootWithStars();
		// The 25-30 loss meets no quest, even with the 3 passes.
		PlayLevel1(25, 30, 3);
		Assert.Equal(new[] { false, false, false }, Stars(0));
		Assert.Contains("textureLose", Shell.Execute("screen"));
		Assert.Equal("Retry", ui.labelNext.text);
		// Level 2 stays locked because level 1 still has no star.
		Run("click BTN_UICHOOSELEVEL_BACK");
		Assert.Contains("label labelLevel: LEVEL 2: locked", Shell.Execute("screen"));
	}
}
