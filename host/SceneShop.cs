using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 7: the UIShop screen. The coin, gem and potion pages share six item slots under
/// widgetCoin; the ten cards sit on their backgrounds in the team page's scroll panel (the last two
/// in the S section, spriteRateS); the card dialog holds the card bought and its two prices, on
/// its NO (buy one) and YES (buy all) buttons.
/// </summary>
public static class SceneShop
{
	public static void Setup()
	{
		Scenes.Common();
		UIShop ui = Scenes.Root<UIShop>("UIShop");
		ui.ADbutton = Scenes.Child<ADButton>(ui.widgetCoin, "ADbutton");
		Engine.Placeholder(ui, "textureCoins", 6);
		Engine.Placeholder(ui, "textureGems", 6);
		Engine.Placeholder(ui, "texturePhysicals", 3);
		// Page buttons: team, coins, gems, potions.
		Engine.Placeholder(ui, "btnsInShop", 4);
		Engine.Placeholder(ui, "labelsInShop", 4);

		// The six item buttons (ButtonID 87-92).
		Transform[] slots = Enumerable.Range(0, 6).Select(i => Scenes.Child<UIButton>(ui.widgetCoin, "item" + i).transform).ToArray();
		Place(ui, slots, "textureCoinType", 6);
		Place(ui, slots, "labelReward", 6);
		// Every pack but the smallest removes the ads, so it carries the mark.
		Place(ui, slots.Skip(1).ToArray(), "spriteAdFree", 5);
		Place(ui, slots, "labelCost", 3);
		Place(ui, slots, "spritePhysicalGem", 3);
		Place(ui, slots, "labelDiscript", 3);
		Place(ui, slots, "labelDiscript_title", 3);

		ui.scroll_team.transform.parent = ui.widgetTeam.transform;
		ui.labelTip.transform.parent = ui.widgetTeam.transform;
		ui.widgetCollider.transform.parent = ui.scroll_team.transform;
		ui.spriteRateS.transform.parent = ui.scroll_team.transform;
		Engine.Placeholder(ui, "spriteCardsBg", 10);
		ui.cards = new UICard[10];
		for(int i = 0; i < 10; i++) {
			// The two gem-priced S cards sit in the S section, hidden with it.
			ui.spriteCardsBg[i].transform.parent = i < 8 ? ui.scroll_team.transform : ui.spriteRateS.transform;
			ui.cards[i] = Scenes.Child<UICard>(ui.spriteCardsBg[i], "cards" + i);
		}

		ui.dialog = Scenes.Child<UIDialog>(ui, "dialog");
		ui.cardBuy = Scenes.Child<UICard>(ui.dialog, "cardBuy");
		ui.labelLeft.transform.parent = ui.dialog.transform;
		ui.labelOneCost.transform.parent = ui.dialog.btnNo.transform;
		ui.spriteOneCost.transform.parent = ui.dialog.btnNo.transform;
		ui.labelAllCost.transform.parent = ui.dialog.btnYes.transform;
		ui.spriteAllCost.transform.parent = ui.dialog.btnYes.transform;
		ui.dialog.gameObject.SetActive(false);
	}


	/// <summary>
	/// Gives the array field <paramref name="field"/> <paramref name="size"/> elements, element i in slot i.
	/// </summary>
	static void Place(UIShop ui, Transform[] slots, string field, int size)
	{
		Engine.Placeholder(ui, field, size);
		Component[] items = (Component[])typeof(UIShop).GetField(field).GetValue(ui);
		for(int i = 0; i < size; i++) {
			items[i].transform.parent = slots[i];
		}
	}
}
