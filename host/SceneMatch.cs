using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 4: the match. Court, Ball, Referee, CameraController and UIGame, the two teams of five
/// players, the floor, and the trigger zones the ball falls through at each basket.
/// </summary>
public static class SceneMatch
{
	public static void Setup()
	{
		Scenes.Common();
		new GameObject("ground");
		foreach(float z in new[] { Global.posBallIn_Left_Basketry.z, Global.posBallIn_Right_Basketry.z }) {
			// Above the rim, at the rim and under it; wide enough for a ball coming down at a slant.
			Zone(z < 0 ? "Left_Up" : "Right_Up", z, 3.35f, new Vector3(1.4f, 0.3f, 1.4f));
			Zone(z < 0 ? "Left_Middle" : "Right_Middle", z, 3.1f, new Vector3(0.8f, 0.2f, 0.8f));
			Zone(z < 0 ? "Left_Down" : "Right_Down", z, 2.8f, new Vector3(0.6f, 0.4f, 0.6f));
		}

		Team teamUser = MakeTeam<TeamUser>("TeamUser");
		Team teamComputer = MakeTeam<TeamComputer>("TeamComputer");

		Ball ball = Scenes.Root<Ball>("Ball");
		ball.gameObject.AddComponent<SphereCollider>().radius = 0.12f;
		ball.gameObject.AddComponent<Rigidbody>().useGravity = false;

		// The referee holds the ball up, where the toss at the jump ball starts.
		Scenes.Root<Referee>("Referee").trans_ball.localPosition = new Vector3(0, 2.3f, 0.3f);

		Transform camera = Scenes.Root<CameraController>("CameraController").cameraMain.transform;
		camera.localPosition = MathHelper.setZ(Global.cameraPos_Left, 0);
		camera.eulerAngles = new Vector3(20, 90, 0);

		UIGame ui = Scenes.Root<UIGame>("UIGame");
		ui.joystick = ui.gameObject.AddComponent<MyJoystick>();
		ui.card_user = Scenes.Child<UICard>(ui.widgetGameOver.transform, "card_user");
		ui.card_com = Scenes.Child<UICard>(ui.widgetGameOver.transform, "card_com");
		ui.dialog = Engine.Objects.First(o => o.name == "UIDialog").GetComponent<UIDialog>();
		Engine.Placeholder(ui, "textureTitles", 3);
		foreach(string field in new[] { "labelDataUser", "labelDataCom" }) {
			Engine.Placeholder(ui, field, 8);
		}
		foreach(string field in new[] { "spriteQuestStars", "labelQuest" }) {
			Engine.Placeholder(ui, field, 3);
		}
		foreach(string field in new[] { "labelAchievement", "labelStatus", "labelCount" }) {
			Engine.Placeholder(ui, field, 7);
		}
		// Each panel holds what the code shows with it.
		Parent(ui, Scenes.Child<Transform>(ui.widgetPlaying.transform, "EventUser"), "textureLogo_User_Event", "labelName_User_Event", "labelEvent_User", "labelNum_User");
		Parent(ui, Scenes.Child<Transform>(ui.widgetPlaying.transform, "EventCom"), "textureLogo_Com_Event", "labelName_Com_Event", "labelEvent_Com", "labelNum_Com");
		Parent(ui, ui.widgetPlaying.transform, "spriteCountDown", "labelTutorial", "spriteTutorialBg", "spriteTutorialHand");
		Parent(ui, ui.ojData.transform, "labelDataUser", "labelDataCom", "labeScoreUser_Data", "labeScoreCom_Data");
		Parent(ui, ui.ojState.transform, "labeScoreUser_State", "labeScoreCom_State", "labelQuarter", "labelTime");
		Parent(ui, ui.ojQuest.transform, "labelQuest", "spriteQuestStars");
		Parent(ui, ui.ojLeftBtn.transform, "labelBtnBack");
		Parent(ui, ui.widgetPause.transform, "ojState", "ojQuest", "btnState", "btnData", "btnQuest", "labelData", "labelState", "labelBtnQuest");
		Parent(ui, ui.widgetGameOver.transform, "labeScoreUser_GameOver", "labeScoreCom_GameOver", "spriteWinOrLose", "textureTitleBg");
		Parent(ui, ui.widgetReward.transform, "labelAchievement", "labelStatus", "labelCount", "labelRewardGem");
		Parent(ui, ui.widgetQuarterEnd.transform, "spriteStar_QuarterEnd", "spriteLeftLine", "spriteRightLine", "spriteChangeEnds");
		Parent(ui, Scenes.Child<Transform>(ui.widgetQuarterEnd.transform, "Quarter"), "labelQuarter_QuarterEnd");
		Parent(ui, Scenes.Child<Transform>(ui.widgetQuarterEnd.transform, "User"), "labelScore_User_QuarterEnd", "textureLogo_User_QuarterEnd", "labelName_User_QuarterEnd");
		Parent(ui, Scenes.Child<Transform>(ui.widgetQuarterEnd.transform, "Com"), "labelScore_Com_QuarterEnd", "textureLogo_Com_QuarterEnd", "labelName_Com_QuarterEnd");
		ui.widgetGameOver.gameObject.SetActiveRecursively(false);
		ui.widgetBg.gameObject.SetActiveRecursively(false);
		ui.ojData.SetActiveRecursively(false);
		// No panel is current before Start shows the playing one.
		UnityEngine.Object.Destroy(ui.currentWidget.gameObject);
		ui.currentWidget = null;

		// Court.Awake reads the teams at once, so its fields are set before it wakes.
		GameObject courtObject = new GameObject("Court");
		courtObject.SetActive(false);
		Court court = courtObject.AddComponent<Court>();
		court.teamUser = (TeamUser)teamUser;
		court.teamComputer = (TeamComputer)teamComputer;
		court.tutorial = courtObject.AddComponent<TutorialController>();
		courtObject.SetActive(true);
	}

	static void Zone(string name, float z, float y, Vector3 size)
	{
		GameObject zone = new GameObject(name);
		zone.transform.position = new Vector3(0, y, z);
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
	}

	/// <summary>
	/// A team object with its five players, each with hands at a player's height and a root bone.
	/// </summary>
	static Team MakeTeam<T>(string name) where T : Team
	{
		Team team = Scenes.Root<T>(name);
		team.players = new Player[5];
		for(int i = 0; i < 5; i++) {
			Player player = Scenes.Child<Player>(team.transform, name + "_Player" + i);
			player.trans_LeftHand.localPosition = new Vector3(-0.25f, 1.1f, 0.3f);
			player.trans_RightHand.localPosition = new Vector3(0.25f, 1.1f, 0.3f);
			player.trans_RootBone.localPosition = new Vector3(0, 1, 0);
			team.players[i] = player;
		}
		return team;
	}


	/// <summary>
	/// Moves the objects of the named fields (or of each element of an array field) under parent.
	/// </summary>
	static void Parent(object owner, Transform parent, params string[] fields)
	{
		foreach(string field in fields) {
			object value = owner.GetType().GetField(field).GetValue(owner);
			foreach(object item in value is Array array ? array.Cast<object>() : new[] { value }) {
				(item as Component ?? ((GameObject)item).transform).transform.parent = parent;
			}
		}
	}
}
