using System.Linq;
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

	bool In(State<Court> state)
	{
		return court.isInState(state);
	}

	/// <summary>
	/// Runs frames until the condition holds or the seconds have passed.
	/// </summary>
	bool Until(System.Func<bool> condition, float seconds)
	{
		for(float t = 0; t < seconds && !condition(); t += Time.deltaTime) {
			Engine.Frame();
		}
		return condition();
	}

	/// <summary>
	/// Waits in play for the user's controlled player to stand with the ball, the buttons free.
	/// </summary>
	Player UserBall()
	{
		Player player = null;
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()) && (player = court.teamUser.player_control).isBallInHand()
			&& player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) && !UIGame.instance.isLockShootBtn, 120));
		return player;
	}

	/// <summary>
	/// Waits in play for the computer's ball carrier.
	/// </summary>
	Player ComputerBall()
	{
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()) && court.teamComputer.IsAnyOneControlBall(), 120));
		return court.teamComputer.getPlayer_ControlBall();
	}

	/// <summary>
	/// The whistle, then the other team's inbound from under the basket it defends, or from where
	/// the ball went out.
	/// </summary>
	void AssertFoulGivesBall(FoulType foul, TeamType offense, string userEvent)
	{
		Assert.True(Until(() => In(CourtStateFoul.getInstance()), 20));
		Assert.Equal(foul, court.foulType);
		Assert.Equal(userEvent, UIGame.instance.labelEvent_User.text);
		Assert.True(Until(() => In(CourtStateBaseLine.getInstance()), 2));
		Assert.Equal(offense, court.teamType_WillOffense);
		Assert.Equal(foul == FoulType.OUTSIDE ? Ball.instance.pos_Out : offense == TeamType.USER ? Global.posBaseLineLeft : Global.posBaseLineRight, court.posBaseLine);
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

	[Theory]
	[InlineData(9f, 2)]
	[InlineData(5f, 3)]
	public void AUsersShotScoresThroughTheBasketTwoOrThreeFromBeyondTheArc(float z, int points)
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		// Sure shots: only a block stops one. The user attacks the right basket (z 12.6).
		court.teamUserData[1] = court.teamUserData[2] = 1000;
		for(int i = 0; i < 5 && court.teamUser.Score == 0; i++) {
			UserBall().setPositon(new Vector3(1, 0, z));
			Run("click BTN_UIGAME_SHOOT");
			Until(() => !Ball.instance.isInState(BallState_Shoot.getInstance()), 5);
		}
		Assert.Equal(points, court.teamUser.Score);
		Assert.True(Ball.instance.isMeetScoreCondition);
		Assert.Equal(points.ToString(), court.labelTeamUserScore.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASecondShootTapDuringTheUsersOwnShotLeavesPlayToGoOn()
	{
		StartMatch();
		Random.InitState(2);
		court.quarter_timeRemaining = 600;
		// Sure shots; a block by the user always fails and is a foul.
		court.teamUserData[1] = court.teamUserData[2] = 1000;
		court.teamUserData[5] = -1000;
		court.teamComData[7] = 1000;
		Player player = UserBall();
		player.setPositon(new Vector3(1, 0, 5));
		player.paraPlayer.setPositon(new Vector3(1, 0, 0));
		Run("click BTN_UIGAME_SHOOT");
		Assert.True(Until(() => player.isInState(PlayerStateBehavior_Idle.getInstance()) || player.isInState(PlayerStateBehavior_Run.getInstance()), 3));
		Run("click BTN_UIGAME_SHOOT");
		Assert.True(Until(() => court.teamUser.Score == 3, 3));
		Assert.True(Until(() => In(CourtStateBaseLine.getInstance()), 5));
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()) && court.teamComputer.IsAnyOneControlBall(), 30));
	}

	[Theory]
	[InlineData(9f, 2)]
	[InlineData(5f, 3)]
	public void AFoulOnAShotGivesTheShooterFreeThrowsWorthOneEach(float z, int throws)
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		// The marker never blocks and always fouls; the shot misses.
		court.teamComData[5] = 0;
		court.teamUserData[7] = 1000;
		court.teamUserData[1] = court.teamUserData[2] = -1000;
		for(int i = 0; i < 10 && !In(CourtStateFreeThrow.getInstance()); i++) {
			Player player = UserBall();
			player.setPositon(new Vector3(0, 0, z));
			player.paraPlayer.setPositon(new Vector3(0, 0, z + 1));
			Run("click BTN_UIGAME_SHOOT");
			Until(() => In(CourtStateFreeThrow.getInstance()), 3);
		}
		Assert.Equal(throws, court.count_FreeThrow);
		// Once the fouled shot is down, sure free throws, each shot with the button when the referee
		// has handed over the ball.
		Until(() => !Ball.instance.isInState(BallState_Shoot.getInstance()), 5);
		court.teamUserData[1] = 1000;
		for(int i = 0; i < 1800 && court.count_FreeThrow > 0; i++) {
			Run(UIGame.instance.isLockShootBtn ? "wait 0.03" : "click BTN_UIGAME_SHOOT");
		}
		Assert.True(Until(() => In(CourtStateBaseLine.getInstance()), 8));
		Assert.Equal(throws, court.teamUser.Score);
		Assert.Equal(TeamType.COMPUTER, court.teamType_WillOffense);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AStealFoulGivesTheOtherTeamTheBall()
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		// The user's reach never wins the ball of a much stronger carrier and is a foul.
		court.teamUserData[4] = 0;
		court.teamComData[7] = 1000;
		for(int i = 0; i < 10 && !(Until(() => In(CourtStateFoul.getInstance()), 3) && court.foulType == FoulType.STEAL); i++) {
			ComputerBall();
			Until(() => court.teamUser.player_control.isInState(PlayerStateBehavior_Defense.getInstance()), 5);
			Run("click BTN_UIGAME_SHOOT");
		}
		AssertFoulGivesBall(FoulType.STEAL, TeamType.COMPUTER, "Illegal Defense");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AReboundWinnerBeatenToTheBallLeavesItWithTheOtherTeam()
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		court.teamUserData[4] = 0;
		Player carrier = ComputerBall();
		Player rebounder = carrier.paraPlayer;
		rebounder.setPositon(carrier.getPosition());
		rebounder.do_rebound();
		rebounder.rebound_is_success = true;
		Assert.True(Until(() => !rebounder.isInState(PlayerStateBehavior_Rebound.getInstance()), 3));
		Assert.False(court.teamUser.IsAnyOneControlBall());
	}

	[Fact]
	public void TheShotClockBackcourtAndABallOutGiveTheOtherTeamTheBall()
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		// The computer's defenders never win the ball nor foul a reach.
		court.teamComData[4] = 0;
		court.teamUserData[7] = -1000;
		UserBall();
		AssertFoulGivesBall(FoulType.BACKCOURT, TeamType.COMPUTER, "Shot Clock Violation");

		// Over half court, then back.
		UserBall().setPositon(new Vector3(0, 0, 2));
		Run("wait 0.1\njoystick 1 0");
		AssertFoulGivesBall(FoulType.BACKCOURT, TeamType.COMPUTER, "Backcourt Violation");
		Run("release");

		// Poor passes until one goes astray and out.
		court.teamUserData[3] = -1000;
		for(int i = 0; i < 30 && !(Until(() => In(CourtStateFoul.getInstance()), 3) && court.foulType == FoulType.OUTSIDE); i++) {
			UserBall();
			Run("click BTN_UIGAME_PASS");
		}
		AssertFoulGivesBall(FoulType.OUTSIDE, TeamType.COMPUTER, "Out Of Bound");
		// Over the sideline, and thrown in from there.
		Assert.Equal(8.3f, Ball.instance.pos_Out.x);
		Assert.True(Until(() => Ball.instance.isInState(BallState_BaseLine.getInstance()), 10));
		Assert.True(Ball.instance.isGetBall(Ball.instance.pos_Out));
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()), 5));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTeammatesTrailingAnInboundEachTakeTheirOwnSpot()
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		UserBall();
		court.do_foul(FoulType.BACKCOURT, TeamType.USER);
		Assert.True(Until(() => In(CourtStateBaseLine.getInstance()), 5));
		Run("wait 3");
		Vector3[] trailing = Enumerable.Range(0, 5).Select(court.teamComputer.getPlayer)
			.Where(p => p.AI.isInState(PlayerAIState_AfterBaseLine.getInstance())).Select(p => p.getPosition()).ToArray();
		Assert.Equal(3, trailing.Length);
		Assert.True(trailing.Max(a => trailing.Max(b => Vector3.Distance(a, b))) > 2);
	}

	[Fact]
	public void ATieAfterTheFourthQuarterGoesToOvertime()
	{
		StartMatch();
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()), 20));
		court.quarter_num = 4;
		court.quarter_timeRemaining = 1;
		Assert.True(Until(() => In(CourtStateQuarterEnd.getInstance()) && !Ball.instance.isInState(BallState_Shoot.getInstance()), 10));
		court.teamUser.Score = court.teamComputer.Score = 50;
		Assert.True(Until(() => In(CourtStateOpening.getInstance()), 10));
		Assert.Equal(new[] { 5, 1 }, new[] { court.quarter_num, court.OTCount });
		Assert.Equal("OT1", court.lableQuarterNum.text);
		Assert.Equal(60, court.quarter_timeRemaining);

		// An overtime that ends with a winner ends the match.
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()), 20));
		court.quarter_timeRemaining = 1;
		Assert.True(Until(() => In(CourtStateQuarterEnd.getInstance()) && !Ball.instance.isInState(BallState_Shoot.getInstance()), 10));
		court.teamUser.Score = court.teamComputer.Score + 1;
		Assert.True(Until(IsOver, 5));
		Assert.True(Court.isUserWin);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void APassInTheAirAtTheBuzzerLeavesTheNextQuarterItsInbound(bool isCaught)
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		// The computer's defenders never win the ball nor foul a reach. Passes over 8 m until one is
		// to be caught, or one goes astray.
		court.teamComData[4] = 0;
		court.teamUserData[7] = -1000;
		for(int i = 0; i < 20 && !(Ball.instance.isInState(BallState_Pass.getInstance()) && Ball.instance.isPassSuccess == isCaught); i++) {
			UserBall().setPositon(new Vector3(0, 0, 3));
			Run("click BTN_UIGAME_PASS");
			Ball.instance.pass_player_catch_ball.setPositon(new Vector3(0, 0, 11));
		}
		Assert.True(Until(() => !Ball.instance.isInSomeOneHand, 3));
		court.quarter_timeRemaining = 0.01f;
		Assert.True(Until(() => In(CourtStateQuarterEnd.getInstance()), 1));
		Assert.True(Ball.instance.isInState(BallState_Pass.getInstance()));
		// The quarter-end panel, then the 2nd quarter's inbound, thrown in.
		Assert.True(Until(() => In(CourtStatePlaying.getInstance()), 20));
		Assert.Equal(2, court.quarter_num);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFinalWhistleLeavesTheClockAtZeroAndCountsTheLastQuarter()
	{
		StartMatch();
		ComputerBall();
		court.quarter_num = 4;
		court.quarter_timeRemaining = 1;
		Assert.True(Until(() => In(CourtStateQuarterEnd.getInstance()) && !Ball.instance.isInState(BallState_Shoot.getInstance()), 10));
		string[] shotClock = { court.lableOffenseTime.text, court.lableOffenseTime.enabled.ToString() };
		court.teamUser.Score = 30;
		court.teamComputer.Score = 0;
		Assert.True(Until(IsOver, 5));
		Assert.Equal(new[] { "00:00", shotClock[0], shotClock[1] }, new[] { court.labelQuarterTime.text, court.lableOffenseTime.text, court.lableOffenseTime.enabled.ToString() });
		Assert.Equal(30, court.quarterScore_Max);
		// The game over two seconds on, and a second one, count the match's points once.
		Run("wait 2.1");
		UIGame.instance.show_gameover();
		Assert.Equal(30, GameData.Achieve_Score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheAreasAndChancesGoByDistanceAndRating()
	{
		StartMatch();
		// The arc is 6.75 from the point under each basket (z -12.6 left, 12.6 right).
		Assert.Equal(new[] { true, false, true, false, true },
			new[] { GameHelper.IsInThreePointArea(new Vector3(0, 0, 5), false), GameHelper.IsInThreePointArea(new Vector3(0, 0, 9), false),
				GameHelper.IsInThreePointArea(new Vector3(0, 0, -5), true), GameHelper.IsInThreePointArea(new Vector3(0, 0, -9), true),
				GameHelper.IsInThreePointArea(new Vector3(6.9f, 0, 12.6f), false) });

		// The user's center attacks right and has only the plain dunk and layup; the computer's has every move.
		Player user = court.teamUser.getPlayer(4);
		Player com = court.teamComputer.getPlayer(4);
		bool[] Can(float distance)
		{
			user.setPositon(new Vector3(0, 0, 12.6f - distance));
			com.setPositon(new Vector3(0, 0, distance - 12.6f));
			return new[] { DSS.IsCanDunk(user), DSS.IsCanLayUp(user), DSS.IsCanDunk(com), DSS.IsCanLayUp(com) };
		}
		Assert.Equal(new[] { true, true, true, true }, Can(2.5f));
		Assert.Equal(new[] { false, true, true, true }, Can(4.2f));
		Assert.Equal(new[] { false, false, true, true }, Can(5.2f));
		Assert.Equal(new[] { false, false, false, false }, Can(7f));

		// A better rating gives a better chance.
		int Steals(int rating)
		{
			int count = 0;
			for(int i = 0; i < 2000; i++) {
				count += DSS.IsStealSuccess(user, rating, false) ? 1 : 0;
			}
			return count;
		}
		Assert.True(Steals(20) < Steals(80));
		user.setPositon(new Vector3(0, 0, 8));
		int ShotPercent(int rating)
		{
			court.teamUserData[1] = rating;
			DSS.IsWillScore(user, false, false);
			return Ball.instance.shootPercent;
		}
		Assert.True(ShotPercent(40) < ShotPercent(80));
		// So does what his coach has trained, as it does for steals and passes.
		int percent = ShotPercent(40);
		GameData.CoachAdd[(int)PlayerType.CENTER, 1] = 20;
		Assert.Equal(percent + 6, ShotPercent(40));
	}

	[Theory]
	[InlineData(1000, 0)]
	[InlineData(0, 1000)]
	public void AChargingFoulIsShownForThePlayerCalledForIt(int userPhysical, int comPhysical)
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		court.teamUserData[7] = userPhysical;
		court.teamComData[7] = comPhysical;
		Player carrier = ComputerBall();
		Player defender = carrier.paraPlayer;
		UIGame ui = UIGame.instance;
		ui.labelEvent_User.text = ui.labelEvent_Com.text = "";
		for(int i = 0; i < 100 && !In(CourtStateFoul.getInstance()); i++) {
			defender.do_defense();
			defender.do_defense_back();
		}
		// The weaker of the two is called, and the event names him on his side.
		Player called = userPhysical > comPhysical ? carrier : defender;
		Assert.Equal(called.teamType, court.foulTeamType);
		bool isUser = called.teamType == TeamType.USER;
		Assert.Equal(new[] { "Charging Foul", called.number.ToString(), "" },
			new[] { (isUser ? ui.labelEvent_User : ui.labelEvent_Com).text, (isUser ? ui.labelNum_User : ui.labelNum_Com).text, (isUser ? ui.labelEvent_Com : ui.labelEvent_User).text });
	}

	[Fact]
	public void ASmallPlayersDunkLiftsHimStepByStepToTheRim()
	{
		StartMatch();
		court.quarter_timeRemaining = 600;
		Player player = UserBall();
		player.heightType = HeightType.SMALL;
		// Alone 2.5 from the right basket: a fast break, so a dunk.
		for(int i = 0; i < 5; i++) {
			court.teamComputer.getPlayer(i).setPositon(new Vector3(i - 2, 0, 0));
		}
		player.setPositon(new Vector3(0, 0, 10.1f));
		Run("click BTN_UIGAME_SHOOT");
		Assert.True(Ball.instance.isDunk);
		float top = 0;
		for(int i = 0; i < 150 && Ball.instance.isInState(BallState_Shoot.getInstance()); i++) {
			top = Mathf.Max(top, player.getPosition().y);
			Engine.Frame();
		}
		// 0.02 a step up to the small offset.
		Assert.InRange(top, Global.HeightOffest_Small - 0.01f, Global.HeightOffest_Small + 0.02f);
	}
}
