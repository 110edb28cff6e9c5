using UnityEngine;
using Xunit;

public class MatchTest : Booted
{
	Court court;

	void StartMatch()
	{
		GameData.IsFinishTutorial = true;
		Boot();
		UIChooseMode.gameMode = GameMode.QUICKPLAY;
		Application.LoadLevel(4);
		Engine.Frame();
		court = Court.instance;
	}

	bool IsOver()
	{
		return court.isInState(CourtStateOver.getInstance());
	}

	[Fact]
	public void AMatchWithNoInputEndsWithAWinnerAndItsReward()
	{
		StartMatch();
		for(int i = 0; i < 120 && !IsOver(); i++) {
			Engine.Run(10);
		}
		Assert.True(IsOver());
		Assert.NotEqual(court.teamUser.Score, court.teamComputer.Score);
		Assert.Equal(court.teamUser.Score > court.teamComputer.Score, Court.isUserWin);
		Engine.Run(3);
		int coins = Platform.getCoinCount();
		Run("click BTN_UIGAME_RESUME\nwait 3");
		int[] rewards = Court.isUserWin ? Global.reward_gameResult_win : Global.reward_gameResult_lose;
		Assert.True(Platform.getCoinCount() >= coins + rewards[(int)GameMode.QUICKPLAY]);
		Assert.Empty(Engine.Errors);
	}
}
