using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 6: the UITeamManage screen. Its pages (team cards with the ball, kit and action slots in
/// one scroll panel, coach, upgrade, upgrade success, unlock) hold what the code shows with them;
/// the card, preview player, hair and ball prefabs lie under an inactive holder.
/// </summary>
public static class SceneTeamManage
{
	public static void Setup()
	{
		UIDialog dialog = Scenes.Common();
		UITeamManage ui = Scenes.Root<UITeamManage>("UITeamManage");
		ui.dialog = dialog;

		// The prefabs lie under an inactive holder, so only their copies wake; a card copy wakes
		// when its page is shown, after Start gave it its team.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		Engine.Placeholder(ui, "prefabHair", 4);
		Under(prefabs.transform, ui.prefabCard, ui.prefabPlayer, ui.prefabBall, ui.prefabHair);
		ui.prefabCard.AddComponent<UICard>();
		ui.prefabCard.SetActive(false);
		Player player = ui.prefabPlayer.AddComponent<Player>();
		// Each copy gets materials of its own.
		player.material_Clothe = player.material_Skin = player.material_Num = null;
		ui.prefabBall.AddComponent<Ball>();

		// Page buttons: team, coach, actions, kits, balls.
		Engine.Placeholder(ui, "btnsInTeamManage", 5);
		Engine.Placeholder(ui, "labelsInTeamManage", 5);
		Under(ui.widgetTeamManage.transform, ui.btnsInTeamManage, ui.labelsInTeamManage, ui.widgetTeamManage_Team, ui.widgetTeamManage_Coach,
			ui.spriteTag, ui.labelCombineTitle, ui.labelCombineCount, ui.spriteDotTeam, ui.spriteDotAction, ui.spriteDotClothe, ui.spriteDotBall);
		Under(ui.widgetTeamManage_Team.transform, ui.scroll_team);
		Under(ui.scroll_team.transform, ui.widgetCollider, ui.widgetTeamManage_Team_Team, ui.widgetTeamManage_Team_BallClotheAction);
		// The three card sections, each under its count label's parent.
		foreach(UILabel label in new[] { ui.labelCount_East, ui.labelCount_West, ui.labelCount_Special }) {
			Under(Scenes.Child<Transform>(ui.widgetTeamManage_Team_Team.transform, label.name.Replace("labelCount_", "")), label);
		}

		// Thirteen slots shared by the action, kit and ball lists, each a button, its text, its
		// lock, its price (a label on its coin sprite) and its icon.
		string[] slotFields = { "spriteBallBtns", "labelBallBtns", "labelBallBtnsCost", "spriteBallBtnsLock", "spriteBallBtnsCost", "spriteBallClotheAction" };
		foreach(string field in slotFields) {
			Engine.Placeholder(ui, field, 13);
		}
		for(int i = 0; i < 13; i++) {
			Transform slot = Scenes.Child<Transform>(ui.widgetTeamManage_Team_BallClotheAction.transform, "slot" + i);
			Under(slot, slotFields.Select(f => ((Array)typeof(UITeamManage).GetField(f).GetValue(ui)).GetValue(i)).ToArray());
			Under(ui.spriteBallBtnsCost[i].transform, ui.labelBallBtnsCost[i]);
		}
		Under(ui.widgetTeamManage_Team_BallClotheAction.transform, ui.spriteEquipedTag);

		// Five coach rows of eight stats, each with its coin and gem prices (2i and 2i + 1): training
		// costs 300 coins or 3 gems, which the code never writes.
		Engine.Placeholder(ui, "labelCost_Coach", 10);
		Engine.Placeholder(ui, "spriteCoin_Coach", 10);
		Engine.Placeholder(ui, "labelCoachAdd", 4);
		for(int i = 0; i < 5; i++) {
			Engine.Placeholder(ui, "labelAbility" + (i + 1), 8);
			Transform row = Scenes.Child<Transform>(ui.widgetTeamManage_Coach.transform, "coach" + i);
			Under(row, typeof(UITeamManage).GetField("labelAbility" + (i + 1)).GetValue(ui), ui.labelCost_Coach[2 * i], ui.labelCost_Coach[2 * i + 1],
				ui.spriteCoin_Coach[2 * i], ui.spriteCoin_Coach[2 * i + 1]);
			ui.labelCost_Coach[2 * i].text = "300";
			ui.labelCost_Coach[2 * i + 1].text = "3";
		}
		Under(ui.widgetTeamManage_Coach.transform, ui.labelCoachAdd);

		// The upgrade page: the five players' numbers and the eight values.
		ui.cardUpgrade = Scenes.Child<Transform>(ui.widgetUpgrade.transform, "cardUpgrade").gameObject.AddComponent<UICard>();
		foreach(string field in new[] { "labelNums", "spriteNums" }) {
			Engine.Placeholder(ui, field, 5);
		}
		foreach(string field in new[] { "labelValues", "labelValues_add", "labelValues_coach", "labelValues_success", "labelValues_add_success" }) {
			Engine.Placeholder(ui, field, 8);
		}
		Under(ui.widgetUpgrade.transform, ui.labelNums, ui.spriteNums, ui.labelValues, ui.labelValues_add, ui.labelValues_coach,
			ui.labelCost, ui.labelType, ui.spriteCost, ui.spriteTypeTage);

		ui.cardUpGrade_Success = Scenes.Child<Transform>(ui.widgetUpgrade_Success.transform, "cardUpGrade_Success").gameObject.AddComponent<UICard>();
		Under(ui.widgetUpgrade_Success.transform, ui.labelValues_success, ui.labelValues_add_success, ui.textureEffect);
		ui.widgetUpgrade_Success.gameObject.SetActive(false);

		Under(ui.widgetUnlock.transform, ui.labelUnlockThing, ui.spriteUnlockThing);
		ui.widgetUnlock.gameObject.SetActive(false);
		// The tutorial's hand, which the code shows where a step needs it.
		ui.spriteHand.gameObject.SetActive(false);
	}


	/// <summary>
	/// Moves each component or object, or each element of an array of them, under parent.
	/// </summary>
	static void Under(Transform parent, params object[] items)
	{
		foreach(object item in items) {
			foreach(object o in item is Array array ? array.Cast<object>() : new[] { item }) {
				(o as Component ?? ((GameObject)o).transform).transform.parent = parent;
			}
		}
	}
}
