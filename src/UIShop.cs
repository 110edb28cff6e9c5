/*
 * Drives the shop screen, which has four pages: daily team cards, coin packs, gem packs and
 * potions. Start opens the page named by the static willShowShopType, and the page buttons switch
 * pages later. Each show_ method records the page in currentShopType so that handleClick can send
 * the shared purchase buttons to the right action. Clicking a card stores its slot in
 * currentIndexInTenCard, and the dialog's buy-one and buy-all buttons read that slot, so a card
 * must be clicked before those buttons do anything. Purchases change GameData counters and call
 * GameData.save after each change.
 */
using System;
using UnityEngine;


public class UIShop : Instance<UIShop>
{
	public Texture[] 	textureCoins;//要显示的五个东东的图片 
	public Texture[]	textureGems;//宝石
	public Texture[]	texturePhysicals;//体力药水的图片
	
	public UIWidget 	widgetCoin,widgetTeam;//金币、宝石页、球队页
	private ShopType 	currentShopType;//此次进入的是金币页还是宝石页
	
	public UISprite 		spriteRateS;
	public UISprite[] 		spriteCardsBg;//10张卡片的背景图
	/// <summary>
	/// Card slots go in pairs by grade: slots 0-1 are D, 2-3 are C, 4-5 are B, 6-7 are A and 8-9
	/// are the last row. Code that indexes addcount uses slot/2 to pick the pair.
	/// </summary>
	public UICard[]			cards;//10 cards
	public UILabel[] 		labelTitle;
	public UIWidget 		widgetCollider;//卡片的承载图，仅用于scrollView计算边界
	
	public UIDialog 		dialog;//卡片的dialog弹出
	public UICard 			cardBuy;//dialog中的卡片
	public UIPanel 			scroll_team;//scrollView
	public UILabel			labelLeft;//卡片剩余的个数
	public UILabel			labelOneCost,labelAllCost;//买一次和多次的花费
	public UISprite         spriteOneCost, spriteAllCost;

	/// <summary>
	/// Slot (0-9) of the card whose dialog was last opened. It is set only when a card is clicked,
	/// and both dialog buy buttons depend on it.
	/// </summary>
	private int currentIndexInTenCard;
	
	public UILabel labelTip;
	
	public UILabel[] 		labelsInShop;//button上的文字
	public UIButton[] 		btnsInShop;//四个page的切换按钮
	
	public UITexture[]		textureCoinType; //东东的图片
	public UILabel[]		labelReward;//显示获得的东西的数量
	public UISprite[]       spriteAdFree;
	
	public UILabel[]		labelCost;//希望东东的时候花费的钱
	
	public UISprite[]		spritePhysicalGem;//实力药方上方的Gem的图片
	public UILabel[]		labelDiscript;//实力药方上的文字
	public UILabel[]		labelDiscript_title;
	
	
	/// <summary>
	/// Static so it can be set before this scene loads. Start reads it once to choose the first
	/// page.
	/// </summary>
	public static ShopType  willShowShopType;

    public ADButton ADbutton;

	public UISprite spriteDot;

	/// <summary>
	/// Extra price added per card already bought today, indexed by slot/2. Pair 4 (slots 8 and 9)
	/// gets 0, so its price never rises.
	/// </summary>
	private int[] addcount = {15, 15, 20, 20, 0};

	void Awake()
	{
		base.Awake();
		
		// Runs before Start, so the loaded data is ready before any page or card refreshes.
		LoadData.LoadDataInResource ();
	}
	
