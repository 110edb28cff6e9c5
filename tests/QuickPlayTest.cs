using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Quick play from the main menu: team choice, kit choice and the match they start, for a user who
/// has finished the tutorial and owns teams 2 and 5 (east) and 17 (west) and kit 7.
/// </summary>
public class QuickPlayTest : Booted
{
	public QuickPlayTest()
	{
		GameData.IsFinishTutorial = true;
		GameData.CardsCount[2] = GameData.CardsCount[5] = GameData.CardsCount[17] = 1;
		GameData.IsUnlockClothe[2] = true;
		UIChooseClothe.indexOfClothe_User = 4;
		Boot();
		Run("click BTN_UIMAINMENU_QUICKPLAY");
	}

	/// <summary>
	/// The carousel arrows: changeLogoTowardRight or changeLogoTowardLeft of USER or COMPUTER.
	/// </summary>
	void Turn(string direction, string side, int times)
	{
		Run(string.Join("\n", Enumerable.Repeat("call UIChooseTeam changeLogoToward" + direction + " " + side, times)));
	}

	[Fact]
	public void QuickPlayStartsTheMatchWithTheChosenTeamsKitsAndTime()
	{
		UIChooseTeam ui = UIChooseTeam.instance;
		Assert.Equal(new[] { "MAPLE RIDGE MOOSE", "A", "RED MESA COYOTES", "A" },
			new[] { ui.labelTeamName_User.text, ui.labelTeamRate_User.text, ui.labelTeamName_Com.text, ui.labelTeamRate_Com.text });
		Turn("Right", "USER", 1);
		Run("click BTN_UICHOOSETEAM_COM_PRE_LOCATION");
		Turn("Right", "COMPUTER", 1);
		Run("wait 1");
		Assert.Equal(new[] { "COPPERFIELD FOXES", "IRONVALE FORGE" }, new[] { ui.labelTeamName_User.text, ui.labelTeamName_Com.text });

		Run("click BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_USER_NEXT_CLOTHE\nclick BTN_UICHOOSECLOTHE_8MIN");
		Assert.Equal(Global.str_clothe_name[7], UIChooseClothe.instance.labelClotheName_User.text);
		Run("click BTN_UICHOOSECLOTHE_NEXT\nwait 1.4");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(9, GameData.HeartCount);
		Run("wait 0.2");

		Court court = Court.instance;
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(new[] { 5, 7, 1, 1, 120 }, new[] { court.teamUser.indexInTeamData, court.teamUser.indexInClothe,
			court.teamComputer.indexInTeamData, court.teamComputer.indexInClothe, court.quarter_time });
	}

	[Fact]
	public void AMatchQuitFromItsPauseLeavesTimeRunningForTheNext()
	{
		Run("click BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 1.6\nclick BTN_UIGAME_PAUSE\nclick BTN_UIGAME_QUIT");
		Assert.Equal(2, Application.loadedLevel);
		Run("click BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 1.6");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void ArrowsTurnEachSideRoundItsTeams()
	{
		Turn("Right", "USER", 2);
		Assert.Equal(2, UIChooseTeam.indexInTeamData_User);
		Turn("Left", "USER", 1);
		Assert.Equal(5, UIChooseTeam.indexInTeamData_User);
		Run("click BTN_UICHOOSETEAM_USER_NEXT_LOCATION");
		Assert.Equal(17, UIChooseTeam.indexInTeamData_User);

		// The west's fifteen teams, then the two S teams, then the west's first again.
		Turn("Right", "COMPUTER", 16);
		Assert.Equal(31, UIChooseTeam.indexInTeamData_Com);
		Turn("Right", "COMPUTER", 1);
		Assert.Equal(15, UIChooseTeam.indexInTeamData_Com);
		Turn("Left", "COMPUTER", 3);
		Assert.Equal(29, UIChooseTeam.indexInTeamData_Com);
		Run("wait 1");
		Assert.Equal("SIERRA VISTA PUMAS", UIChooseTeam.instance.labelTeamName_Com.text);
	}

	[Fact]
	public void KitArrowsSkipLockedKitsAndTheTimeIsChosen()
	{
		Run("click BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_USER_NEXT_CLOTHE");
		Assert.Equal(7, UIChooseClothe.indexOfClothe_User);
		Run("click BTN_UICHOOSECLOTHE_USER_NEXT_CLOTHE");
		Assert.Equal(0, UIChooseClothe.indexOfClothe_User);
		Run("click BTN_UICHOOSECLOTHE_USER_PRE_CLOTHE");
		Assert.Equal(7, UIChooseClothe.indexOfClothe_User);
		Run("click BTN_UICHOOSECLOTHE_8MIN");
		Assert.Equal(120, UIChooseClothe.quarter_time);
		Run("click BTN_UICHOOSECLOTHE_4MIN");
		Assert.Equal(60, UIChooseClothe.quarter_time);
	}

	[Fact]
	public void WithNoHeartTheHeartsDialogOpensAndNoMatchStarts()
	{
		GameData.HeartCount = 0;
		Run("click BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 2");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(0, GameData.HeartCount);
		Assert.True(UICoinGroup.instance.isDialogShowing());
		Assert.Equal("MORE PHYSICAL POINTS REQUIRED", UICoinGroup.instance.dialog.labelTitle.text);
	}

	[Fact]
	public void BackReturnsOneStepEachTime()
	{
		Run("click BTN_UICHOOSETEAM_NEXT\nclick BTN_UICHOOSECLOTHE_BACK");
		Assert.Equal(2, Application.loadedLevel);
		Run("key Escape\nwait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}
}
