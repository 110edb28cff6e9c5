/*
 * Plays the first-start tutorial end to end through shell commands and checks where each tap
 * leads. Do sends commands through the inherited Run and collects the results in one output
 * string, which the tests then search for "error". WaitFor, Drive and Hint read the tutorial's
 * static step, the controlled player's position and the hint label, so a test can move on only
 * once the game has reached a step. Tests that set TutorialController fields before Boot choose
 * the step the game starts from.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The first start's tutorial, from the welcome to the league step, driven by each step's input.
/// </summary>
public class TutorialTest : Booted
{
	/// <summary>
	/// Builds up over a whole test so that one check at the end covers every command run.
	/// </summary>
	string output = "";

	/// <summary>
	/// Empty when the label is hidden, so a check on the text also fails if the hint is not on
	/// screen.
	/// </summary>
	string Hint => UIGame.instance.labelTutorial.gameObject.activeInHierarchy ? UIGame.instance.labelTutorial.text : "";

	void Do(string commands)
	{
		output += Run(commands);
	}

	/// <summary>
	/// Polls in half-second waits, so 20 seconds is at most 40 waits; the final assert fails if the
	/// step never came.
	/// </summary>
	void WaitFor(TutorialType type, float seconds)
	{
		for(float t = 0; t < seconds && TutorialController.preTutorialType != type; t += 0.5f) {
			Do("wait 0.5");
		}
		Assert.Equal(type, TutorialController.preTutorialType);
	}

	/// <summary>
	/// Pushes the joystick toward the target until the condition holds.
	/// </summary>
	void Drive(Func<Vector3> target, Func<bool> until)
	{
		// The 300 pushes are a cap, so a target that is never reached ends the loop rather than
		// the test run.
		for(int i = 0; i < 300 && !until(); i++) {
			// The direction runs from the controlled player to the target. The command gets minus
			// its z as the first axis and its x as the second.
			Vector3 d = (target() - Court.instance.teamUser.player_control.getPosition()).normalized;
			Do("joystick " + -d.z + " " + d.x);
		}
		// Lets go of the stick so the last push does not carry into the next command.
		Do("release");
	}

	[Fact]
	public void NewUserIsLedFromTheWelcomeToTheLeague()
	{
		Boot();
		Assert.Contains("label labelTitle: WELCOME", Shell.Execute("screen"));
		Do("click BTN_DIALOG_YES\nwait 1");
		// The tutorial match loads as level 4; the real game later loads the same level.
		Assert.Equal(4, Application.loadedLevel);

		// The tutorial match: the steps that wait for a tap stop the match, and only that tap goes on.
		WaitFor(TutorialType.Game_JumpBall, 20);
		Do("click BTN_UIGAME_PASS");
		// The PASS tap is ignored: time is still stopped and the hint still asks for SHOOT.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Tap SHOOT to jump for the ball", Hint);
		Do("click BTN_UIGAME_SHOOT");
		WaitFor(TutorialType.Game_Move, 10);
		Vector3 basket = new Vector3(0, 0, 12.6f);
		Drive(() => basket, () => TutorialController.preTutorialType == TutorialType.Game_Pass);
		Assert.Equal("Tap PASS to pass the ball to a teammate", Hint);
		Do("click BTN_UIGAME_PASS");
		WaitFor(TutorialType.Game_Shoot, 10);
		Do("click BTN_UIGAME_SHOOT");
		WaitFor(TutorialType.Game_Steal, 40);
		Player holder = Court.instance.teamComputer.getPlayer_ControlBall();
		// Gives up to ten tries, each one running to the ball holder and tapping SHOOT, until the
		// user's team holds the ball.
		for(int i = 0; i < 10 && !Court.instance.teamUser.IsAnyOneControlBall(); i++) {
			// A squared distance below 1 means the two players are less than one unit apart.
			Drive(() => holder.getPosition(), () => (holder.getPosition() - Court.instance.teamUser.player_control.getPosition()).sqrMagnitude < 1);
			Do("click BTN_UIGAME_SHOOT\nwait 2");
		}
		Drive(() => basket, () => TutorialController.preTutorialType == TutorialType.Game_LayUp);
		Assert.Equal("Tap SHOOT to lay up", Hint);
		Do("click BTN_UIGAME_SHOOT\nwait 5\nclick BTN_UIGAME_RESUME\nclick BTN_UIGAME_RESUME\nwait 1");

		// The real game, through the tutorial's team and kit choice.
		Assert.Contains("label labelTitle: WELL DONE", Shell.Execute("screen"));
		Do("click BTN_DIALOG_YES\nclick BTN_UIMAINMENU_QUICKPLAY\nwait 1\nclick BTN_UICHOOSETEAM_NEXT\nwait 1\nclick BTN_UICHOOSECLOTHE_NEXT\nwait 3");
		Assert.Equal(4, Application.loadedLevel);
		// Waits at most 500 game seconds for the match to reach its over state.
		for(int i = 0; i < 100 && !Court.instance.isInState(CourtStateOver.getInstance()); i++) {
			Do("wait 5");
		}
		Do("wait 3\nclick BTN_UIGAME_RESUME\nclick BTN_UIGAME_RESUME\nwait 1");

		// The card step, then team management's coach.
		Assert.Contains("label labelTitle: CARDS", Shell.Execute("screen"));
		Do("click BTN_DIALOG_YES\nclick BTN_UIMAINMENU_PACKAGE\nclick BTN_UIMAINMENU_PACKAGE_BUY_NORMAL");
		// A package with two cards of team 7, the team lent for the tutorial's team choice.
		UnityEngine.Random.InitState(7);
		Do("click BTN_UIMAINMENU_PACKAGE_OPEN_NORMAL");
		for(int i = 0; i < 10; i++) {
			Do("click BTN_UIMAINMENU_PACKAGE_OPEN_NEXT");
		}
		Do("click BTN_UIMAINMENU_PACKAGEBACK\nwait 1\nclick BTN_UITEAMMANAGE_COACH\nclick BTN_DIALOG_OK\nclick BTN_UITEAMMANAGE_COACH_AB1\nwait 3\nclick BTN_UITEAMMANAGE_BACK\nwait 1");

		// The league step ends the tutorial.
		Assert.Contains("label labelTitle: CHAMPIONSHIP", Shell.Execute("screen"));
		Do("click BTN_DIALOG_YES");
		Assert.DoesNotContain("error", output);
		Assert.Equal("True", PlayerPrefs.GetString("IsFinishTutorial"));
		// The package's ten cards are kept, the lent card given back.
		Assert.Equal(new[] { 10, 2 }, new[] { GameData.CardsCount.Sum(), GameData.CardsCount[7] });

		// Clears the static tutorial state and reloads the saved data, so the second boot depends
		// only on what was saved.
		TutorialController.preTutorialType = TutorialType.Main_Welcome;
		TutorialController.willShowEnd = false;
		GameData.load();
		Boot();
		// With the tutorial finished, no dialog title shows at start.
		Assert.DoesNotContain("labelTitle", Shell.Execute("screen"));
		Do("click BTN_UIMAINMENU_QUICKPLAY\nwait 1");
		// After the tutorial, quick play leads to level 2, not straight into the match.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TheRealGamePaysTheCoinsItsRewardRowsShow()
	{
		TutorialController.preTutorialType = TutorialType.Game_RealGame;
		Boot();
		UIChooseMode.gameMode = GameMode.QUICKPLAY;
		Application.LoadLevel(4);
		Engine.Frame();
		for(int i = 0; i < 100 && !Court.instance.isInState(CourtStateOver.getInstance()); i++) {
			Engine.Run(5);
		}
		Engine.Run(3);
		// Read after the match ends but before the reward screen is dismissed.
		int coins = Platform.getCoinCount();
		Do("click BTN_UIGAME_RESUME\nwait 8");
		// Only the visible reward rows count, each one parsed as a whole number of coins.
		Assert.Equal(coins + UIGame.instance.labelCount.Where(l => l.gameObject.activeInHierarchy).Sum(l => int.Parse(l.text)), Platform.getCoinCount());
	}

	[Fact]
	public void LeavingTheGuidedMatchFromItsPauseShowsTheWelcomeAgain()
	{
		Boot();
		Do("click BTN_DIALOG_YES\nwait 1");
		WaitFor(TutorialType.Game_JumpBall, 20);
		// The steal step, whose reach frees PAUSE.
		TutorialController.preTutorialType = TutorialType.Game_Steal;
		// Unlocks the pause button by hand, as reaching that step would.
		UIGame.instance.isLockPauseBtn = false;
		Do("click BTN_UIGAME_PAUSE\nclick BTN_UIGAME_QUIT\nclick BTN_DIALOG_NO\nwait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("label labelTitle: WELCOME", Shell.Execute("screen"));
		Do("click BTN_DIALOG_YES\nwait 1");
		WaitFor(TutorialType.Game_JumpBall, 20);
		Assert.DoesNotContain("error", output);
	}

	[Fact]
	public void OtherButtonsDoNothingDuringAStep()
	{
		Boot();
		Do("click BTN_UIMAINMENU_QUICKPLAY\nwait 1");
		// The level stays at 1 and the welcome dialog stays up.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("label labelTitle: WELCOME", Shell.Execute("screen"));
	}
}