	// Use this for initialization
	void Start () 
	{
		// Any value not listed here shows no page, and the widgets keep whatever active state they
		// had in the scene.
		switch (willShowShopType)
		{
			case ShopType.TEAM:
				show_team ();
				break;
			case ShopType.COINS:
				show_coin ();
				break;
			case ShopType.GEMS:
				show_gem ();
				break;
			case ShopType.PHYSICAL:
				show_physical ();
				break;
			default:
				
				break;
		}

		// Runs after the page is shown. When show_team has just shown the first-visit dialog it
		// has already cleared the flag, so the dot is hidden here.
		if (GameData.IsFirstEnterShopCard)
		{
			spriteDot.gameObject.SetActiveRecursively(true);
		}
		else
		{
			spriteDot.gameObject.SetActiveRecursively(false);
		}

		Instance<AudioController>.instance.play(AudioType.Music_main);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			handleBackEvent();
		}
	}
	
	private void handleBackEvent()
	{
		// While the tutorial is unfinished the Escape key does nothing.
		if (!GameData.IsFinishTutorial)
		{
			return;
		}
		
		// Closes the topmost layer first: the coin-group dialog, then the card dialog. Only when
		// neither is open does the key act as the Back button.
		if (Instance<UICoinGroup>.instance.isDialogShowing())
		{
			Instance<UICoinGroup>.instance.ClickDiaolg_No();
		}
		else
		{
			if (dialog.gameObject.active)
			{
				dialog.close();
			}
			else
			{
				handleClick(ButtonID.BTN_UISHOP_BACK);
			}
		}
	}
	
	
	private void show_team()
	{
		//****change the current state and show or hide the related widget****
		currentShopType = ShopType.TEAM;
		widgetTeam.gameObject.SetActiveRecursively(true);
		widgetCoin.gameObject.SetActiveRecursively(false);
		
		//重置所有卡片为初始状态
		for (int i = 0; i < 10; i++)
		{
			// Clears the focus state of every card, because the same card objects are reused each
			// time this page opens.
			cards[i].OnUnFocus();
		}
		
		//change 4 cilicked buttons' sprite
		changeClickButtonSprite(0);
		
		
		//**** Get today's cards' id ****
		if (GameHelper.isNextDay_Shop())
		{
			//A级始终加1
			GameData.indexInRateA ++;
			// Each grade keeps its own position in its rate list, and the positions are stored in
			// GameData so the rotation lasts between sessions.
			GameData.indexInRateB ++;
			GameData.indexInRateC ++;
			GameData.indexInRateD ++;
			
			// Wraps each position back to 0 once it reaches the list length. For example, with a
			// list of 4, position 3 becomes 4 and then 0.
			if (GameData.indexInRateD >= GameHelper.getRateDTeam().Length)
			{
				GameData.indexInRateD = 0;
			}
			if (GameData.indexInRateC >= GameHelper.getRateCTeam().Length)
			{
				GameData.indexInRateC = 0;
			}
			if (GameData.indexInRateB >= GameHelper.getRateBTeam().Length)
			{
				GameData.indexInRateB = 0;
			}
			if (GameData.indexInRateA >= GameHelper.getRateATeam().Length)
			{
				GameData.indexInRateA = 0;
			}
			
			//刷新可以购买的次数
			for (int i = 0; i < GameData.TodayCardLeft.Length; i++)
			{
				// Every slot's daily stock is reset to 100. The cost formula below counts
				// purchases as 100 minus the stock left.
				GameData.TodayCardLeft[i] = 100;
			}
			//如果昨天是周末
			if (GameHelper.isYestaodayWeekend_Shop())
			{
				//A级始终加1
				GameData.indexInRateA ++;
				// After a weekend day the positions move one more step, so each list advances two
				// entries on this day instead of one.
				GameData.indexInRateB ++;
				GameData.indexInRateC ++;
				GameData.indexInRateD ++;
				
				if (GameData.indexInRateD >= GameHelper.getRateDTeam().Length)
				{
					GameData.indexInRateD = 0;
				}
				if (GameData.indexInRateC >= GameHelper.getRateCTeam().Length)
				{
					GameData.indexInRateC = 0;
				}
				if (GameData.indexInRateB >= GameHelper.getRateBTeam().Length)
				{
					GameData.indexInRateB = 0;
				}
				if (GameData.indexInRateA >= GameHelper.getRateATeam().Length)
				{
					GameData.indexInRateA = 0;
				}
			}
		}
		
		//****Show the 10 cards****
		if (GameHelper.isWeekend_Shop())
		{
			// Weekend days show two cards per grade plus the last row. Other days show one card
			// per grade.
			team_setTwoCard ();
		}
		else
		{
			team_setOneCard ();
		}
		
		//Refresh scroll
		widgetCollider.height = 0;
		UIScrollView scrollView = scroll_team.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
		
		widgetCollider.height = (int)(scrollView.bounds.size.y + 20);
		
		//Close dialog
		dialog.gameObject.SetActiveRecursively(false);	
		
		//if Widescreen
		Transform parent = scroll_team.transform.parent;//keep the parent of scroll
		
		// Setting Transform.parent keeps the world transform, so while the scroll view sits under
		// this root its localScale shows its scale relative to the shop.
		scroll_team.transform.parent = transform;//temp set parent to be the root node of this script
		
		//if Widescreen
		if (Mathf.Abs(scroll_team.transform.localScale.x - scroll_team.transform.localScale.y) > 0.001f)
		{
			// If x and y scale differ, the scale is reset to one and the clip width is widened by
			// the screen aspect relative to 800x480. For example, 1280x720 gives
			// 1280*480/(800*720) ≈ 1.067.
			float number = Screen.width*480f/(800f*Screen.height);
			
			scroll_team.transform.localScale = Vector3.one;
			
			scroll_team.baseClipRegion = 
				new Vector4(scroll_team.baseClipRegion.x, scroll_team.baseClipRegion.y, 
				            scroll_team.baseClipRegion.z*number, scroll_team.baseClipRegion.w);
		}
		
		scroll_team.transform.parent = parent;//recover parent
		
		//Finally check frist enter
		if (GameData.IsFinishTutorial && GameData.IsFirstEnterShopCard)
		{
			//In case never trigger this dialog again
			GameData.IsFirstEnterShopCard = false;

			// Only shown once the tutorial is finished, and only the first time this page opens.
			Instance<UICoinGroup>.instance.dialog.show();
			Instance<UICoinGroup>.instance.dialog.setTitle("TODAY CARDS");
			Instance<UICoinGroup>.instance.dialog.setContent("You can buy some team cards in TODAY CARDS. The shop will show " +
				"some new cards in every day. Don't miss your favorite team!");
			Instance<UICoinGroup>.instance.dialog.showCloseOnly();

			spriteDot.gameObject.SetActiveRecursively(false);
		}
	}
	
	private void show_coin()
	{
		//****change the current state and show or hide the related widget****
		currentShopType = ShopType.COINS;
		widgetTeam.gameObject.SetActiveRecursively(false);
		widgetCoin.gameObject.SetActiveRecursively(true);
		
		//change 4 cilicked buttons' sprite
		changeClickButtonSprite(1);
		
		//Show coins
		for (int i = 0; i < 6; i++)
		{
			//open this coin textureObject
			textureCoinType[i].transform.parent.gameObject.SetActiveRecursively(true);
			
			//show image
			textureCoinType[i].mainTexture = textureCoins[i];
			textureCoinType[i].MakePixelPerfect();
			
			// Coin packs use all six item slots. The reward text comes from Global.shopreward_coin
			// at the same index.
			labelReward[i].text = "+" + Global.shopreward_coin[i];
		}
		
		for (int i = 0; i < 3; i++)
		{
			// Only the first three slots have a cost label. Its x is reset to 0 because the potion
			// page moves it to -15 to make room for its gem sprite.
			labelCost[i].text = "$" + Global.shop_cost_iap[i];
			labelCost[i].transform.localPosition = labelCost[i].transform.localPosition.setX(0);
			
			spritePhysicalGem[i].gameObject.SetActiveRecursively(false);
			labelDiscript[i].gameObject.SetActiveRecursively(false);
			labelDiscript_title[i].gameObject.SetActiveRecursively(false);
		}
		
		//Judge Free Ad item
        for (int i = 0; i < 5; i++)
        {
			// The ad-free badges are hidden only when the platform reports ad-free. Otherwise they
			// keep their current state. The loop covers five of the six slots.
			if (Platform.getIsAdFree())
			{
				spriteAdFree[i].gameObject.SetActiveRecursively(false);
			}
        }
        ADbutton.changeToCoin();
	}
	
	public void show_gem()
	{
		//****change the current state and show or hide the related widget****
		currentShopType = ShopType.GEMS;
		widgetTeam.gameObject.SetActiveRecursively(false);
		widgetCoin.gameObject.SetActiveRecursively(true);
		
		//change 4 cilicked buttons' sprite
		changeClickButtonSprite(2);
		
		//Show coins
		for (int i = 0; i < 6; i++)
		{
			//open this coin textureObject
			textureCoinType[i].transform.parent.gameObject.SetActiveRecursively(true);
			
			//show image
			textureCoinType[i].mainTexture = textureGems[i];
			textureCoinType[i].MakePixelPerfect();
			
			labelReward[i].text = "+" + Global.shopreward_gem[i];
		}
		
		for (int i = 0; i < 3; i++)
		{
			labelCost[i].text = "$" + Global.shop_cost_iap[i];
			// Same layout as the coin page, with gem textures, gem rewards and the same real-money
			// prices.
			labelCost[i].transform.localPosition = labelCost[i].transform.localPosition.setX(0);
			
			spritePhysicalGem[i].gameObject.SetActiveRecursively(false);
			labelDiscript[i].gameObject.SetActiveRecursively(false);
			labelDiscript_title[i].gameObject.SetActiveRecursively(false);
		}
		
		//Judge Free Ad item
        for (int i = 0; i < 5; i++)
        {
            if (Platform.getIsAdFree())
            {
                spriteAdFree[i].gameObject.SetActiveRecursively(false);
            }
        }

        // Switches the ad button to its gem mode. The potion page does not change it.
        ADbutton.changeToGem();
	}
	
	private void show_physical()
	{
		//****change the current state and show or hide the related widget****
		currentShopType = ShopType.PHYSICAL;
		widgetTeam.gameObject.SetActiveRecursively(false);
		widgetCoin.gameObject.SetActiveRecursively(true);
		
		//change 4 cilicked buttons' sprite
		changeClickButtonSprite(3);
		
		
		//show potion
		for (int i = 0; i < 6; i++)
		{
			//前三个显示东西
			if (i < 3)
			{
				//open this coin textureObject
				textureCoinType[i].transform.parent.gameObject.SetActiveRecursively(true);
				
				//show image
				textureCoinType[i].mainTexture = texturePhysicals[i];
				// Potions fill only the first three slots. Their reward labels are hidden because
				// the potion gives no count.
				textureCoinType[i].MakePixelPerfect();
				
				labelReward[i].gameObject.SetActiveRecursively(false);
			}
			//其他平台隐藏
			else
			{
				// Slots 3-5 are hidden on this page, and show_coin and show_gem turn them back on.
				textureCoinType[i].transform.parent.gameObject.SetActiveRecursively(false);
			}	
		}
		
		
		for (int i = 0; i < 3; i++)
		{
			// Potions are priced in gems, so the label shows a plain number instead of a dollar
			// price. It is moved left for the gem sprite that is turned on below.
			labelCost[i].text = Global.shopcost_physical[i].ToString();
			labelCost[i].transform.localPosition = labelCost[i].transform.localPosition.setX(-15);
			
			spritePhysicalGem[i].gameObject.SetActiveRecursively(true);
			spriteAdFree[i].gameObject.SetActiveRecursively(false);
			labelDiscript[i].gameObject.SetActiveRecursively(true);
			labelDiscript_title[i].gameObject.SetActiveRecursively(true);
		}
	}
	
	//Show 10 cards in one raw
	private void team_setOneCard()
	{
		//Set the positions of all spriteCardsBg
		for (int i = 0; i < 10; i++)
		{
			// Odd slots are hidden and even slots are centred, so the visible cards are 0, 2, 4, 6
			// and 8.
			if ( i % 2 == 1)
			{
				spriteCardsBg[i].gameObject.SetActiveRecursively(false);
			}
			else
			{
				spriteCardsBg[i].transform.localPosition = spriteCardsBg[i].transform.localPosition.setX(0);
			}
			
			
			if (i/2 == 0)
			{
				cards[i].indexInTeamData = GameHelper.getRateDTeam()[GameData.indexInRateD];
			}
			else if (i/2 == 1)
			{
				cards[i].indexInTeamData = GameHelper.getRateCTeam()[GameData.indexInRateC];
			}
			else if (i/2 == 2)
			{
				cards[i].indexInTeamData = GameHelper.getRateBTeam()[GameData.indexInRateB];
			}
			else if (i/2 == 3)
			{
				cards[i].indexInTeamData = GameHelper.getRateATeam()[GameData.indexInRateA];
			}
			else
			{
				// Slot 8 (and the hidden 9) also shows the current A-grade team, because the S row
				// is not used on weekdays.
				cards[i].indexInTeamData = GameHelper.getRateATeam()[GameData.indexInRateA];
			}
			
			
			cards[i].refreshInfomation();
		}
		
		//Hide "S" label
		spriteRateS.gameObject.SetActiveRecursively(false);
	}
	
	//Show 10 cards in two raws
	private void team_setTwoCard()
	{
		//Set the positions of all spriteCardsBg
		for (int i = 0; i < 8; i++)
		{
			// Slots 0-7 are laid out in two columns, with odd slots at x=55 and even slots at
			// x=-55.
			if ( i % 2 == 1)
			{
				spriteCardsBg[i].transform.localPosition = spriteCardsBg[i].transform.localPosition.setX(55);
			}
			else
			{
				spriteCardsBg[i].transform.localPosition = spriteCardsBg[i].transform.localPosition.setX(-55);
			}
				
		}
		
		cards[0].indexInTeamData = GameHelper.getRateDTeam()[GameData.indexInRateD];
		// The second card of each grade is the next entry in its list, with wraparound. For
		// example, position 4 in a list of 5 pairs with position 0.
		cards[1].indexInTeamData = GameHelper.getRateDTeam()[(GameData.indexInRateD+1)%GameHelper.getRateDTeam().Length];
		
		cards[2].indexInTeamData = GameHelper.getRateCTeam()[GameData.indexInRateC];
		cards[3].indexInTeamData = GameHelper.getRateCTeam()[(GameData.indexInRateC+1)%GameHelper.getRateCTeam().Length];
		
		cards[4].indexInTeamData = GameHelper.getRateBTeam()[GameData.indexInRateB];
		cards[5].indexInTeamData = GameHelper.getRateBTeam()[(GameData.indexInRateB+1)%GameHelper.getRateBTeam().Length];
		
		cards[6].indexInTeamData = GameHelper.getRateATeam()[GameData.indexInRateA];
		cards[7].indexInTeamData = GameHelper.getRateATeam()[(GameData.indexInRateA+1)%GameHelper.getRateATeam().Length];
		
		//最后两张S卡
		if (GameHelper.isUserHaveTeam (30) || GameHelper.isUserHaveTeam (31))
		{
			//最后两张S卡都有
			if (GameHelper.isUserHaveTeam (30) && GameHelper.isUserHaveTeam (31))
			{
				// Slots 8 and 9 hold teams 30 and 31 only when isUserHaveTeam is true for them. If
				// only one is true, it fills both slots and slot 9's background is hidden.
				spriteCardsBg[8].transform.localPosition = spriteCardsBg[8].transform.localPosition.setX(55);
				spriteCardsBg[9].transform.localPosition = spriteCardsBg[9].transform.localPosition.setX(-55);
				
				cards[8].indexInTeamData = 30;
				cards[9].indexInTeamData = 31;
			}
			else
			{
				spriteCardsBg[8].transform.localPosition = spriteCardsBg[8].transform.localPosition.setX(0);
				spriteCardsBg[9].gameObject.SetActiveRecursively(false);
				
				if (GameHelper.isUserHaveTeam(30))
				{
					cards[8].indexInTeamData = 30;
					cards[9].indexInTeamData = 30;
				}
				else
				{
					cards[8].indexInTeamData = 31;
					cards[9].indexInTeamData = 31;
				}
			}
		}
		//没有这俩S级卡
		else
		{
			//Hide the S label bg
			spriteRateS.gameObject.SetActiveRecursively(false);
		}
		
		for (int i = 0; i < 10; i++)
		{
			cards[i].refreshInfomation();
		}
	}
	
	
	//Game logic response
	public void handleClick(ButtonID id)
	{
		//Buy physical or coin or gem
		if ((int)id >= 87 && (int)id <= 92)
		{
			// IDs 87-92 are the six item buttons shared by the coin, gem and potion pages, so the
			// current page decides what the button buys.
			if (currentShopType == ShopType.COINS)
			{
				//these constant sould be the same as the sequence of plugin
				Platform.callBilling((int)id - 87);
			}
			else if (currentShopType == ShopType.GEMS)
			{
				// Billing indices are 0-5 for coin packs and 6-11 for gem packs. OnIAPSuccess
				// receives the same numbering.
				Platform.callBilling(6 + (int)id - 87);
			}
			else if (currentShopType == ShopType.PHYSICAL)
			{
				// indexOfBuyPhysical is 1-based, so any value above 0 means a potion is already
				// active and no new one can be bought.
				if (GameData.indexOfBuyPhysical > 0)
				{
					Instance<UICoinGroup>.instance.dialog.show();
					Instance<UICoinGroup>.instance.dialog.setTitle("TIPS");
					Instance<UICoinGroup>.instance.dialog.setContent("Your last potion is still in effect. It will not cost any physical point in your each games.");
					Instance<UICoinGroup>.instance.dialog.showOk();
					
					return;
				}
				
				
				if (Instance<UICoinGroup>.instance.cost(Global.shopcost_physical[(int)id-87], CoinType.GEM))
				{
					//Note: this should be check before dialog animation showing
					GameData.TimeOfBuyPhysical = (System.DateTime.Today - new System.DateTime(2000, 1, 1)).Days * 24 * 3600 
												+ System.DateTime.Now.Hour * 3600 
												+ System.DateTime.Now.Minute * 60 
												+ System.DateTime.Now.Second;
					GameData.indexOfBuyPhysical = (int)id-87 + 1;//Let it not be 0
					
					//Show rewardAnimation
					if (GameData.HeartCount != 10)
					{
						// The animation amount grows with the potion slot, 5 hearts per step. For
						// example, id 88 is slot 1 and animates 10 hearts. If hearts are already
						// at 10 it animates 5.
						Instance<UICoinGroup>.instance.rewardAnimation(CoinType.HEART, 
						                                               textureCoinType[(int)id-87].transform.localPosition, 
						                                               5*((int)id-87+1), 
						                                               textureCoinType[(int)id-87].transform.parent);
					}
					else
					{
						Instance<UICoinGroup>.instance.rewardAnimation(CoinType.HEART, 
						                                               textureCoinType[(int)id-87].transform.localPosition, 
						                                               5, 
						                                               textureCoinType[(int)id-87].transform.parent);
					}
					
					
					//Set count to 10
					GameData.HeartCount = 10;
					Instance<UICoinGroup>.instance.refresh();
					GameData.save();
					
					//Plugin : flurry
					Platform.flurryEventBuyPhysical((int)id-87);
					
					return;
				}
				else
				{
					// When the gem cost fails, the gem page opens so the player can buy more gems.
					show_gem();
				}
			}
			
			return;
		}
		
		//Click card in shop
		if ((int)id >= 93 && (int)id <= 102)
		{
			// IDs 93-102 map to card slots 0-9.
			currentIndexInTenCard = (int)id - 93;
			
			cardBuy.indexInTeamData = cards[currentIndexInTenCard].indexInTeamData;
			
			dialog.show();
			cardBuy.refreshInfomation();
			cardBuy.OnUnFocus();
			
			hideTip();
			
			//Set cost sprites
            if (currentIndexInTenCard >= 8)
            {
                // Slots 8 and 9 are paid in gems and the rest in coins, so the cost icons change
                // to match.
                spriteOneCost.spriteName = "sprite_coingroup_gem";
                spriteAllCost.spriteName = "sprite_coingroup_gem";
            }
            else
            {
                spriteOneCost.spriteName = "sprite_coingroup_coin";
                spriteAllCost.spriteName = "sprite_coingroup_coin";
            }
            spriteOneCost.MakePixelPerfect();
            spriteOneCost.transform.localScale = Vector3.one * 0.8f;
            spriteAllCost.MakePixelPerfect();
            spriteAllCost.transform.localScale = Vector3.one * 0.8f;


			
			labelLeft.text = "x" + GameData.TodayCardLeft[currentIndexInTenCard];
			
			if (GameData.TodayCardLeft[currentIndexInTenCard] == 0)
			{
				labelOneCost.text = "0";
			}
			else
			{
				// The price of the next card is the base cost plus one increment for each card
				// already bought today. For example, slot 2 with 98 left costs base + 2*15.
				labelOneCost.text = (Global.card_today_cost[currentIndexInTenCard] + 
				                     (100-GameData.TodayCardLeft[currentIndexInTenCard]) * addcount[currentIndexInTenCard/2]).ToString();
			}
			
			// The total for the rest of today's stock, starting from the next card's price.
			labelAllCost.text = getAllCost(Global.card_today_cost[currentIndexInTenCard] + 
			                               (100-GameData.TodayCardLeft[currentIndexInTenCard]) * addcount[currentIndexInTenCard/2],
			                               addcount[currentIndexInTenCard/2],
			                               GameData.TodayCardLeft[currentIndexInTenCard]).ToString();
			
			if (GameData.TodayCardLeft[currentIndexInTenCard] == 0)
			{
				// The button sprite shows sold-out when no stock is left. The buy handlers also
				// return early in that case.
				labelOneCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn3";
				labelAllCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn3";
			}
			else
			{
				labelOneCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn";
				labelAllCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn";
			}
			return;
		}
		
		switch (id)
		{
			case ButtonID.BTN_UISHOP_TEAM:
				if (currentShopType != ShopType.TEAM)
				{
					show_team ();
					Instance<AudioController>.instance.play(AudioType.Sound_tag);
				}
				break;
			case ButtonID.BTN_UISHOP_COINS:
				show_coin ();
				Instance<AudioController>.instance.play(AudioType.Sound_tag);
				break;
			case ButtonID.BTN_UISHOP_GEMS:
				show_gem ();
				Instance<AudioController>.instance.play(AudioType.Sound_tag);
				break;
			case ButtonID.BTN_UISHOP_PHYSICAL:
				show_physical ();
				Instance<AudioController>.instance.play(AudioType.Sound_tag);
				break;
			case ButtonID.BTN_UISHOP_BACK:
				if (SceneController.preLevel ==4)
				{
					// A match's shop returns to the screen its mode starts from.
					if (UIChooseMode.gameMode == GameMode.LEVELMODE)
					{
						SceneController.loadNextScene(8);
					}
					else if (UIChooseMode.gameMode != GameMode.QUICKPLAY)
					{
						SceneController.loadNextScene(5);
					}
					else
					{
						SceneController.loadNextScene(2);
					}
				}
				else
				{
					//Load Level : Frist to show loading scene
					SceneController.backToPreScene() ;
				}
				break;
				
			case ButtonID.BTN_DIALOG_NO:
				// BTN_DIALOG_NO buys a single card of the selected slot.
				if (GameData.TodayCardLeft[currentIndexInTenCard] == 0)
				{
					return;
				}
				
				bool isYes;
				//Gems
				if (currentIndexInTenCard >= 8)
				{
					// Gem cards cost a flat card_today_cost each. Coin cards use the rising price
					// shown on labelOneCost.
					isYes = Instance<UICoinGroup>.instance.cost(
						Global.card_today_cost[currentIndexInTenCard],
						CoinType.GEM);
				}
				//Coins
				else
				{
					isYes = Instance<UICoinGroup>.instance.cost(
						Global.card_today_cost[currentIndexInTenCard] + (100-GameData.TodayCardLeft[currentIndexInTenCard]) * addcount[currentIndexInTenCard/2],
						CoinType.COIN);
				}
				
				if (isYes)
				{
					//Show tip first
					showTip();
					
					// Stock is reduced before the labels are rebuilt, so they show the price of
					// the following card.
					GameData.TodayCardLeft[currentIndexInTenCard]--;
					labelLeft.text = "x" + GameData.TodayCardLeft[currentIndexInTenCard];
					
					labelOneCost.text = (Global.card_today_cost[currentIndexInTenCard] + 
				                     (100-GameData.TodayCardLeft[currentIndexInTenCard]) * addcount[currentIndexInTenCard/2]).ToString();
			
					labelAllCost.text = getAllCost(Global.card_today_cost[currentIndexInTenCard] + 
					                               (100-GameData.TodayCardLeft[currentIndexInTenCard]) * addcount[currentIndexInTenCard/2]		                               ,addcount[currentIndexInTenCard/2],
					                               GameData.TodayCardLeft[currentIndexInTenCard]).ToString();

					// Owned copies are counted per team index, not per slot.
					GameData.CardsCount[cardBuy.indexInTeamData]++;
					cardBuy.refreshInfomation();
					GameData.save();
					
					//update button
					if (GameData.TodayCardLeft[currentIndexInTenCard] == 0)
					{
						labelOneCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn3";
						labelAllCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn3";
						
						labelOneCost.text = "0";
					}
					
					//Platform : flurry
					if (MathHelper.isArrayHaveNum(GameHelper.getRateSTeam(), cardBuy.indexInTeamData))
					{
						// Single purchases send even event codes 0, 2, 4, 6 and 8 for grades S, A,
						// B, C and D. The S list is checked first, so a team in several lists
						// reports the first grade that matches.
						Platform.flurryEventBuyCard(0);
					}
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(2);
					}
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateBTeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(4);
					}
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateCTeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(6);
					}	
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateDTeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(8);
					}	
					
				}
				else
				{
					if (currentIndexInTenCard >= 8)
					{
						// When the player cannot pay, the matching currency page opens and the
						// card dialog closes.
						show_gem();
					}
					else
					{
						show_coin();
					}
					
					//close dialog
					dialog.close();
				}
				
				break;
			// BTN_DIALOG_YES buys all of the slot's remaining stock in one payment.
			case ButtonID.BTN_DIALOG_YES:
				if (GameData.TodayCardLeft[currentIndexInTenCard] == 0)
				{
					return;
				}
				
				bool isFinish;
				//Gems
				if (currentIndexInTenCard >= 8)
				{
					// Gem cards cost the flat price times the stock left, with no increment.
					isFinish = Instance<UICoinGroup>.instance.cost(
						Global.card_today_cost[currentIndexInTenCard] * GameData.TodayCardLeft[currentIndexInTenCard],
						CoinType.GEM);
				}
				//Coins
				else
				{
					// Coin cards pay the arithmetic-series total that labelAllCost shows.
					isFinish = Instance<UICoinGroup>.instance.cost(
						getAllCost(Global.card_today_cost[currentIndexInTenCard] + 
							(100 - GameData.TodayCardLeft[currentIndexInTenCard]) * addcount[currentIndexInTenCard / 2],
							addcount[currentIndexInTenCard/2],
							GameData.TodayCardLeft[currentIndexInTenCard]),
						CoinType.COIN);
				}
				
				if (isFinish)
				{
					//Show tip first
					showTip();
					
					// Owned copies are added before the stock is zeroed, because the amount added
					// is the stock that was left.
					GameData.CardsCount[cardBuy.indexInTeamData] += GameData.TodayCardLeft[currentIndexInTenCard];
					cardBuy.refreshInfomation();
					
					GameData.TodayCardLeft[currentIndexInTenCard] = 0;
					GameData.save();
					labelLeft.text = "x0";
					
					labelOneCost.text = "0";					
					labelAllCost.text = "0";
					
					if (GameData.TodayCardLeft[currentIndexInTenCard] == 0)
					{
						labelOneCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn3";
						labelAllCost.transform.parent.GetComponent<UIButton>().normalSprite="sprite_dialog_btn3";
					}
					
					//Platform : flurry
					if (MathHelper.isArrayHaveNum(GameHelper.getRateSTeam(), cardBuy.indexInTeamData))
					{
						// Buy-all purchases send the odd event codes 1, 3, 5, 7 and 9 for grades
						// S, A, B, C and D.
						Platform.flurryEventBuyCard(1);
					}
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(3);
					}
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateBTeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(5);
					}
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateCTeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(7);
					}	
					else if (MathHelper.isArrayHaveNum(GameHelper.getRateDTeam(), cardBuy.indexInTeamData))
					{
						Platform.flurryEventBuyCard(9);
					}
				}
				else
				{
					if (currentIndexInTenCard >= 8)
					{
						show_gem();
					}
					else
					{
						show_coin();
					}
					
					//close dialog
					dialog.close();
				}
				
				break;
			default:
				// Any ID not handled above is only logged.
				LogUtils.Error("not find id: " + id);
				break;
		}
	}
	
	//response to the callback function compose in the final plugin runing in final platform
	public void OnIAPSuccess(int index)
	{
		//iap order from 0-6 coin and 6-12 gem
		
		if (index < 6)
		{
			// Indices 0-5 are coin packs and 6-11 are gem packs. Gem indices are reduced by 6 to
			// find the item slot where the reward animation starts.
			Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, 
			                                               textureCoinType[index].transform.localPosition, 
			                                               Global.shopreward_coin[index], 
			                                               textureCoinType[index].transform.parent);
		}
		else if (index >= 6 && index < 12)
		{
			Instance<UICoinGroup>.instance.rewardAnimation(CoinType.GEM, 
			                                               textureCoinType[index-6].transform.localPosition, 
			                                               Global.shopreward_gem[index-6], 
			                                               textureCoinType[index-6].transform.parent);
		}
		
		// Any pack except the first in each group (index 0 or 6) hides the ad-free badges.
		if (index % 6 > 0)
		{
			for (int i = 0; i < 5; i++)
			{
				spriteAdFree[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		Platform.flurryEventIAP(index);
	}
	
	
	//Tool function
	private int getAllCost(int a1, int d, int n)
	{
		//Arithmetic Progression
		return n*a1 + (n-1)*n*d/2;
	}
	
	//change 4 cilicked buttons' sprite
	private void changeClickButtonSprite(int current)
	{
		// Tab order is 0 team, 1 coins, 2 gems, 3 potions. The active tab gets the first sprite
		// and dark text, and the others get the second sprite and white text.
		for (int i = 0; i < btnsInShop.Length; i++)
		{
			if (i == current)
			{
				btnsInShop[i].normalSprite = "sprite_teammanage_btn1";
				labelsInShop[i].color = new Color(22f/255f, 30f/255f, 39f/255f);
			}
			else
			{
				btnsInShop[i].normalSprite = "sprite_teammanage_btn2";
				labelsInShop[i].color = Color.white;
			}
		}
	}
	
	//Show where you get the card
	private void showTip()
	{
		labelTip.gameObject.SetActiveRecursively(true);
		// The team name comes from LoadData.teamDatas at the purchased card's team index.
		labelTip.text = "You got " + LoadData.teamDatas[cardBuy.indexInTeamData].data_name.ToUpper() + " card.";
		
		//Position animation
		TweenPosition tp = labelTip.GetComponent<TweenPosition>();
		tp.enabled = true;
		// The label rises from y=50 to y=70 over 1.3 seconds.
		tp.from = new Vector3(0, 50, 0);
		tp.to = new Vector3(0, 70, 0);
		tp.method = UITweener.Method.EaseOut;
		tp.duration = 1.3f;
		tp.ResetToBeginning();
		tp.PlayForward();
		
		// The old callbacks are cleared before hideTip is added, so repeated purchases do not
		// stack more than one callback on the tween.
		tp.onFinished.Clear();
		tp.SetOnFinished(new EventDelegate.Callback(hideTip));
		
		//Alpha animation
		TweenAlpha ta = labelTip.GetComponent<TweenAlpha>();
		ta.enabled = true;
		ta.from = 1;
		ta.to = 0;
		ta.method = UITweener.Method.EaseOut;
		// The fade starts after 0.8 seconds and lasts 0.5 seconds, so it ends together with the
		// 1.3-second rise.
		ta.delay = 0.8f;
		ta.duration = 0.5f;
		ta.ResetToBeginning();
		ta.PlayForward();
	}
	
	//hide tip label when callback
	private void hideTip()
	{
		// Called when the position tween finishes, and also when a card dialog opens, so a tip
		// from an earlier purchase never stays on screen.
		labelTip.gameObject.SetActiveRecursively(false);
	}
}
