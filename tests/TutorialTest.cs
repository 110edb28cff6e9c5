using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TutorialTest : Booted
{
	readonly ITestOutputHelper log;
	public TutorialTest(ITestOutputHelper log) { this.log = log; TutorialController.preTutorialType = TutorialType.Main_Welcome; TutorialController.willShowEnd = false; }

	static string St(object sm) { var f = sm.GetType().GetField("currentState", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance); return f.GetValue(sm)?.GetType().Name.Replace("PlayerStateBehavior_","").Replace("PlayerAIState_",""); }
	static object SM(object o) => o.GetType().GetField("stateMachine", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance).GetValue(o);
	string State()
	{
		Court c = Court.instance;
		if (c == null) return "scene " + Application.loadedLevel + " pre " + TutorialController.preTutorialType;
		return "pre " + TutorialController.preTutorialType + " ts " + Time.timeScale + " court " + St(c.stateMachine) + " ball " + St(SM(Ball.instance)) + " "
			+ string.Join(" ", c.teamUser.players.Select(p => p.playerType + ":" + St(p.stateMachine) + (p == c.teamUser.player_control ? "*" : "")))
			+ " | " + string.Join(" ", c.teamComputer.players.Select(p => St(p.stateMachine)))
			+ " locks " + UIGame.instance.isLockShootBtn + UIGame.instance.isLockPassBtn + UIGame.instance.isLockJoystick + " label " + (UIGame.instance.labelTutorial.gameObject.activeInHierarchy ? UIGame.instance.labelTutorial.text : "-") + " score " + c.teamUser.Score + "-" + c.teamComputer.Score;
	}

	void Step(string cmds, int n = 1, float dt = 0.5f)
	{
		log.WriteLine(">> " + cmds.Replace("\n", "; ") + " " + Run(cmds).Trim());
		for (int i = 0; i < n; i++) { Engine.Run(dt); log.WriteLine(State()); }
	}

	[Fact]
	public void Debug()
	{
		Boot();
		Step("click BTN_DIALOG_YES", 20);
		Step("click BTN_UIGAME_SHOOT", 8);
		Step("joystick 1 0", 6);
		Step("click BTN_UIGAME_PASS", 8);
		Step("click BTN_UIGAME_SHOOT", 12);
		for (int k = 0; k < 6 && !Court.instance.teamUser.IsAnyOneControlBall(); k++) { Chase(); Step("click BTN_UIGAME_SHOOT", 4); }
		for (int i = 0; i < 100 && TutorialController.preTutorialType != TutorialType.Game_LayUp; i++) {
			Vector3 d = (new Vector3(0, 0, 12.6f) - Court.instance.teamUser.player_control.getPosition()).normalized;
			Shell.Execute("joystick " + d.z + " " + (-d.x));
		}
		Step("release", 1);
		Step("click BTN_UIGAME_SHOOT", 12);
		Step("click BTN_UIGAME_RESUME", 4);
		Step("click BTN_UIGAME_RESUME", 4);
		Step("click BTN_DIALOG_NO", 2);
		log.WriteLine(Shell.Execute("screen"));
		Step("click BTN_DIALOG_YES\nclick BTN_UIMAINMENU_TEAMMANAGE\nclick BTN_UIMAINMENU_QUICKPLAY\nwait 1", 1);
		log.WriteLine(Shell.Execute("screen"));
		Step("click BTN_UICHOOSETEAM_BACK\nclick BTN_UICHOOSETEAM_NEXT\nwait 1", 1);
		log.WriteLine(Shell.Execute("screen"));
		Step("click BTN_UICHOOSECLOTHE_NEXT\nwait 3", 1);
		log.WriteLine(Shell.Execute("screen"));
		for (int i = 0; i < 200 && !Court.instance.isInState(CourtStateOver.getInstance()); i++) Step("wait 5", 1, 0);
		Step("wait 3", 1);
		log.WriteLine(Shell.Execute("screen"));
		for (int i = 0; i < 5 && Application.loadedLevel == 4; i++) Step("click BTN_UIGAME_RESUME\nwait 1", 1);
		log.WriteLine(Shell.Execute("screen"));
		foreach (string b in new[] { "BTN_DIALOG_YES", "BTN_UIMAINMENU_PACKAGE", "BTN_UIMAINMENU_PACKAGE_BUY_NORMAL", "BTN_UIMAINMENU_PACKAGE_OPEN_NORMAL" })
			log.WriteLine(b + " " + Run("click " + b + "\nwait 1") + " accept " + UIMain.instance.acceptID + " coins " + Platform.getCoinCount());
		for (int i = 0; i < 11 && UIMain.instance.acceptID == 61; i++) Run("click BTN_UIMAINMENU_PACKAGE_OPEN_NEXT\nwait 1");
		log.WriteLine("accept " + UIMain.instance.acceptID + " cards " + GameData.CardsCount.Sum());
		log.WriteLine(Run("click BTN_UIMAINMENU_PACKAGEBACK\nwait 1") + Shell.Execute("screen"));
		foreach (string b in new[] { "BTN_UITEAMMANAGE_COACH", "BTN_DIALOG_OK", "BTN_UITEAMMANAGE_COACH_AB1", "BTN_UITEAMMANAGE_BACK" })
			log.WriteLine(b + " " + Run("click " + b + "\nwait 3") + " scene " + Application.loadedLevel + " accept " + (Application.loadedLevel == 6 ? UITeamManage.instance.acceptID : -9) + " coins " + Platform.getCoinCount() + " end " + TutorialController.willShowEnd);
		log.WriteLine(Shell.Execute("screen"));
		log.WriteLine(Run("click BTN_DIALOG_YES\nwait 1") + Shell.Execute("screen") + " fin " + GameData.IsFinishTutorial + " " + PlayerPrefs.GetString("IsFinishTutorial"));
	}
	void Chase()
	{
		for (int i = 0; i < 60; i++) {
			Vector3 d = Court.instance.teamComputer.getPlayer_ControlBall().getPosition() - Court.instance.teamUser.player_control.getPosition();
			if (d.sqrMagnitude < 1) break;
			d = d.normalized;
			Shell.Execute("joystick " + d.z + " " + (-d.x));
		}
		Shell.Execute("release");
		log.WriteLine("chased " + State());
	}
}
