using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 8: the UIChooseLevel screen; its three panels (level list, quests, team choice) each hold
/// what the code shows with them.
/// </summary>
public static class SceneChooseLevel
{
	public static void Setup()
	{
		Scenes.Common();
		UIChooseLevel ui = Scenes.Root<UIChooseLevel>("UIChooseLevel");
		// The level item prefab Awake clones 40 times; as a prefab it is not in the scene itself.
		ui.ojLevelItem.AddComponent<LevelItem>();
		ui.ojLevelItem.SetActive(false);
		ui.cardOpponent = Scenes.Child<UICard>(ui.widgetLevelQuest.transform, "cardOpponent");
		ui.cards_ChooseTeam = Enumerable.Range(0, 4).Select(i => Scenes.Child<UICard>(ui.widgetChooseTeam.transform, "cards_ChooseTeam" + i)).ToArray();
		Engine.Placeholder(ui, "labelQusets", 3);
		Engine.Placeholder(ui, "spriteStars", 3);
		Engine.Placeholder(ui, "textureMiddleLines", 3);
		ui.labelLocation.text = Global.str_location[0];
		// No panel is current before Start shows one.
		UnityEngine.Object.Destroy(ui.currentWidget.gameObject);
		ui.currentWidget = null;

		Parent(ui, ui.widgetChooseLevel.transform, "scrollView", "labelStarCount", "textureClickBg");
		Parent(ui, ui.scrollView.transform, "textureMiddleLines");
		Parent(ui, ui.widgetLevelQuest.transform, "labelLevel", "labelQusets", "spriteStars", "textureWin", "textureLose", "ojRightPart");
		// The quest panel's Next button, hidden with the right part after the last level.
		Parent(ui, ui.ojRightPart.transform, "labelNext");
		Parent(ui, ui.widgetChooseTeam.transform, "labelLocation");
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
