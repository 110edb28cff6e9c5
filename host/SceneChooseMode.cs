using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 5: the UIChooseMode screen. The six modes sit in the scroll panel of the mode list; the
/// four team cards and the location on the team page; the bracket (8 teams, 4 and 2 winners) on
/// the play-offs and world cup pages; the two sides on the finals page. The screen has a dialog of
/// its own, apart from the coin bar's, whose Yes button shows the unlock cost in gems.
/// </summary>
public static class SceneChooseMode
{
	public static void Setup()
	{
		Scenes.Common();
		UIChooseMode ui = Scenes.Root<UIChooseMode>("UIChooseMode");
		// The screen's own dialog, hidden until the screen shows it.
		ui.dialog = Scenes.Child<UIDialog>(ui.transform, "UIDialog_Mode");
		ui.dialog.gameObject.SetActive(false);
		ui.cards_ChooseTeam = Enumerable.Range(0, 4).Select(i => Scenes.Child<UICard>(ui.widgetChooseTeam.transform, "cards_ChooseTeam" + i)).ToArray();
		ui.labelLocation.text = Global.str_location[0];
		Engine.Placeholder(ui, "textureTitles", 6);
		foreach(string field in new[] { "textureModes", "textureCup", "spriteInfoBg", "spriteCupCount", "labelCupCount", "btnInfo", "labelModeInfo", "btnModeCost" }) {
			Engine.Placeholder(ui, field, 6);
		}
		foreach(string side in new[] { "", "_world" }) {
			foreach(string field in new[] { "labelLeft", "labelLeftScore", "textureLogosLeft" }) {
				Engine.Placeholder(ui, field + side, 8);
			}
			foreach(string field in new[] { "labelMiddle", "labelMiddleScore", "textureLogosMiddle" }) {
				Engine.Placeholder(ui, field + side, 4);
			}
			foreach(string field in new[] { "labelRight", "labelRightScore", "textureLogosRight" }) {
				Engine.Placeholder(ui, field + side, 2);
			}
		}
		Engine.Placeholder(ui, "spriteSuccessLine", 2);
		foreach(string field in new[] { "texture_Finals", "labelSocre_Finals", "labelRate_Finals", "labelName_Finals", "labelLevel_Finals" }) {
			Engine.Placeholder(ui, field, 2);
		}

		Parent(ui, ui.widgetChooseMode.transform, "panel_mode", "scrollview_mode");
		Parent(ui, ui.panel_mode.transform, "textureModes", "textureCup", "spriteInfoBg", "spriteCupCount", "btnInfo", "btnModeCost", "LabelWinLeagueReward", "textureHand");
		for(int i = 0; i < 6; i++) {
			ui.labelCupCount[i].transform.parent = ui.spriteCupCount[i].transform;
			ui.labelModeInfo[i].transform.parent = ui.btnModeCost[i].transform;
		}
		Parent(ui, ui.widgetChooseTeam.transform, "labelLocation");
		Parent(ui, ui.widgetPlayOffs.transform, "labelLeft", "labelMiddle", "labelRight", "labelLeftScore", "labelMiddleScore", "labelRightScore",
			"spriteSuccessLine", "textureLogosLeft", "textureLogosMiddle", "textureLogosRight", "texturePlayoffsCup");
		Parent(ui, ui.widgetWorldCup.transform, "labelLeft_world", "labelMiddle_world", "labelRight_world", "labelLeftScore_world",
			"labelMiddleScore_world", "labelRightScore_world", "textureLogosLeft_world", "textureLogosMiddle_world", "textureLogosRight_world");
		Parent(ui, ui.widgetFinals.transform, "texture_Finals", "labelSocre_Finals", "labelRate_Finals", "labelName_Finals", "labelLevel_Finals", "labelDot_Finals");
		Parent(ui, ui.dialog.btnYes.transform, "labelYes");
		Parent(ui, Scenes.Child<Transform>(ui.dialog.btnYes.transform, "UnlockCost"), "labelUnlockCost");
	}


	/// <summary>
	/// Moves the objects of the named fields (or of each element of an array field) under parent.
	/// </summary>
	static void Parent(UIChooseMode ui, Transform parent, params string[] fields)
	{
		foreach(string field in fields) {
			object value = typeof(UIChooseMode).GetField(field).GetValue(ui);
			foreach(Component item in value is Array array ? array.Cast<Component>() : new[] { (Component)value }) {
				item.transform.parent = parent;
			}
		}
	}
}
