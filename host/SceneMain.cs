/*
 * Builds scene 1, the main menu. It reuses the shared audio, dialog and coin bar from
 * Scenes.Common, then hangs UIMain's item rows, cards and labels on new child objects and moves
 * its fields under their panels by reflection. Everything sits under roots that Scenes.Root
 * created inactive, so Scenes.Setup activates them, and Awake runs, only after this wiring is
 * done.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 1: the UIMain screen, each of its panels holding what the code shows with it.
/// </summary>
public static class SceneMain
{
	public static void Setup()
	{
		// Common returns the dialog it created, and UIMain reuses it instead of getting a dialog
		// of its own.
		UIDialog dialog = Scenes.Common();
		UIMain ui = Scenes.Root<UIMain>("UIMain");
		ui.dialog = dialog;
		// The root is still inactive here, so this controller wakes together with UIMain.
		ui.tutorial = ui.gameObject.AddComponent<TutorialController>();
		// The limited-time offer is loaded from Resources when first opened.
		UnityEngine.Object.Destroy(ui.widgetLimitedTimeOffer.gameObject);
		// Destroy does not clear the field, so it is cleared here as well.
		ui.widgetLimitedTimeOffer = null;

		ui.achievementItems = Children<AchieveItem>(ui.widgetAchievement, "achievementItems", 17);
		// Each row's index picks its counter and goals in AchieveItem: rows 0-10 are the counters
		// and rows 11-16 the league cups.
		for(int i = 0; i < 17; i++) {
			ui.achievementItems[i].index = i;
		}
		ui.adButton = Scenes.Child<ADButton>(ui.widgetAchievement, "adButton");
		ui.dailyBonusItems = Children<DailyBonusItem>(ui.widgetDailyBonus, "dailyBonusItems", 28);
		ui.card_Open1 = Scenes.Child<UICard>(ui.ojOpen1.transform, "card_Open1");
		ui.card_Open2 = Children<UICard>(ui.ojOpen2.transform, "card_Open2", 10);
		// These arrays must be filled before the Parent call below moves their elements under
		// ojOpen2.
		Engine.Placeholder(ui, "textureOpenPackageCoin_Advance", 10);
		Engine.Placeholder(ui, "labelOpenPackageCoin", 10);

		Parent(ui, ui.widgetMain, "spriteAchievementDot", "spriteMoreGamesDot", "spriteDailyBonusDot", "spriteTeamManageDot", "spriteShopDot",
			"labelTimeBonus", "labelBonusAdd", "spriteTimeBonusCoin", "spriteTimeBonusDot", "btnLimitedTimeOffer");
		Parent(ui, ui.widgetAchievement, "scrollview_achievement", "panelAchievemant");
		Parent(ui, ui.widgetPackage, "labelNormalPackageCount", "labelAdvancePackageCount", "btnNormalPackage", "btnAdvancePackage",
			"textureTween_Normal", "textureTween_Advance", "textureTween_My", "labelTip");
		Parent(ui, ui.widgetPackage_Open, "ojOpen1", "ojOpen2", "btnSkip");
		// Child makes a new MyPackage object under the open-package panel, and the count label
		// goes under it.
		Parent(ui, Scenes.Child<UIWidget>(ui.widgetPackage_Open, "MyPackage"), "labelPackageRemainCardCount");
		Parent(ui, ui.ojOpen1.transform, "labelName", "labelLevel", "labelRate", "spriteUpgradeTag", "textureOpenPackageCoin", "textureOpenPackageEffect");
		Parent(ui, Scenes.Child<UIWidget>(ui.ojOpen1.transform, "CardCount"), "spriteCardCountProgress", "lableCardCount");
		Parent(ui, ui.ojOpen2.transform, "textureOpenPackageCoin_Advance", "labelOpenPackageCoin");
		Parent(ui, ui.widgetSetting, "widgetSetting_Small", "widgetCredits", "labelSettingTitle");
		Parent(ui, ui.widgetSetting_Small, "toggleMusicTag", "toggleSoundTag", "toggleNotificationTag");
		Parent(ui, ui.widgetDailyBonus, "textureReward", "spriteReward", "btnClaim", "btnDialyBack", "labelClaim", "labelRewardThing", "labelRewardCount");
		Parent(ui, ui.widgetExit, "btnExits", "labelExit");
		// The panels the code shows on demand start hidden, and so does the tutorial's hand beside them.
		foreach(Component hidden in new Component[] { ui.widgetAchievement, ui.widgetPackage, ui.widgetPackage_Open, ui.widgetSetting, ui.widgetDailyBonus, ui.widgetExit, ui.ojHand }) {
			hidden.gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// Makes size new children named name plus index, for example "dailyBonusItems0" to
	/// "dailyBonusItems27", each carrying a new T.
	/// </summary>
	static T[] Children<T>(Component parent, string name, int size) where T : Component
	{
		return Enumerable.Range(0, size).Select(i => Scenes.Child<T>(parent, name + i)).ToArray();
	}

	/// <summary>
	/// Moves the objects of the named fields (or of each element of an array field) under parent.
	/// </summary>
	static void Parent(UIMain ui, Component parent, params string[] fields)
	{
		foreach(string field in fields) {
			// Each name must match a public instance field of UIMain. Otherwise GetField returns
			// null and this line throws.
			object value = typeof(UIMain).GetField(field).GetValue(ui);
			// An array field is walked element by element, and a single value is wrapped so that
			// both share the loop. A GameObject is moved through its transform.
			foreach(object item in value is Array array ? array.Cast<object>() : new[] { value }) {
				(item as Component ?? ((GameObject)item).transform).transform.parent = parent.transform;
			}
		}
	}
}
