/*
 * Runs the main menu scene. A single component switches among the main, achievement, package,
 * package-opening, settings, daily bonus, exit and limited-time-offer panels, and keeps
 * currentWidget pointing at the panel on top so that Escape in Update can be routed through
 * handleBackEvent. Every button press reaches handleClick as a ButtonID and is filtered by
 * acceptID, which lets the tutorial lock input to one button; the press then calls a show_ method,
 * changes GameData or loads a scene by index. Opening a package is a chain: show_package_open
 * draws ten cards, init_package_open credits them one at a time, and the skip button credits the
 * rest at once. Update also counts down the five-minute time bonus and closes the limited-time
 * offer after 48 hours.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Reached as Instance&lt;UIMain&gt;.instance, including from inside its own handlers. The private
/// fields hold the state of the package being opened and the panel currently shown.
/// </summary>
public class UIMain : Instance<UIMain>
{
    /// <summary>
    /// Static, so it keeps its value across scene loads. When true, the package panel's back action
    /// loads scene 6 instead of returning to the main panel. Opening the package panel from the
    /// main menu clears it, and the card-getting tutorial step sets it.
    /// </summary>
    public static bool isPackageBackToTeamManage = false;
    /// <summary>
    /// Static record of the panel to reopen when this scene starts again. show_main,
    /// show_achievement and show_package each write their own value here, and Start switches on it.
    /// show_package_open leaves it unchanged, so it stays PACKAGE while cards are opened.
    /// </summary>
    public static WidgetType_Main willShowWidgetType;
    public UIWidget widgetMain;
    public UIWidget widgetAchievement;
    public UIWidget widgetPackage;
    public UIWidget widgetPackage_Open;
    public UIWidget widgetSetting;
    public UIWidget widgetDailyBonus;
    public UIWidget widgetExit;
    public UIWidget widgetLimitedTimeOffer;
    /// <summary>
    /// Panel currently on top. handleBackEvent and checkLimitedTimeOffer compare it by reference
    /// against the widget fields to decide what to do. Every show_ method and every dismiss in
    /// handleClick therefore sets it.
    /// </summary>
    private UIWidget currentWidget;
    public GameObject ojBg;
    public UISprite spriteAchievementDot;
    public UISprite spriteMoreGamesDot;
    public UISprite spriteDailyBonusDot;
    public UISprite spriteTeamManageDot;
    public UISprite spriteShopDot;
    public GameObject ojOpen1;
    public GameObject ojOpen2;
    public UILabel labelNormalPackageCount;
    public UILabel labelAdvancePackageCount;
    public UILabel labelPackageRemainCardCount;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelRate;
    public UILabel lableCardCount;
    public UISprite spriteCardCountProgress;
    public UISprite spriteUpgradeTag;
    public UICard card_Open1;
    public UICard[] card_Open2;
    /// <summary>
    /// Team indexes of the ten cards drawn for the package being opened. show_package_open fills
    /// it; init_package_open, showEffect, isCanUpgrade and the skip button read it.
    /// </summary>
    private int[] packageResult;
    /// <summary>
    /// Cards of packageResult already revealed one by one, from 0 to 10. The card on display is
    /// packageResult[indexInPackage - 1], and 10 means the package is finished and the next button
    /// leaves.
    /// </summary>
    private int indexInPackage;
    public UITexture textureOpenPackageEffect;
    public UITexture textureOpenPackageCoin;
    public UITexture[] textureOpenPackageCoin_Advance;
    public UILabel[] labelOpenPackageCoin;
    public UILabel labelTip;
    public UIButton btnNormalPackage;
    public UIButton btnAdvancePackage;
    public UIButton btnSkip;
    public UITexture textureTween_Normal;
    public UITexture textureTween_Advance;
    public UITexture textureTween_My;
    /// <summary>
    /// Which kind of package is being opened. It selects the draw in show_package_open and the
    /// packageReward_normal or packageReward_Advance table used when a card is converted to coins.
    /// </summary>
    private bool isNormalPackage;
    public AchieveItem[] achievementItems;
    public UIScrollView scrollview_achievement;
    public UIPanel panelAchievemant;
    public DailyBonusItem[] dailyBonusItems;
    public UITexture textureReward;
    public UISprite spriteReward;
    public UIButton btnClaim;
    public UIButton btnDialyBack;
    public UILabel labelClaim;
    public UILabel labelRewardThing;
    public UILabel labelRewardCount;
    public UILabel labelTimeBonus;
    public UILabel labelBonusAdd;
    public UISprite spriteTimeBonusCoin;
    public UISprite spriteTimeBonusDot;
    public UIToggle toggleMusicTag;
    public UIToggle toggleSoundTag;
    public UIToggle toggleNotificationTag;
    public UIWidget widgetSetting_Small;
    public UIWidget widgetCredits;
    public UILabel labelSettingTitle;
    /// <summary>
    /// True while the credits page replaces the small settings page, so that the settings back
    /// button returns to settings instead of dismissing the dialog.
    /// </summary>
    private bool isShowingCredits;
    public UITexture btnLimitedTimeOffer;
    public UIButton btnExits;
    public UILabel labelExit;
    public UIDialog dialog;
    public TutorialController tutorial;
    public UITexture ojHand;
    /// <summary>
    /// Particle object spawned by showEffect for a revealed card. It is created with no parent, so
    /// hideEffect and OnDestroy destroy it explicitly rather than relying on this panel's
    /// hierarchy.
    /// </summary>
    private GameObject ojEffect_OpenPackage;
    /// <summary>
    /// Input gate for handleClick. A value below zero ignores every click, zero lets any button
    /// through, and a positive value lets through only the ButtonID with that number. Tutorial
    /// steps set it so that only the button under the hand responds.
    /// </summary>
    public int acceptID;
    public ADButton adButton;
    /// <summary>
    /// Runs the base OnDestroy first, then destroys the free-standing particle object, which would
    /// otherwise remain in the scene root. It also drops the reference to the lazily created offer
    /// panel.
    /// </summary>
    void OnDestroy()
    {
        base.OnDestroy();
        if (ojEffect_OpenPackage != null)
        {
            Destroy(ojEffect_OpenPackage);
            ojEffect_OpenPackage=null;
        }
        if (widgetLimitedTimeOffer != null)
        {
            widgetLimitedTimeOffer = null;
        }
    }
    /// <summary>
    /// Fills LoadData from resources in Awake, after the base Awake. Unity runs every Awake before
    /// any Start, so LoadData.teamDatas is ready when Start opens a panel or the package code reads
    /// team names, rates and types.
    /// </summary>
    void Awake()
    {
        base.Awake();

        LoadData.LoadDataInResource();
    }
    /// <summary>
    /// Stamps the offer start on the first visit, reopens the remembered panel, starts the main
    /// music and handles the platform's one-time loading and full-screen calls.
    /// </summary>
    void Start()
    {
        //init UI
        if (GameData.TimeStartGameTimeLimit == 0 && !GameData.IsCloseLimitedTimeOffer)
        {
            // Seconds since the start of the year: day of year × 86400 plus the time of day. For
            // example, day 40 at 10:30:15 gives 3,456,000 + 37,815 = 3,493,815. Zero means the
            // offer has not started, so the stamp is written only once while the offer is still
            // open.
            GameData.TimeStartGameTimeLimit = System.DateTime.Now.DayOfYear * 24 * 3600 + System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
        }
        // Only ACHIEVEMENT, MAIN and PACKAGE open a panel. Any other value of willShowWidgetType
        // leaves the panels in the state the scene loaded them with.
        switch (willShowWidgetType)
        {
            case WidgetType_Main.ACHIEVEMENT:
                {
                    show_achievement();
                } break;
            case WidgetType_Main.MAIN:
                {
                    show_main();
                } break;
            case WidgetType_Main.PACKAGE:
                {
                    show_package();
                } break;

        }
        Instance<AudioController>.instance.play(AudioType.Music_main);

        // The static flag stays set across scene loads, so hiding the fake loading screen and the
        // optional full-screen call happen only on the first Start that finds the flag false.
        if (!Platform.isFeatureViewShowed)
        {
            Platform.isFeatureViewShowed = true;
            Platform.hideFakeLoading();
            if (Platform.isFullScreenReady())
            {
                Platform.showFullScreen(false);
            }
        }

    }

    void Update()
    {
        // The countdown runs only while no bonus is waiting to be claimed and entries remain in
        // Global.timeBonus. indexOfTimeBonus equal to the array length means every entry has been
        // paid, and no index past the end is read.
        if (!GameData.IsTimeBonusWaitClaim && GameData.indexOfTimeBonus < Global.timeBonus.Length)
        {
            // After 300 seconds of real time since Platform.timeBonusTime, the next entry becomes
            // claimable and the label switches from the countdown to the coin amount. The coin and
            // dot icons are turned on here only when the main panel is on top.
            if (Time.realtimeSinceStartup - Platform.timeBonusTime >= 300)
            {
                GameData.IsTimeBonusWaitClaim = true;
                labelTimeBonus.text = Global.timeBonus[GameData.indexOfTimeBonus] + "";
                if (currentWidget == widgetMain)
                {
                    spriteTimeBonusCoin.gameObject.SetActiveRecursively(true);
                    spriteTimeBonusDot.gameObject.SetActiveRecursively(true);
                }
            }
            else
            {
                // Builds mm:ss in the shared Global.stringBuilder, which is cleared first because
                // it may still hold earlier text. Minutes are 4 minus whole elapsed minutes, and
                // seconds are 59 minus elapsed seconds mod 60, zero-padded. For example, 75 s
                // elapsed gives 4 - 1 = 3 and 59 - 15 = 44, shown as 03:44.
                Global.stringBuilder.Remove(0, Global.stringBuilder.Length);
                Global.stringBuilder.Append("0");
                Global.stringBuilder.Append(4 - (int)(Time.realtimeSinceStartup - Platform.timeBonusTime) / 60);
                Global.stringBuilder.Append(":");
                Global.stringBuilder.Append((59 - ((int)(Time.realtimeSinceStartup - Platform.timeBonusTime)) % 60 < 10 ? "0" : string.Empty) + (59 - ((int)(Time.realtimeSinceStartup - Platform.timeBonusTime)) % 60));
                labelTimeBonus.text = Global.stringBuilder.ToString();
            }

        }

        // Checked every frame so that an open offer panel is dismissed as soon as the 48-hour
        // window passes, even while the player is looking at it.
        if (!GameData.IsCloseLimitedTimeOffer)
        {
            checkLimitedTimeOffer();
        }

        // Unity reports the Android back key as KeyCode.Escape, so both go through the same
        // routing in handleBackEvent.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            handleBackEvent();
            
        }
    }

    #region 主界面
    /* 主界面*/
    private void show_main()
    {
        // Shows the main panel and recomputes everything on it: the daily bonus day, tutorial
        // prompts, time bonus icons, and the achievement, more-games, bonus, team and shop dots.
        // Most back actions return here, so the badges are refreshed on every return.
        currentWidget = widgetMain;
        willShowWidgetType = WidgetType_Main.MAIN;
        widgetAchievement.gameObject.SetActiveRecursively(false);
        widgetSetting.gameObject.SetActiveRecursively(false);
        widgetPackage.gameObject.SetActiveRecursively(false);
        widgetExit.gameObject.SetActiveRecursively(false);
        widgetPackage_Open.gameObject.SetActiveRecursively(false);
        // The shared background and the coin group belong to the sub-panels, so both are hidden on
        // the main panel.
        ojBg.gameObject.SetActiveRecursively(false);
        widgetMain.gameObject.SetActiveRecursively(true);
        Instance<UICoinGroup>.instance.hide();
        widgetDailyBonus.gameObject.SetActiveRecursively(false);

        // Steps the daily bonus calendar; the new-month test wins over the new-day test. Days run
        // from 0 to 27, four weeks of seven rewards. Reaching 28 pins the day at 27 and marks it
        // claimed, so nothing more is offered until the month changes and the day resets to 0.
        if (Platform.isNewMonth())
        {
            GameData.CurrentDay = 0;
            GameData.IsGetCurrentDayBonus = false;
            GameData.CurrentMonth++;
        }
        else if (Platform.isNextDayBonus())
        {
            GameData.CurrentDay++;
            GameData.IsGetCurrentDayBonus = false;
            if (GameData.CurrentDay == 28)
            {
                GameData.CurrentDay = 27;
                GameData.IsGetCurrentDayBonus = true;
            }
        }

        // The bonus dialog opens on its own only when the device is online, today's reward is
        // unclaimed and the tutorial is done. Its back button is hidden so the player must claim
        // first; the claim handler shows the button again.
        if (Platform.isNetworkAccess() && !GameData.IsGetCurrentDayBonus && GameData.IsFinishTutorial)
        {
            show_bonus();
            btnDialyBack.gameObject.SetActiveRecursively(false);
        }

        // Before the player has entered a real game, both the welcome and real-game steps are
        // requested; after that, only the card-getting step is requested. The league step follows
        // when TutorialController.willShowEnd is set.
        if (!Platform.IsEnterRealGame())
        {
            tutorial.do_tutorial(TutorialType.Main_Welcome);
            tutorial.do_tutorial(TutorialType.Game_RealGame);
        }
        else
        {
            tutorial.do_tutorial(TutorialType.Main_GetCard);
        }
        if (TutorialController.willShowEnd)
        {
            tutorial.do_tutorial(TutorialType.Main_League);
        }
        // The pointing hand starts hidden. The tutorial branches under BTN_DIALOG_YES and the
        // package buttons place it and show it again.
        ojHand.gameObject.SetActiveRecursively(false);

        // When every time bonus entry has been paid, the label, coin and dot are hidden, and
        // Update no longer runs its countdown.
        if (GameData.indexOfTimeBonus == Global.timeBonus.Length)
        {
            spriteTimeBonusDot.gameObject.SetActiveRecursively(false);
            spriteTimeBonusCoin.gameObject.SetActiveRecursively(false);
            labelTimeBonus.gameObject.SetActiveRecursively(false);
        }
        else
        {
            // Repeats the 300-second test from Update so that the state is already correct on the
            // frame the panel opens, before Update next runs.
            if (Time.realtimeSinceStartup - Platform.timeBonusTime >= 300)
            {
                GameData.IsTimeBonusWaitClaim = true;
                labelTimeBonus.text = Global.timeBonus[GameData.indexOfTimeBonus] + "";
            }
            if (!GameData.IsTimeBonusWaitClaim)
            {
                spriteTimeBonusCoin.gameObject.SetActiveRecursively(false);
                spriteTimeBonusDot.gameObject.SetActiveRecursively(false);
            }
            else
            {
                labelTimeBonus.text = Global.timeBonus[GameData.indexOfTimeBonus] + "";
            }
        }

        ///achievement
        AchieveItem.isNeedClaim = false;
        // Each item's init can set the shared static AchieveItem.isNeedClaim. The flag is cleared
        // before the loop so a stale true cannot light the dot. The loop stops at the first item
        // that sets it, so later items are not initialised on this pass.
        for (int i = 0; i < achievementItems.Length; i++)
        {
            achievementItems[i].init();
            if (AchieveItem.isNeedClaim)
                break;
        }
        if (AchieveItem.isNeedClaim)
        {
            spriteAchievementDot.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteAchievementDot.gameObject.SetActiveRecursively(false);
        }

        ///bonusAdd
        labelBonusAdd.gameObject.SetActiveRecursively(false);

        ///Limited time offer
        checkLimitedTimeOffer();
        // checkLimitedTimeOffer runs just before this test, so an offer that expired while the
        // player was away hides its button immediately.
        if (GameData.IsCloseLimitedTimeOffer)
        {
            btnLimitedTimeOffer.gameObject.SetActiveRecursively(false);
        }

        //more game
        if (GameData.IsClickMoreGames)
        {
            spriteMoreGamesDot.gameObject.SetActiveRecursively(false);
        }

        //daily bonus
        if (GameData.IsGetCurrentDayBonus || !Platform.isNetworkAccess())
        {
            spriteDailyBonusDot.gameObject.SetActiveRecursively(false);
        }

        //teammanage / shop
        if (GameData.IsFirstEnterBall || GameData.IsFirstEnterAction || GameData.IsFirstEnterClothe || GameData.IsFirstEnterTeam)
        {
            spriteTeamManageDot.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteTeamManageDot.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterShopCard)
        {
            spriteShopDot.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteShopDot.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Closes the offer once the current seconds-of-year stamp differs from the start stamp by more
    /// than 172,800 s (48 hours) in either direction. After a new year the stamp restarts near
    /// zero, so the difference turns far negative and also closes the offer. For example, a start
    /// of 3,493,815 and now 3,666,616 give 172,801, so the offer closes.
    /// </summary>
    void checkLimitedTimeOffer()
    {
        int temp = 0;
        temp = System.DateTime.Now.DayOfYear * 24 * 3600 + System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
        if (temp - GameData.TimeStartGameTimeLimit > 172800 || temp-GameData.TimeStartGameTimeLimit <-172800 )
        {
            GameData.IsCloseLimitedTimeOffer = true;
            // The null test covers the case where the offer panel was never opened, because it is
            // only created on its first button press. If the panel is on top, it is dismissed and
            // the main panel becomes current again.
            if (widgetLimitedTimeOffer != null && currentWidget == widgetLimitedTimeOffer)
            {
                GameHelper.DismissDialog(widgetLimitedTimeOffer);
                currentWidget = widgetMain;
            }
        }

    }
    #endregion

    #region 成就界面
    /* 成就界面*/
    private void show_achievement()
    {
        // Hides only the main panel before showing achievements, and shows the background and coin
        // group. adButton is activated unless Platform reports a low SDK; it is never deactivated
        // here.
        currentWidget = widgetAchievement;
        willShowWidgetType = WidgetType_Main.ACHIEVEMENT;
        widgetMain.gameObject.SetActiveRecursively(false);
        widgetAchievement.gameObject.SetActiveRecursively(true);
        ojBg.gameObject.SetActiveRecursively(true);
        Instance<UICoinGroup>.instance.show();

        if (!Platform.IsLowSDK())
        {
            adButton.gameObject.SetActiveRecursively(true);
        }


    }
    #endregion

    #region DailyBonus
    /// <summary>
    /// Fills the daily bonus dialog for GameData.CurrentDay without changing GameData. The day
    /// splits into a week (CurrentDay / 7) and a slot (CurrentDay % 7); the slot picks the reward
    /// kind and Global.dailyBonus[week][slot] the amount. For example, day 11 is week 1, slot 4, a
    /// card reward, and day 14 is week 2, slot 0, coins.
    /// </summary>
    private void show_bonus()
    {
        currentWidget = widgetDailyBonus;
        widgetDailyBonus.gameObject.SetActiveRecursively(true);
        // Slot 4 shows the item's card texture at 0.4 scale when it has one. Otherwise the texture
        // is cleared and the sprite of item 0, whose day-0 slot is a coin reward, is shown
        // instead.
        if (GameData.CurrentDay % 7 == 4)
        {
            if (dailyBonusItems[GameData.CurrentDay].textureReward.mainTexture == null)
            {
                textureReward.mainTexture = null;
                spriteReward.spriteName = dailyBonusItems[0].spriteReward.spriteName;
                spriteReward.MakePixelPerfect();
                spriteReward.gameObject.SetActiveRecursively(true);

            }
            else
            {
                textureReward.mainTexture = dailyBonusItems[GameData.CurrentDay].textureReward.mainTexture;
                textureReward.MakePixelPerfect();
                textureReward.transform.localScale = Vector3.one * 0.4f;
                spriteReward.gameObject.SetActiveRecursively(false);

            }
        }
        else
        {
            textureReward.mainTexture = null;
            spriteReward.spriteName = dailyBonusItems[GameData.CurrentDay].spriteReward.spriteName;
            spriteReward.gameObject.SetActiveRecursively(true);
            spriteReward.MakePixelPerfect();
        }

        // The button sprite and text follow the claimed flag, so reopening the dialog after
        // claiming shows CLAIMED.
        if (GameData.IsGetCurrentDayBonus)
        {
            btnClaim.normalSprite = "sprite_dialog_btn3";
            labelClaim.text = "CLAIMED";
        }
        else
        {
            btnClaim.normalSprite = "sprite_dialog_btn";
            labelClaim.text = "CLAIM";
        }

        // Slot mapping, shared with the claim handler: slots 0 and 3 give coins; 1 and 5 give
        // cash, paid as CoinType.GEM; 2 gives normal packages; 6 gives advance packages; 4 gives
        // cards.
        if (GameData.CurrentDay % 7 == 0 || GameData.CurrentDay % 7 == 3)
        {
            labelRewardThing.text = "COINS";
            labelRewardCount.text = "x " + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
        }
        else if (GameData.CurrentDay % 7 == 1 || GameData.CurrentDay % 7 == 5)
        {
            labelRewardThing.text = "CASH";
            labelRewardCount.text = "x " + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
        }
        else if (GameData.CurrentDay % 7 == 2)
        {
            labelRewardThing.text = "NORMAL PACKAGES";
            labelRewardCount.text = "x " + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
        }
        else if (GameData.CurrentDay % 7 == 6)
        {
            labelRewardThing.text = "ADVANCE PACKAGES";
            labelRewardCount.text = "x " + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];

        }
        else if (GameData.CurrentDay % 7 == 4)
        {
            // Slot 4 gives cards of the team chosen by GameHelper.getDailyBonusTeamIndex. If
            // adding them would make isCardTooMuch true for that team, the label shows coins
            // instead, at the bonus amount × packageReward_normal[3]. That is the rate an
            // overflowing rate A card pays from a normal package.
            if (GameHelper.isCardTooMuch(GameData.CardsCount[GameHelper.getDailyBonusTeamIndex()] + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7], GameHelper.getDailyBonusTeamIndex()))
            {
                labelRewardThing.text = "COINS";
                labelRewardCount.text = "x " + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7] * Global.packageReward_normal[3];
            }
            else
            {
                labelRewardThing.text = "RATE A CARDS";
                labelRewardCount.text = "x " + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
            }

        }
        Instance<AudioController>.instance.play(AudioType.Sound_dialog);
    }

    #endregion

    #region Package

    /* Package 界面 */

    /* 主界面 */
    public void show_package()
    {

        // Shows the package shop and resets its transient visuals: the tip is hidden, any open
        // effect is removed and both buy tweens are hidden. Each button reflects ownership: a
        // count of 0 gets btn2 with white text, anything else gets btn4 with black text.
        currentWidget = widgetPackage;
        willShowWidgetType = WidgetType_Main.PACKAGE;
        widgetMain.gameObject.SetActiveRecursively(false);
        widgetPackage_Open.gameObject.SetActiveRecursively(false);
        widgetPackage.gameObject.SetActiveRecursively(true);
        ojBg.gameObject.SetActiveRecursively(true);
        widgetDailyBonus.gameObject.SetActiveRecursively(false);
        refreshPackageCount();
        Instance<UICoinGroup>.instance.show();


        labelTip.gameObject.SetActiveRecursively(false);
        hideEffect();
        textureTween_Advance.gameObject.SetActiveRecursively(false);
        textureTween_Normal.gameObject.SetActiveRecursively(false);

        if (GameData.NormalPackageCount == 0)
        {
            btnNormalPackage.normalSprite = "sprite_teammanage_btn2";
            labelNormalPackageCount.color = Color.white;
        }
        else
        {
            btnNormalPackage.normalSprite = "sprite_teammanage_btn4";
            labelNormalPackageCount.color = Color.black;
        }
        if (GameData.AdvancePackageCount == 0)
        {
            btnAdvancePackage.normalSprite = "sprite_teammanage_btn2";
            labelAdvancePackageCount.color = Color.white;
        }
        else
        {
            btnAdvancePackage.normalSprite = "sprite_teammanage_btn4";
            labelAdvancePackageCount.color = Color.black;
        }


    }
    /* 开包界面 */
    public void show_package_open()
    {
        // Starts opening one package; the caller has already decremented its count. It draws ten
        // team indexes and fills the ten small cards of the skip grid at 0.7 scale. It then
        // reveals the first card into card_Open1, with the remaining label at x9, and
        // init_package_open credits it. The draw must return at least ten entries.
        currentWidget = widgetPackage_Open;
        widgetPackage.gameObject.SetActiveRecursively(false);
        widgetPackage_Open.gameObject.SetActiveRecursively(true);
        ojOpen2.SetActiveRecursively(false);
        Instance<UICoinGroup>.instance.hide();
        ojBg.gameObject.SetActiveRecursively(true);


        hideEffect();
        refreshPackageCount();
        indexInPackage = 0;
        if (isNormalPackage)
        {
            packageResult = GameHelper.getCards_NormalPackage();
        }
        else
        {
            packageResult = GameHelper.getCards_AdvancePackage();
        }
        for (int i = 0; i < 10; i++)
        {
            card_Open2[i].indexInTeamData = packageResult[i];
            card_Open2[i].refreshInfomation();
            card_Open2[i].transform.localScale = Vector3.one * 0.7f;
        }
        // The post-increment shows card 0 and leaves indexInPackage at 1, which is what
        // init_package_open expects when it reads packageResult[indexInPackage - 1].
        card_Open1.indexInTeamData = card_Open2[indexInPackage++].indexInTeamData;
        card_Open1.refreshInfomation();
        labelPackageRemainCardCount.text = "x" + (10 - indexInPackage);


        init_package_open();
        // During the tutorial the skip button is hidden, so the player must step through every
        // card with the next button.
        if (!GameData.IsFinishTutorial)
        {
            btnSkip.gameObject.SetActiveRecursively(false);
        }

    }

    /* 设置界面 */
    public void show_setting()
    {
        // Opens settings over the current panel without hiding it, and copies the three GameData
        // switches into the toggles. Credits are reset here, so settings always opens on the small
        // settings page.
        currentWidget = widgetSetting;
        widgetSetting.gameObject.SetActiveRecursively(true);

        Instance<AudioController>.instance.play(AudioType.Sound_dialog);
        if (GameData.isMusicOn)
        {
            toggleMusicTag.value = true;
        }
        else
        {
            toggleMusicTag.value = false;
        }
        if (GameData.isSoundOn)
        {
            toggleSoundTag.value = true;
        }
        else
        {
            toggleSoundTag.value = false;
        }
        if (GameData.isNotificationOn)
        {
            toggleNotificationTag.value = true;
        }
        else
        {
            toggleNotificationTag.value = false;
        }

        widgetCredits.gameObject.SetActiveRecursively(false);
        isShowingCredits = false;
        labelSettingTitle.text = "SETTINGS";
    }

    /* 退出界面 */
    public void show_exit()
    {
        // Exit confirmation. When Platform has a full-screen view ready, it is shown and the
        // button and text move to y -180 and 170. Otherwise they sit at -50 and 40, the same
        // positions onFullScreenClosed restores.
        currentWidget = widgetExit;
        widgetExit.gameObject.SetActiveRecursively(true);
        Instance<AudioController>.instance.play(AudioType.Sound_dialog);

        if (Platform.isFullScreenReady())
        {
            Platform.showFullScreen(true);
            btnExits.transform.localPosition = MathHelper.setY(btnExits.transform.localPosition, -180);
            labelExit.transform.localPosition = MathHelper.setY(labelExit.transform.localPosition, 170);
        }
        else
        {
            btnExits.transform.localPosition = MathHelper.setY(btnExits.transform.localPosition, -50);
            labelExit.transform.localPosition = MathHelper.setY(labelExit.transform.localPosition, 40);
        }
    }


    //ojHand
    public void setAcceptID(int id)
    {
        this.acceptID = id;
    }
    /*Click*/
    public void handleClick(ButtonID id)
    {
        // A negative acceptID blocks every button, including the presses that handleBackEvent
        // routes through this method.
        if (this.acceptID < 0)
            return;
        // Any press that passes the negative test, even one that the acceptID match below rejects,
        // cancels a pending delayed pulse from a package purchase.
        if (IsInvoking("playMyPackageAnimation"))
            CancelInvoke("playMyPackageAnimation");
        // acceptID 0 accepts every id; a positive acceptID accepts only the matching id, so during
        // the tutorial all other buttons do nothing.
        if ((acceptID > 0 && (int)id == acceptID) || acceptID == 0)
        {
            switch (id)
            {
                #region 点击主界面
                // Scenes are loaded by build index. Scene 7 is where UIShop.willShowShopType is
                // read, and scene 6 is also the target of the package back action.
                case ButtonID.BTN_UIMAINMENU_QUICKPLAY:
                    {
                        SceneController.loadNextScene(2);
                    } break;
                case ButtonID.BTN_UIMAINMENU_CHAMPIONSHIP:
                    {
                        // Championship keeps the current mode unless it is quick play or level
                        // mode, which are switched to a short season.
                        if (UIChooseMode.gameMode == GameMode.QUICKPLAY || UIChooseMode.gameMode == GameMode.LEVELMODE)
                        {
                            UIChooseMode.gameMode = GameMode.SHORTSEASON;
                        }
                        SceneController.loadNextScene(5);
                    } break;
                // The clicked state is kept in GameData, so show_main keeps the more-games dot off
                // on later visits.
                case ButtonID.BTN_UIMAINMENU_MOREGAME:
                    {
                        spriteMoreGamesDot.gameObject.SetActiveRecursively(false);
                        GameData.IsClickMoreGames = true;
                        Platform.moreGame();
                    } break;
                case ButtonID.BTN_UIMAINMENU_TEAMMANAGE:
                    {

                        SceneController.loadNextScene(6);

                    } break;
                case ButtonID.BTN_UIMAINMENU_LEVEL:
                    {

                        SceneController.loadNextScene(8);

                    } break;
                case ButtonID.BTN_UIMAINMENU_ARCHIEVEMENT:
                    {
                        show_achievement();
                    } break;
                case ButtonID.BTN_UIMAINMENU_ARCHIEVEMENT_BACK:
                    {
                        show_main();
                    } break;
                case ButtonID.BTN_UIMAINMENU_BONUS:
                    {
                        // Offline, the bonus dialog is replaced by the shared dialog showing only
                        // OK. The daily bonus needs the network, which show_main also requires
                        // before opening it on its own.
                        if (Platform.isNetworkAccess())
                        {
                            show_bonus();
                        }
                        else
                        {
                            dialog.show();
                            dialog.showOk();
                            dialog.hideBtnClose();
                            Instance<UIMain>.instance.dialog.setContent("You need to connect the network to receive daily bonus.");
                            Instance<UIMain>.instance.dialog.setTitle("TIPS");
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_BONUS_CLAIM:
                    {
                        // This id only returns to the main panel. Paying the reward is handled by
                        // BTN_UIMAIN_DAILYBONUS_CLAIM.
                        show_main();
                    } break;
                case ButtonID.BTN_UIMAINMENU_SETTING:
                    {
                        show_setting();
                    } break;
                case ButtonID.BTN_UIMAINMENU_SETTING_BACK:
                    {
                        // With credits showing, back swaps to the small settings page and keeps
                        // the settings dialog open. Otherwise the dialog is dismissed and the main
                        // panel becomes current.
                        if (!isShowingCredits)
                        {
                            GameHelper.DismissDialog(widgetSetting);
                            currentWidget = widgetMain;
                        }
                        else
                        {
                            isShowingCredits = false;
                            widgetCredits.gameObject.SetActiveRecursively(false);
                            widgetSetting_Small.gameObject.SetActiveRecursively(true);
                            labelSettingTitle.text = "SETTINGS";
                        }

                    } break;
                case ButtonID.BTN_UIMAINMENU_PACKAGE:
                    {
                        // Opening packages from the main menu clears the flag so that back returns
                        // here. In the card-getting tutorial, the hand moves to the normal buy
                        // button and only that button is accepted.
                        isPackageBackToTeamManage = false;
                        show_package();

                        if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                        {
                            setAcceptID((int)ButtonID.BTN_UIMAINMENU_PACKAGE_BUY_NORMAL);
                            ojHand.gameObject.SetActiveRecursively(true);
                            ojHand.transform.localPosition = new Vector3(80, -150);
                            MathHelper.fitXPos(ojHand);
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_PACKAGE_BUY_ADVANCE:
                    {
                        // An advance package costs 20 GEM. UICoinGroup.cost returns false when the
                        // player cannot afford it, and the shop scene then opens on the gems page.
                        // On success the count is raised and saved before the label refresh, and
                        // the owned-package pulse is invoked by name after 0.75 s.
                        if (Instance<UICoinGroup>.instance.cost(20, CoinType.GEM))
                        {
                            showTip(false);
                            textureTween_Advance.gameObject.SetActiveRecursively(true);
                            textureTween_Advance.animation.Play();
                            GameData.AdvancePackageCount++;
                            GameData.save();
                            refreshPackageCount();
                            Invoke("playMyPackageAnimation", 0.75f);
                            if (GameData.AdvancePackageCount == 0)
                            {
                                btnAdvancePackage.normalSprite = "sprite_teammanage_btn2";
                                labelAdvancePackageCount.color = Color.white;
                            }
                            else
                            {
                                btnAdvancePackage.normalSprite = "sprite_teammanage_btn4";
                                labelAdvancePackageCount.color = Color.black;
                            }

                            Platform.flurryBuyPackage_Advance();
                            // The first-purchase event is reported once; clearing the flag keeps
                            // later purchases from reporting it again.
                            if (GameData.IsFirstBuyAdvance)
                            {
                                Platform.flurryFirstBuyAdvancePackage();
                                GameData.IsFirstBuyAdvance = false;
                            }
                        }
                        else
                        {
                            UIShop.willShowShopType = ShopType.GEMS;
                            SceneController.loadNextScene(7);
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_PACKAGE_BUY_NORMAL:
                    {
                        // A normal package costs 1000 COIN, and the pulse follows after 0.5 s. The
                        // first-purchase event is reported only after the tutorial, so the
                        // tutorial purchase does not count as first.
                        if (Instance<UICoinGroup>.instance.cost(1000, CoinType.COIN))
                        {
                            showTip(true);
                            textureTween_Normal.gameObject.SetActiveRecursively(true);
                            textureTween_Normal.animation.Play();
                            GameData.NormalPackageCount++;
                            GameData.save();
                            refreshPackageCount();
                            Invoke("playMyPackageAnimation", 0.50f);
                            if (GameData.NormalPackageCount == 0)
                            {
                                btnNormalPackage.normalSprite = "sprite_teammanage_btn2";
                                labelNormalPackageCount.color = Color.white;
                            }
                            else
                            {
                                btnNormalPackage.normalSprite = "sprite_teammanage_btn4";
                                labelNormalPackageCount.color = Color.black;
                            }

                            Platform.flurryBuyPackage_Normal();
                            if (GameData.IsFinishTutorial && GameData.IsFirstBuyNormal)
                            {
                                GameData.IsFirstBuyNormal = false;
                                Platform.flurryFirstBuyNormalPackage();
                            }
                        }
                        else
                        {
                            UIShop.willShowShopType = ShopType.COINS;
                            SceneController.loadNextScene(7);
                        }

                        // This check runs whether or not the purchase succeeded. In the tutorial
                        // it moves the hand to the open-normal button and narrows acceptID to that
                        // button.
                        if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                        {
                            setAcceptID((int)ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_NORMAL);
                            ojHand.gameObject.SetActiveRecursively(true);
                            ojHand.transform.localPosition = new Vector3(-220, -150);
                            MathHelper.fitXPos(ojHand);
                        }

                    } break;

                case ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_NORMAL:
                    {
                        // Does nothing when no normal package is owned. The count drops before
                        // show_package_open so that its refreshPackageCount shows the new number.
                        // CountOpenPackage reports only at exactly 5 and 10 opens, so each
                        // milestone is sent once.
                        if (GameData.NormalPackageCount > 0)
                        {
                            isNormalPackage = true;
                            GameData.NormalPackageCount--;
                            show_package_open();
                            // In the tutorial only the next button is accepted while cards are
                            // revealed.
                            if (!GameData.IsFinishTutorial)
                            {
                                setAcceptID((int)ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_NEXT);
                            }
                            GameData.Achieve_OpenPackage++;

                            GameData.CountOpenPackage++;
                            if (GameData.CountOpenPackage == 5)
                            {
                                Platform.flurryOpenPackageCount(0);
                            }
                            else if (GameData.CountOpenPackage == 10)
                            {
                                Platform.flurryOpenPackageCount(1);
                            }
                        }
                    } break;

                case ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_ADVANCE:
                    {
                        // Same steps as opening a normal package, except that no tutorial step
                        // moves acceptID, so the gate set before this press stays as it was.
                        if (GameData.AdvancePackageCount > 0)
                        {
                            isNormalPackage = false;
                            GameData.AdvancePackageCount--;
                            show_package_open();

                            GameData.Achieve_OpenPackage++;

                            GameData.CountOpenPackage++;
                            if (GameData.CountOpenPackage == 5)
                            {
                                Platform.flurryOpenPackageCount(0);
                            }
                            else if (GameData.CountOpenPackage == 10)
                            {
                                Platform.flurryOpenPackageCount(1);
                            }
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_SKIP:
                    {
                        // Reveals everything left at once. Cards from indexInPackage onward were
                        // never credited, so they are counted and rewarded here. Earlier cards
                        // were handled one by one by init_package_open and only get their grid
                        // picture and label. For example, skipping after 3 reveals credits
                        // packageResult[3] through [9].
                        ojOpen1.SetActiveRecursively(false);
                        ojOpen2.SetActiveRecursively(true);
                        hideEffect();
                        playOpen2Animation();
                        for (int i = 0; i < 10; i++)
                        {
                            if (i >= indexInPackage)
                            {
                                GameData.CardsCount[packageResult[i]]++;
                            }
                            if (GameHelper.isCardTooMuch(GameData.CardsCount[packageResult[i]] + (i >= indexInPackage ? 0 : 1), packageResult[i]))
                            {
                                card_Open2[i].gameObject.SetActiveRecursively(false);
                                // The overflowing card is removed again if it was counted here;
                                // one shown earlier was already taken back by init_package_open.
                                GameData.CardsCount[packageResult[i]] -= i >= indexInPackage ? 1 : 0;
                                // Indexes under 30 convert to coins through the first rate list
                                // (D, C, B, A) that holds them, using entries 0 to 3 of the normal
                                // or advance table; if no list holds the index, the amount stays
                                // 0. Indexes of 30 and above pay packageReward_Advance[4] gems
                                // whatever the package kind.
                                if (packageResult[i] < 30)
                                {
                                    textureOpenPackageCoin_Advance[i].mainTexture = Resources.Load("Coin/texture_shop_coin5", typeof(Texture)) as Texture;
                                    int coins = 0;
                                    if (MathHelper.isArrayHaveNum(GameHelper.getRateDTeam(), packageResult[i]))
                                    {
                                        if (isNormalPackage)
                                        {
                                            coins = Global.packageReward_normal[0];
                                        }
                                        else
                                        {
                                            coins = Global.packageReward_Advance[0];
                                        }
                                    }
                                    else if (MathHelper.isArrayHaveNum(GameHelper.getRateCTeam(), packageResult[i]))
                                    {
                                        if (isNormalPackage)
                                        {
                                            coins = Global.packageReward_normal[1];
                                        }
                                        else
                                        {
                                            coins = Global.packageReward_Advance[1];
                                        }
                                    }
                                    else if (MathHelper.isArrayHaveNum(GameHelper.getRateBTeam(), packageResult[i]))
                                    {
                                        if (isNormalPackage)
                                        {
                                            coins = Global.packageReward_normal[2];
                                        }
                                        else
                                        {
                                            coins = Global.packageReward_Advance[2];
                                        }
                                    }
                                    else if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), packageResult[i]))
                                    {
                                        if (isNormalPackage)
                                        {
                                            coins = Global.packageReward_normal[3];
                                        }
                                        else
                                        {
                                            coins = Global.packageReward_Advance[3];
                                        }
                                    }
                                    // Only unrevealed cards pay out here; revealed cards were
                                    // already paid by init_package_open, so their amount is only
                                    // shown on the label.
                                    if (i >= indexInPackage)
                                    {
                                        Instance<UICoinGroup>.instance.reward(coins, CoinType.COIN);
                                    }
                                    labelOpenPackageCoin[i].text = "x" + coins;
                                }
                                else
                                {
                                    textureOpenPackageCoin_Advance[i].mainTexture = Resources.Load("Coin/texture_shop_gem4", typeof(Texture)) as Texture;
                                    if (i >= indexInPackage)
                                    {
                                        Instance<UICoinGroup>.instance.reward(Global.packageReward_Advance[4], CoinType.GEM);
                                    }
                                    labelOpenPackageCoin[i].text = "x" + Global.packageReward_Advance[4];
                                }
                                textureOpenPackageCoin_Advance[i].MakePixelPerfect();
                                // The coin picture starts on its card's grid slot, then tweens
                                // like the cards in playOpen2Animation, shrinking from 0.6 to 0.4.
                                // A slot sits at x = -80 + 100 × (i % 5), y = 50 - 100 × (i / 5),
                                // and each column waits a further 0.05 s. For example, i = 7 lands
                                // at (120, -50) after 0.1 s.
                                textureOpenPackageCoin_Advance[i].transform.localPosition = card_Open2[i].transform.localPosition;

                                TweenPosition tp = textureOpenPackageCoin_Advance[i].GetComponent<TweenPosition>();
                                tp.enabled = true;
                                tp.method = UITweener.Method.EaseOut;
                                tp.from = MathHelper.setOffsetXYZ(new Vector3(-80 + 100 * (i % 5), 50 - 100 * (i / 5)), -10, 10);
                                tp.to = new Vector3(-80 + 100 * (i % 5), 50 - 100 * (i / 5));
                                tp.duration = 0.3f;
                                tp.delay = (i % 5) * 0.05f;
                                tp.ResetToBeginning();
                                tp.PlayForward();

                                TweenScale ts = textureOpenPackageCoin_Advance[i].GetComponent<TweenScale>();
                                ts.enabled = true;
                                ts.method = UITweener.Method.EaseOut;
                                ts.from = Vector3.one * 0.6f;
                                ts.to = Vector3.one * 0.4f;
                                ts.duration = 0.3f;
                                ts.delay = (i % 5) * 0.05f;
                                ts.ResetToBeginning();
                                ts.PlayForward();



                            }
                            else
                            {
                                // A kept card shows no coin picture and a blank label, so only the
                                // card itself appears in its slot.
                                textureOpenPackageCoin_Advance[i].mainTexture = null;
                                labelOpenPackageCoin[i].text = string.Empty;
                            }
                        }
                        // Marks the package finished, so the next button returns to the package
                        // panel, and the remaining label reads x0.
                        indexInPackage = 10;
                        labelPackageRemainCardCount.text = "x" + (10 - indexInPackage);
                    } break;
                case ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_NEXT:
                    {
                        // Once all ten cards are shown, next returns to the package panel; in the
                        // tutorial the hand moves to the back button and only that button is
                        // accepted.
                        if (indexInPackage == 10)
                        {
                            show_package();

                            if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                            {
                                setAcceptID((int)ButtonID.BTN_UIMAINMENU_PACKAGEBACK);
                                ojHand.gameObject.SetActiveRecursively(true);
                                ojHand.transform.localPosition = new Vector3(330, -230);
                                MathHelper.fitXPos(ojHand);
                            }
                        }
                        else
                        {
                            // Shows the next drawn card; indexInPackage is incremented before
                            // init_package_open, which credits packageResult[indexInPackage - 1].
                            card_Open1.indexInTeamData = card_Open2[indexInPackage++].indexInTeamData;
                            card_Open1.refreshInfomation();
                            labelPackageRemainCardCount.text = "x" + (10 - indexInPackage);
                            init_package_open();
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_SHOP:
                    {
                        SceneController.loadNextScene(7);
                    } break;
                case ButtonID.BTN_UIMAIN_DAILYBONUS_BACK:
                    {
                        GameHelper.DismissDialog(widgetDailyBonus);
                        currentWidget = widgetMain;
                    } break;
                case ButtonID.BTN_UIMAIN_DAILYBONUS_CLAIM:
                    {
                        // Pays today's bonus only once: dailyBonusItems[day].claim() runs first,
                        // then the flag, button and dot update, then the reward by slot. Cash
                        // slots pay CoinType.GEM, and package slots add straight to the GameData
                        // counts. Slot 4 checks isCardTooMuch again at claim time, so it pays
                        // coins if the cards would overflow now. The back button reappears only
                        // after a claim.
                        if (!GameData.IsGetCurrentDayBonus)
                        {
                            dailyBonusItems[GameData.CurrentDay].claim();
                            GameData.IsGetCurrentDayBonus = true;
                            btnClaim.normalSprite = "sprite_dialog_btn3";
                            labelClaim.text = "CLAIMED";
                            spriteDailyBonusDot.gameObject.SetActiveRecursively(false);
                            if (GameData.CurrentDay % 7 == 0 || GameData.CurrentDay % 7 == 3)
                            {
                                Instance<UICoinGroup>.instance.reward(Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7], CoinType.COIN);
                            }
                            else if (GameData.CurrentDay % 7 == 1 || GameData.CurrentDay % 7 == 5)
                            {
                                Instance<UICoinGroup>.instance.reward(Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7], CoinType.GEM);
                            }
                            else if (GameData.CurrentDay % 7 == 2)
                            {
                                GameData.NormalPackageCount += Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
                            }
                            else if (GameData.CurrentDay % 7 == 6)
                            {
                                GameData.AdvancePackageCount += Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
                            }
                            else if (GameData.CurrentDay % 7 == 4)
                            {
                                if (GameHelper.isCardTooMuch(GameData.CardsCount[GameHelper.getDailyBonusTeamIndex()] + Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7], GameHelper.getDailyBonusTeamIndex()))
                                {
                                    Instance<UICoinGroup>.instance.reward(Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7] * Global.packageReward_normal[3], CoinType.COIN);
                                }
                                else
                                {
                                    GameData.CardsCount[GameHelper.getDailyBonusTeamIndex()] += Global.dailyBonus[GameData.CurrentDay / 7][GameData.CurrentDay % 7];
                                }
                            }

                            btnDialyBack.gameObject.SetActiveRecursively(true);
                        }

                    } break;
                case ButtonID.BTN_DIALOG_YES:
                    {
                        // This is the OK button of the shared dialog. Before the tutorial ends, it
                        // advances according to the step shown last; afterwards it only closes the
                        // dialog.
                        if (!GameData.IsFinishTutorial)
                        {
                            if (TutorialController.preTutorialType == TutorialType.Main_Welcome)
                            {

                                // The welcome step leaves the scene for scene 4 in quick play mode
                                // without closing the dialog.
                                UIChooseMode.gameMode = GameMode.QUICKPLAY;
                                SceneController.loadNextScene(4);
                            }
                            else if (TutorialController.preTutorialType == TutorialType.Game_RealGame)
                            {
                                dialog.close();
                                // The hand and acceptID move to the quick play button. Hand
                                // positions are local coordinates under the hand's parent.
                                setAcceptID((int)ButtonID.BTN_UIMAINMENU_QUICKPLAY);
                                ojHand.gameObject.SetActiveRecursively(true);
                                ojHand.transform.localPosition = new Vector3(190, -20);

                            }
                            else if (TutorialController.preTutorialType == TutorialType.Main_GetCard)//点击ojHand
                            {
                                dialog.close();
                                setAcceptID((int)ButtonID.BTN_UIMAINMENU_PACKAGE);
                                ojHand.gameObject.SetActiveRecursively(true);
                                ojHand.transform.localPosition = new Vector3(-340, -6);
                            }
                            else if (TutorialController.preTutorialType == TutorialType.Main_League)
                            {
                                dialog.close();
                                // acceptID 0 lifts the input lock now that the tutorial is
                                // complete.
                                setAcceptID(0);
                                ojHand.gameObject.SetActiveRecursively(true);
                                ojHand.transform.localPosition = new Vector3(190, -130);
                                GameData.IsFinishTutorial = true;
                                // Ending the tutorial takes back the team 7 card lent for its
                                // team choice, then gives a one-time 1000 coins with the floating
                                // "+1000" label.
                                GameData.CardsCount[7]--;
                                Instance<UICoinGroup>.instance.reward(1000, CoinType.COIN);
                                Platform.flurryTutorial(15);
                                Instance<UICoinGroup>.instance.rewardTimeBonusAniamtion(new Vector2(0, -90), 1000, dialog.transform.parent);
                                labelBonusAdd.gameObject.SetActiveRecursively(true);
                                labelBonusAdd.text = "+1000";
                                // The label rises 20 px from 0.3 s to 1.3 s and fades from 0.7 s
                                // to 1.5 s. ResetToBeginning lets the same tween components replay
                                // on every use.
                                TweenPosition tp = labelBonusAdd.GetComponent<TweenPosition>();
                                tp.enabled = true;
                                tp.from = new Vector3(50, -100);
                                tp.to = new Vector3(50, -80);
                                tp.delay = 0.3f;
                                tp.duration = 1;
                                tp.ResetToBeginning();
                                tp.PlayForward();
                                TweenAlpha ta = labelBonusAdd.GetComponent<TweenAlpha>();
                                ta.delay = 0.7f;
                                ta.enabled = true;
                                ta.from = 1;
                                ta.to = 0;
                                ta.duration = 0.8f;
                                ta.ResetToBeginning();
                                ta.PlayForward();


                                // Same calendar step as show_main. It is repeated here because the
                                // show_main check ran while IsFinishTutorial was still false, so
                                // it could not open the bonus dialog then.
                                if (Platform.isNewMonth())
                                {
                                    GameData.CurrentDay = 0;
                                    GameData.IsGetCurrentDayBonus = false;
                                    GameData.CurrentMonth++;
                                }
                                else if (Platform.isNextDayBonus())
                                {
                                    GameData.CurrentDay++;
                                    GameData.IsGetCurrentDayBonus = false;
                                    if (GameData.CurrentDay == 28)
                                    {
                                        GameData.CurrentDay = 27;
                                        GameData.IsGetCurrentDayBonus = true;
                                    }
                                }

                                if (Platform.isNetworkAccess() && !GameData.IsGetCurrentDayBonus && GameData.IsFinishTutorial)
                                {
                                    show_bonus();
                                    btnDialyBack.gameObject.SetActiveRecursively(false);
                                }
                            }

                        }
                        else
                        {
                            dialog.close();
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_CREDITS:
                    {
                        // Credits replace the small settings page inside the same dialog, and the
                        // flag makes the back button return to settings.
                        widgetSetting_Small.gameObject.SetActiveRecursively(false);
                        widgetCredits.gameObject.SetActiveRecursively(true);
                        isShowingCredits = true;
                        labelSettingTitle.text = "CREDITS";
                    } break;
                case ButtonID.BTN_UIMAINMENU_MUSIC:
                    {
                        // Flips the stored switch and turns the music on or off to match.
                        // show_setting reads the same flag back into the toggle.
                        GameData.isMusicOn = !GameData.isMusicOn;
                        if (GameData.isMusicOn)
                        {
                            Instance<AudioController>.instance.turnOnMusic();

                        }
                        else
                        {
                            Instance<AudioController>.instance.turnOffMusic();
                        }

                    } break;
                case ButtonID.BTN_UIMAINMENU_SOUND:
                    {
                        GameData.isSoundOn = !GameData.isSoundOn;
                        if (GameData.isSoundOn)
                        {
                            Instance<AudioController>.instance.turnOnSound();

                        }
                        else
                        {
                            Instance<AudioController>.instance.turnOffSound();
                        }

                    } break;
                case ButtonID.BTN_UIMAINMENU_NOTIFICATION:
                    {
                        // Only the stored flag changes; nothing else in this file acts on it.
                        GameData.isNotificationOn = !GameData.isNotificationOn;
                    } break;
                case ButtonID.BTN_UIMAINMENU_TIMEBONUS:
                    {
                        // Does nothing until the 300-second wait is over. The press pays
                        // Global.timeBonus[index] coins with a floating animation 50 above the
                        // label, and restarts the wait by setting Platform.timeBonusTime to now.
                        // The coin and dot stay hidden until Update makes the next entry
                        // claimable.
                        if (!GameData.IsTimeBonusWaitClaim)
                        {
                            return;
                        }
                        Instance<UICoinGroup>.instance.reward(Global.timeBonus[GameData.indexOfTimeBonus], CoinType.COIN);
                        Instance<UICoinGroup>.instance.rewardTimeBonusAniamtion(MathHelper.setOffestY(labelTimeBonus.transform.localPosition, 50), Global.timeBonus[GameData.indexOfTimeBonus], spriteTimeBonusCoin.transform.parent);
                        GameData.IsTimeBonusWaitClaim = false;
                        Platform.timeBonusTime = Time.realtimeSinceStartup;
                        spriteTimeBonusCoin.gameObject.SetActiveRecursively(false);
                        spriteTimeBonusDot.gameObject.SetActiveRecursively(false);

                        labelBonusAdd.gameObject.SetActiveRecursively(true);
                        labelBonusAdd.text = "+" + Global.timeBonus[GameData.indexOfTimeBonus];
                        // The same timing as the tutorial reward label, but here the label moves
                        // down 20 px, from -175 to -195, beside the time bonus button.
                        TweenPosition tp = labelBonusAdd.GetComponent<TweenPosition>();
                        tp.enabled = true;
                        tp.from = new Vector3(-320, -175, 0);
                        tp.to = new Vector3(-320, -195, 0);
                        tp.delay = 0.3f;
                        tp.duration = 1;
                        tp.ResetToBeginning();
                        tp.PlayForward();
                        TweenAlpha ta = labelBonusAdd.GetComponent<TweenAlpha>();
                        ta.delay = 0.7f;
                        ta.enabled = true;
                        ta.from = 1;
                        ta.to = 0;
                        ta.duration = 0.8f;
                        ta.ResetToBeginning();
                        ta.PlayForward();

                        // The index moves forward only after the reward and the label for the
                        // current entry are done, and the claim is saved with it. It must stay
                        // within timeBonus.Length, which is why Update and show_main check it.
                        GameData.indexOfTimeBonus++;
                        GameData.save();
                        Platform.flurryEventTimeBonus(GameData.indexOfTimeBonus);
                        // After the last entry the countdown label is hidden; show_main hides it
                        // again on later visits.
                        if (GameData.indexOfTimeBonus == Global.timeBonus.Length)
                        {
                            labelTimeBonus.gameObject.SetActiveRecursively(false);
                        }
                    } break;
                #endregion

                #region 点击退出界面
                case ButtonID.BTN_UIMAINMENU_EXITYES:
                    {
                        // GameData is saved before the quit call so that nothing since the last
                        // save is lost.
                        GameData.save();
                        Application.Quit();
                    } break;
                case ButtonID.BTN_UIMAINMENU_EXITNO:
                    {
                        // Returns to the main panel and closes any full-screen view that show_exit
                        // opened.
                        show_main();
                        if (Platform.isFullScreenShowing())
                        {
                            Platform.closeFullScreen();
                        }
                    } break;
                case ButtonID.BTN_UIMAINMENU_PACKAGEBACK:
                    {
                        // In the card-getting tutorial, back always leads to team management: the
                        // flag is set and tutorial step 13 is reported.
                        if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                        {
                            isPackageBackToTeamManage = true;
                            Platform.flurryTutorial(13);
                        }

                        if (isPackageBackToTeamManage)
                        {
                            SceneController.loadNextScene(6);
                        }
                        else
                        {
                            show_main();
                        }

                    } break;
                #endregion

                #region 点击限时优惠界面
                case ButtonID.BTN_UIMAINMENU_TIMELIMITOFFER:
                    {
                        // The offer panel is loaded from the UI/UITimeLimitOffer prefab on the
                        // first press only and reused afterwards. It is created with no parent,
                        // and OnDestroy drops the reference.
                        if (widgetLimitedTimeOffer == null)
                        {
                            GameObject temp = Instantiate(Resources.Load("UI/UITimeLimitOffer", typeof(GameObject))) as GameObject;
                            widgetLimitedTimeOffer = temp.GetComponent<UIWidget>();
                        }
                        widgetLimitedTimeOffer.gameObject.SetActiveRecursively(true);
                        currentWidget = widgetLimitedTimeOffer;
                    } break;
                case ButtonID.BTN_UIMAINMENU_TIMELIMITOFFER_BACK:
                    {
                        GameHelper.DismissDialog(widgetLimitedTimeOffer);
                        currentWidget = widgetMain;
                    } break;
                case ButtonID.BTN_UIMAINMENU_TIMELIMITOFFER_BUY:
                    {
                        // The purchase outcome arrives outside this handler; OnIAPSuccess reports
                        // the same argument 12.
                        Platform.callBilling(12);
                    } break;
                #endregion
                default:
                    {
                        // Any id without a case is only logged, so adding a button needs a case
                        // here.
                        LogUtils.Error("not find id: " + id);
                    } break;
            }
        }
    }
    private void refreshPackageCount()
    {
        // Labels read like NORMAL x3 and ADVANCE x0, taken straight from GameData.
        labelNormalPackageCount.text = "NORMAL x" + GameData.NormalPackageCount;
        labelAdvancePackageCount.text = "ADVANCE x" + GameData.AdvancePackageCount;
    }
    /// <summary>
    /// Credits the card just revealed, packageResult[indexInPackage - 1]; callers raise
    /// indexInPackage first. The count rises, then isCardTooMuch decides the outcome. A kept card
    /// shows its name, rate, level and upgrade bar. An overflowing card is decremented back and
    /// converted at once to coins (index under 30, by rate list) or packageReward_Advance[4] gems.
    /// The closing sound follows the card, not the outcome.
    /// </summary>
    private void init_package_open()
    {
        GameData.CardsCount[packageResult[indexInPackage - 1]]++;
        playMyPackageAnimation_out();
        if (!GameHelper.isCardTooMuch(GameData.CardsCount[packageResult[indexInPackage - 1]], packageResult[indexInPackage - 1]))
        {
            textureOpenPackageCoin.mainTexture = null;
            spriteCardCountProgress.parent.gameObject.SetActiveRecursively(true);
            labelLevel.gameObject.SetActiveRecursively(true);
            card_Open1.gameObject.SetActiveRecursively(true);
            card_Open1.OnUnFocus();
            card_Open1.OnEnable();
            playOpen1Animation(card_Open1.gameObject, 1.5f);
            // Name, rate and level come from LoadData.teamDatas and GameData for the card's team
            // index.
            labelName.text = LoadData.teamDatas[packageResult[indexInPackage - 1]].data_name;
            labelRate.text = "Rate " + LoadData.teamDatas[packageResult[indexInPackage - 1]].data_rate;
            labelLevel.text = "Level " + (GameData.TeamLevel[packageResult[indexInPackage - 1]]);
            // Shows the cards held against the upgrade total for the team's level, read from
            // card_upgrade_total[level - 1], so levels start at 1.
            lableCardCount.text = GameData.CardsCount[packageResult[indexInPackage - 1]] + "/" + Global.card_upgrade_total[GameData.TeamLevel[packageResult[indexInPackage - 1]] - 1];
            // The starting width uses the count before this card: 140 × (count - 1) / total,
            // capped at 140. For example, a count of 3 and a total of 10 give 28 px.
            float temp = 140 * (((float)GameData.CardsCount[packageResult[indexInPackage - 1]] - 1) / (Global.card_upgrade_total[GameData.TeamLevel[packageResult[indexInPackage - 1]] - 1]));
            spriteCardCountProgress.SetDimensions((int)(temp > 140 ? 140 : temp), 20);
            // Below 10 px the sprite width is not used and the bar is shrunk by x-scale instead
            // (width/10).
            if (spriteCardCountProgress.width < 10)
            {
                spriteCardCountProgress.transform.localScale = MathHelper.setX(spriteCardCountProgress.transform.localScale, spriteCardCountProgress.width / 10f);
            }
            else
            {
                spriteCardCountProgress.transform.localScale = Vector3.one;
            }
            // The tag is lit here when the count was already at the upgrade total before this
            // card; isCanUpgrade lights it after the tween when this card reaches it.
            if (GameData.CardsCount[packageResult[indexInPackage - 1]] - 1 >= Global.card_upgrade_total[GameData.TeamLevel[packageResult[indexInPackage - 1]] - 1])
            {
                spriteUpgradeTag.gameObject.SetActiveRecursively(true);
            }
            else
            {
                spriteUpgradeTag.gameObject.SetActiveRecursively(false);
            }

            // The target width uses the new count; with 3 of 10 it is 42, so the bar grows from 28
            // to 42 px in 0.3 s. A target under 10 is reached by x-scale (target / 10) instead;
            // for example, 1 of 20 gives 7, scale 0.7. Either tween calls isCanUpgrade when it
            // ends.
            float newScale = 140 * (((float)GameData.CardsCount[packageResult[indexInPackage - 1]]) / (Global.card_upgrade_total[GameData.TeamLevel[packageResult[indexInPackage - 1]] - 1]));
            newScale = (int)(newScale > 140 ? 140 : newScale);
            if (newScale < 10)
            {
                Vector3 v3 = MathHelper.setX(spriteCardCountProgress.transform.localScale, newScale / 10);

                TweenScale ts = spriteCardCountProgress.GetComponent<TweenScale>();
                ts.enabled = true;
                ts.method = UITweener.Method.EaseOut;
                ts.from = spriteCardCountProgress.transform.localScale;
                ts.to = v3;
                ts.duration = 0.3f;
                ts.ResetToBeginning();
                ts.PlayForward();
                ts.SetOnFinished(isCanUpgrade);

            }
            else
            {
                spriteCardCountProgress.transform.localScale = Vector3.one;


                TweenWidth tw = spriteCardCountProgress.GetComponent<TweenWidth>();
                tw.enabled = true;
                tw.method = UITweener.Method.EaseOut;
                tw.from = spriteCardCountProgress.width;
                tw.to = (int)newScale;
                tw.duration = 0.3f;
                tw.ResetToBeginning();
                tw.PlayForward();
                tw.SetOnFinished(isCanUpgrade);

            }
        }
        else
        {
            // For an overflowing card, the card, level and bar are hidden and the coin picture
            // pops in at scale 1 instead.
            spriteCardCountProgress.parent.gameObject.SetActiveRecursively(false);
            labelLevel.gameObject.SetActiveRecursively(false);
            card_Open1.gameObject.SetActiveRecursively(false);
            // Undoes the increment above, so the overflowing card is never kept and only its
            // reward is paid.
            GameData.CardsCount[packageResult[indexInPackage - 1]]--;
            playOpen1Animation(textureOpenPackageCoin.gameObject, 1);

            // The same conversion as the skip button: the rate lists D, C, B, A map to reward
            // entries 0 to 3 of the package's table, an index in none of them pays 0, and indexes
            // of 30 and above pay gems.
            if (packageResult[indexInPackage - 1] < 30)
            {
                textureOpenPackageCoin.mainTexture = Resources.Load("Coin/texture_shop_coin5", typeof(Texture)) as Texture;
                labelName.text = "COINS";
                int coins = 0;
                if (MathHelper.isArrayHaveNum(GameHelper.getRateDTeam(), packageResult[indexInPackage - 1]))
                {
                    if (isNormalPackage)
                    {
                        coins = Global.packageReward_normal[0];
                    }
                    else
                    {
                        coins = Global.packageReward_Advance[0];
                    }
                }
                else if (MathHelper.isArrayHaveNum(GameHelper.getRateCTeam(), packageResult[indexInPackage - 1]))
                {
                    if (isNormalPackage)
                    {
                        coins = Global.packageReward_normal[1];
                    }
                    else
                    {
                        coins = Global.packageReward_Advance[1];
                    }
                }
                else if (MathHelper.isArrayHaveNum(GameHelper.getRateBTeam(), packageResult[indexInPackage - 1]))
                {
                    if (isNormalPackage)
                    {
                        coins = Global.packageReward_normal[2];
                    }
                    else
                    {
                        coins = Global.packageReward_Advance[2];
                    }
                }
                else if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), packageResult[indexInPackage - 1]))
                {
                    if (isNormalPackage)
                    {
                        coins = Global.packageReward_normal[3];
                    }
                    else
                    {
                        coins = Global.packageReward_Advance[3];
                    }
                }
                labelRate.text = "x" + coins;
                Instance<UICoinGroup>.instance.reward(coins, CoinType.COIN);
            }
            else
            {
                textureOpenPackageCoin.mainTexture = Resources.Load("Coin/texture_shop_gem4", typeof(Texture)) as Texture;
                labelName.text = "CASH";
                labelRate.text = "x" + Global.packageReward_Advance[4];
                Instance<UICoinGroup>.instance.reward(Global.packageReward_Advance[4], CoinType.GEM);
            }
            textureOpenPackageCoin.MakePixelPerfect();
        }
        // Indexes of 30 and above play the S sound, rate A teams the special sound, and every
        // other card the normal one.
        if (packageResult[indexInPackage - 1] >= 30)
        {
            Instance<AudioController>.instance.play(AudioType.Sound_s_card);
        }
        else if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), packageResult[indexInPackage - 1]))
        {
            Instance<AudioController>.instance.play(AudioType.Sound_specialcard);
        }
        else
        {
            Instance<AudioController>.instance.play(AudioType.Sound_normalcard);
        }

    }
    /// <summary>
    /// Finish callback of the bar tween. It lights the upgrade tag once the card count meets the
    /// upgrade total for the team's level. At level 10 it returns before the table is read.
    /// </summary>
    public void isCanUpgrade()
    {
        if (GameData.TeamLevel[packageResult[indexInPackage - 1]] == 10)
            return;
        if (GameData.CardsCount[packageResult[indexInPackage - 1]] >= Global.card_upgrade_total[GameData.TeamLevel[packageResult[indexInPackage - 1]] - 1])
        {
            spriteUpgradeTag.gameObject.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Pops oj from zero to the given scale while sliding it from 260 left of centre to the centre,
    /// both over 0.3 s. The previous card's effect is removed first. Clearing onFinished leaves
    /// showEffect as the only finish handler of this reused tween.
    /// </summary>
    private void playOpen1Animation(GameObject oj, float scale)
    {
        hideEffect();

        TweenScale ts = oj.GetComponent<TweenScale>();
        ts.enabled = true;
        ts.method = UITweener.Method.EaseOut;
        ts.from = Vector3.zero;
        ts.to = Vector3.one * scale;
        ts.duration = 0.3f;
        ts.ResetToBeginning();
        ts.PlayForward();

        TweenPosition tp = oj.GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.method = UITweener.Method.EaseOut;
        tp.from = MathHelper.setOffestX(Vector3.zero, -260);
        tp.to = Vector3.zero;
        tp.duration = 0.3f;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.onFinished.Clear();
        tp.SetOnFinished(showEffect);
    }
    /// <summary>
    /// Runs when the revealed card has slid in. The glow tint follows the card group: indexes of 30
    /// and above get one tint, and the rest are tinted by data_type 1, 2 or 3. Any other type keeps
    /// the tint left from the previous card.
    /// </summary>
    private void showEffect()
    {

        textureOpenPackageEffect.gameObject.SetActiveRecursively(true);
        if (packageResult[indexInPackage - 1] >= 30)
        {
            textureOpenPackageEffect.color = new Color(236 / 255.0f, 119 / 255.0f, 1, 1);
        }
        else if (LoadData.teamDatas[packageResult[indexInPackage - 1]].data_type == 1)
        {
            textureOpenPackageEffect.color = new Color(1, 43 / 255.0f, 57 / 255.0f, 1);
        }
        else if (LoadData.teamDatas[packageResult[indexInPackage - 1]].data_type == 2)
        {
            textureOpenPackageEffect.color = new Color(131 / 255.0f, 242 / 255.0f, 1, 1);
        }
        else if (LoadData.teamDatas[packageResult[indexInPackage - 1]].data_type == 3)
        {
            textureOpenPackageEffect.color = new Color(1, 175 / 255.0f, 105 / 255.0f, 1);
        }

        // The particle effect is skipped when phoneType is HIGH. Only rate A or S cards that were
        // kept, not converted, get one.
        if (MyScreen.phoneType != PhoneType.HIGH)
        {
            if (!GameHelper.isCardTooMuch(GameData.CardsCount[packageResult[indexInPackage - 1]], packageResult[indexInPackage - 1]))
            {
                if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), packageResult[indexInPackage - 1]) || MathHelper.isArrayHaveNum(GameHelper.getRateSTeam(), packageResult[indexInPackage - 1]))
                {
                    // The particle prefab is chosen with the same grouping as the tint. It is
                    // placed in world space, with its x position and width scaled by
                    // MyScreen.factor.
                    if (packageResult[indexInPackage - 1] >= 30)
                        ojEffect_OpenPackage = Instantiate(Resources.Load("Effect/partical_team_rateS", typeof(GameObject))) as GameObject;
                    else if (LoadData.teamDatas[packageResult[indexInPackage - 1]].data_type == 1)
                    {
                        ojEffect_OpenPackage = Instantiate(Resources.Load("Effect/partical_team_offense", typeof(GameObject))) as GameObject;
                    }
                    else if (LoadData.teamDatas[packageResult[indexInPackage - 1]].data_type == 2)
                    {
                        ojEffect_OpenPackage = Instantiate(Resources.Load("Effect/partical_team_control", typeof(GameObject))) as GameObject;
                    }
                    else if (LoadData.teamDatas[packageResult[indexInPackage - 1]].data_type == 3)
                    {
                        ojEffect_OpenPackage = Instantiate(Resources.Load("Effect/partical_team_balance", typeof(GameObject))) as GameObject;
                    }
                    ojEffect_OpenPackage.transform.position = new Vector3(0.01f * MyScreen.factor, 1.2f, -6.7f);
                    ojEffect_OpenPackage.transform.localScale = new Vector3(1.15f * MyScreen.factor, 1, 1);


                    ojEffect_OpenPackage.SetActiveRecursively(true);
                }

            }
        }
    }
    /// <summary>
    /// Hides the glow and destroys the particle object. It runs before every card animation and
    /// whenever the package panels are shown, so an effect does not outlive its card.
    /// </summary>
    private void hideEffect()
    {
        textureOpenPackageEffect.gameObject.SetActiveRecursively(false);
        if (ojEffect_OpenPackage != null)
        {
            ojEffect_OpenPackage.SetActiveRecursively(false);
            Destroy(ojEffect_OpenPackage);
            ojEffect_OpenPackage = null;
        }
    }
    /// <summary>
    /// Lays the ten small cards out in two rows of five, starting each from the offset given by
    /// setOffsetXYZ and shrinking it from 0.7 to 0.6 over 0.3 s. Each column starts 0.05 s later;
    /// for example, i = 3 lands at (220, 50) after 0.15 s.
    /// </summary>
    private void playOpen2Animation()
    {
        for (int i = 0; i < 10; i++)
        {
            TweenPosition tp = card_Open2[i].GetComponent<TweenPosition>();
            tp.enabled = true;
            tp.method = UITweener.Method.EaseOut;
            tp.from = MathHelper.setOffsetXYZ(new Vector3(-80 + 100 * (i % 5), 50 - 100 * (i / 5)), -10, 10);
            tp.to = new Vector3(-80 + 100 * (i % 5), 50 - 100 * (i / 5));
            tp.duration = 0.3f;
            tp.delay = (i % 5) * 0.05f;
            tp.ResetToBeginning();
            tp.PlayForward();

            TweenScale ts = card_Open2[i].GetComponent<TweenScale>();
            ts.enabled = true;
            ts.method = UITweener.Method.EaseOut;
            ts.from = Vector3.one * 0.7f;
            ts.to = Vector3.one * 0.6f;
            ts.duration = 0.3f;
            ts.delay = (i % 5) * 0.05f;
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }
    /// <summary>
    /// Invoked by name after a purchase and cancelled by that name in handleClick, so renaming it
    /// needs both strings changed. It grows the owned-package picture from 1 to 1.2 over 0.2 s.
    /// </summary>
    private void playMyPackageAnimation()
    {
        TweenScale ts = textureTween_My.GetComponent<TweenScale>();
        ts.enabled = true;
        ts.from = Vector3.one;
        ts.to = Vector3.one * 1.2f;
        ts.duration = 0.2f;
        ts.ResetToBeginning();
        ts.PlayForward();
    }
    /// <summary>
    /// Shrinks the group holding the remaining-card label from 1 to 0.8 over 0.2 s on each reveal.
    /// </summary>
    private void playMyPackageAnimation_out()
    {
        TweenScale ts = labelPackageRemainCardCount.transform.parent.GetComponent<TweenScale>();
        ts.enabled = true;
        ts.from = Vector3.one;
        ts.to = Vector3.one * 0.8f;
        ts.duration = 0.2f;
        ts.ResetToBeginning();
        ts.PlayForward();
    }
    /// <summary>
    /// Floats the purchase tip up 30 px over 1.3 s and fades it from 0.8 s to 1.3 s; hideTip, set
    /// as the only finish handler, deactivates it when the move ends.
    /// </summary>
    private void showTip(bool isNormal)
    {
        labelTip.gameObject.SetActiveRecursively(true);
        if (isNormal)
        {
            labelTip.text = "You got normal package.";

        }
        else
        {
            labelTip.text = "You got advance package.";
        }
        TweenPosition tp = labelTip.GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.from = new Vector3(130, 130);
        tp.to = new Vector3(130, 160);
        tp.method = UITweener.Method.EaseOut;
        tp.duration = 1.3f;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.onFinished.Clear();
        tp.SetOnFinished(hideTip);

        TweenAlpha ta = labelTip.GetComponent<TweenAlpha>();
        ta.enabled = true;
        ta.from = 1;
        ta.to = 0;
        ta.method = UITweener.Method.EaseOut;
        ta.delay = 0.8f;
        ta.duration = 0.5f;
        ta.ResetToBeginning();
        ta.PlayForward();
    }
    private void hideTip()
    {
        labelTip.gameObject.SetActiveRecursively(false);
    }
    #endregion
    /// <summary>
    /// Back-key router. During the tutorial it can only close a full-screen view. Otherwise an open
    /// coin-group dialog is answered No first. On the main panel, back closes a full-screen view,
    /// then the dialog, and otherwise opens exit. Other panels go through the same handleClick ids
    /// as their back buttons, so acceptID still applies.
    /// </summary>
    public void handleBackEvent()
    {
        if (!GameData.IsFinishTutorial)
        {
            if (Platform.isFullScreenShowing())
            {
                Platform.closeFullScreen();
            }
            return;
        }
        if (Instance<UICoinGroup>.instance.isDialogShowing())
        {
            Instance<UICoinGroup>.instance.ClickDiaolg_No();
        }
        else
        {
            if (currentWidget == widgetMain)
            {
                if (Platform.isFullScreenShowing())
                {
                    Platform.closeFullScreen();
                }
                else if (dialog.gameObject.active)
                {
                    dialog.close();
                }
                else
                {
                    show_exit();
                }
            }
            else if (widgetLimitedTimeOffer != null && currentWidget == widgetLimitedTimeOffer)
            {
                handleClick(ButtonID.BTN_UIMAINMENU_TIMELIMITOFFER_BACK);
            }
            else if (currentWidget == widgetAchievement)
            {
                handleClick(ButtonID.BTN_UIMAINMENU_ARCHIEVEMENT_BACK);
            }
            else if (currentWidget == widgetPackage)
            {
                handleClick(ButtonID.BTN_UIMAINMENU_PACKAGEBACK);
            }
            else if (currentWidget == widgetPackage_Open)
            {
                // Back is ignored while a package is being opened, so the player must finish it
                // with next or skip.
                return;
            }
            else if (currentWidget == widgetSetting)
            {
                handleClick(ButtonID.BTN_UIMAINMENU_SETTING_BACK);
            }
            else if (currentWidget == widgetDailyBonus)
            {
                if (Platform.isFullScreenShowing())
                {
                    Platform.closeFullScreen();
                    return;
                }
                // The daily bonus cannot be left with back until today's reward is claimed,
                // matching the hidden back button.
                if (GameData.IsGetCurrentDayBonus)
                {
                    handleClick(ButtonID.BTN_UIMAIN_DAILYBONUS_BACK);
                }

            }
            else if (currentWidget == widgetExit)
            {
                if (Platform.isFullScreenShowing())
                {
                    // Restores the plain exit layout before closing the full-screen view, because
                    // the exit panel stays open.
                    onFullScreenClosed();
                    Platform.closeFullScreen();
                }
                else
                {
                    show_main();
                }
            }
        }

    }

    public void onFullScreenClosed()
    {
        // Puts the exit button and text back at y -50 and 40, the layout show_exit uses when no
        // full-screen view is ready.
        btnExits.transform.localPosition = MathHelper.setY(btnExits.transform.localPosition, -50);
        labelExit.transform.localPosition = MathHelper.setY(labelExit.transform.localPosition, 40);
    }
    public void OnIAPSuccess()
    {
        // Dismisses the offer panel if it is on top, then closes the offer for good, so Update
        // stops checking it and show_main keeps its button hidden. A confirmation then opens in
        // the shared dialog with only OK.
        if (widgetLimitedTimeOffer != null && currentWidget == widgetLimitedTimeOffer)
        {
            GameHelper.DismissDialog(widgetLimitedTimeOffer);
            currentWidget = widgetMain;
        }

        GameData.IsCloseLimitedTimeOffer = true;
        btnLimitedTimeOffer.gameObject.SetActiveRecursively(false);
        dialog.show();
        dialog.showOk();
        dialog.hideBtnClose();
        Instance<UIMain>.instance.dialog.setContent("You have purchased the special offer successful! You got 50 Cleveland Cards, 3 Advance packages and 2000 coins! Thanks and enjoy your game!");
        Instance<UIMain>.instance.dialog.setTitle("CONGRADULATIONS");
        Platform.flurryEventIAP(12);
    }
}
