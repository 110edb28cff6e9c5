/*
 * Runs the team-management scene. It shows a grid of the team cards the user owns, a coach screen
 * where coins or gems buy random stat bonuses, and action, costume and ball galleries where items
 * are previewed on a 3D player and unlocked. An upgrade screen spends cards and currency to raise
 * a team's level. Every button press goes through handleClick, which is filtered by acceptID and
 * then switches panels through the show methods or changes GameData. The static currentType
 * records the active panel: Start reads it to pick the first panel, and the back, dialog and
 * unlock-close paths read it to redraw the same panel. The show methods share the player model,
 * ball, hand pointer and new-item dots, and coroutines then count displayed values up to the new
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;


/// <summary>
/// Derives from Instance&lt;UITeamManage&gt;; its Awake and OnDestroy extend the base versions and
/// call them.
/// </summary>
public class UITeamManage : Instance<UITeamManage>
{

    //Resources

    public GameObject prefabPlayer;
    /// <summary>
    /// One prefab per hair style. player_showPlayer instantiates an object for each one, and a
    /// team's 1-based hair number, minus one, picks the single object left active.
    /// </summary>
    public GameObject[] prefabHair;

    //The three main UI
    public UIWidget widgetTeamManage;
    public UIWidget widgetUpgrade;
    public UIWidget widgetUpgrade_Success;
    public UIWidget widgetTeamManage_Team;
    public UIWidget widgetTeamManage_Coach;
    public UIWidget widgetTeamManage_Team_Team;
    public UIWidget widgetTeamManage_Team_BallClotheAction;


    //unlock animation
    public UIWidget widgetUnlock;

    //Cards
    public GameObject prefabCard;
    /// <summary>
    /// Holds one card per owned team, added in Start in ascending team index. Entries are hidden
    /// rather than removed when a team is no longer owned. cards[0] also serves as the resting
    /// parent of the hand pointer.
    /// </summary>
    public List<UICard> cards = new List<UICard>();

    //tag,btn in team manage
    public UISprite spriteTag;
    /// <summary>
    /// The tab buttons and their labels are parallel arrays. changeClickButtonSprite indexes them
    /// as 0 team, 1 coach, 2 action, 3 costume and 4 ball, and combine mode hides every button.
    /// </summary>
    public UIButton[] btnsInTeamManage;
    public UILabel[] labelsInTeamManage;

    //Player's info
    public UITexture spriteHand;
    public UITexture texturePlayerBg;

    //the two label up of wigetTeamManage_Team
    public UILabel labelCombineTitle;
    public UILabel labelCombineCount;
    /// <summary>
    /// Each section label shows its owned count. Its parent transform is also moved to stack the
    /// East, West and Special sections vertically.
    /// </summary>
    public UILabel labelCount_East;
    public UILabel labelCount_West;
    public UILabel labelCount_Special;

    /// <summary>
    /// The clipping panel of the shared scroll list. Each panel's reset branch rescales it and
    /// resets its scroll position.
    /// </summary>
    public UIPanel scroll_team;
    /// <summary>
    /// Its height is set to the scrolled content height so the drag area covers the whole list:
    /// content plus 20 for teams, and fixed values for the galleries.
    /// </summary>
    public UIWidget widgetCollider;

    //ball,action,clothe
    public UILabel[] labelBallBtns;
    /// <summary>
    /// These five arrays are parallel and indexed by slot 0 to 12. The action, costume and ball
    /// panels all reuse them and hide the slots they do not need.
    /// </summary>
    public UILabel[] labelBallBtnsCost;
    public UIButton[] spriteBallBtns;
    public UISprite[] spriteBallBtnsLock;
    public UISprite[] spriteBallBtnsCost;
    public UISprite[] spriteBallClotheAction;
    public UISprite spriteEquipedTag;

    /// <summary>
    /// Created the first time player_showPlayer runs. Update keeps it animating while it exists.
    /// </summary>
    public Player player_User;

    //into upgrade
    public UICard cardUpgrade;
    /// <summary>
    /// Five labels, one per player position. team_refreshData fills them.
    /// </summary>
    public UILabel[] labelNums;
    /// <summary>
    /// Eight stats per team. These arrays hold the current value, the increase for the next level,
    /// and the coach bonus for the selected position.
    /// </summary>
    public UILabel[] labelValues;
    public UILabel[] labelValues_add;
    public UILabel[] labelValues_coach;
    public UILabel labelCost;
    public UILabel labelType;

    //type
    public UISprite spriteCost;
    public UISprite spriteTypeTage;

    //bg sprite
    public UISprite[] spriteNums;

    /// <summary>
    /// Exactly one of these two buttons is active at a time. btnUpgrade is shown below level 10 or
    /// in combine mode, and btnTeamManage otherwise.
    /// </summary>
    public UIButton btnUpgrade;
    public UIButton btnTeamManage;

    //into upgrade success
    public UICard cardUpGrade_Success;
    /// <summary>
    /// Filled with the pre-upgrade values and increases by team_refreshData.
    /// upgrade_success_playAddAnimation then moves each increase into its value one point at a
    /// time.
    /// </summary>
    public UILabel[] labelValues_success;
    public UILabel[] labelValues_add_success;
    public UITexture textureEffect;
    /// <summary>
    /// Created on first use and reused. It is only deactivated when the success screen is
    /// dismissed.
    /// </summary>
    public GameObject ojEffect_UpgradeSuccess;
    /// <summary>
    /// Created anew on each qualifying upgrade and destroyed when the success screen is dismissed.
    /// </summary>
    public GameObject ojEffect_UpgradeSuccess_circle;

    //coach
    public UISprite[] spriteCoin_Coach;
    /// <summary>
    /// Two entries per coach row: the even index is the coin price label, the odd index the gem
    /// price. A maxed row shows MAX in both.
    /// </summary>
    public UILabel[] labelCost_Coach;
    /// <summary>
    /// labelAbility1 to labelAbility5 are coach rows 0 to 4, each with eight stat labels that
    /// mirror GameData.CoachAdd.
    /// </summary>
    public UILabel[] labelAbility1;
    public UILabel[] labelAbility2;
    public UILabel[] labelAbility3;
    public UILabel[] labelAbility4;
    public UILabel[] labelAbility5;
    /// <summary>
    /// Four floating "+n" labels. After a coach purchase they are placed beside each stat that
    /// rose, and they count down while the row's labels count up.
    /// </summary>
    public UILabel[] labelCoachAdd;

    //unlock
    public UILabel labelUnlockThing;
    public UISprite spriteUnlockThing;

    //Effect
    public GameObject ojEffect_Unlock;
    public GameObject ojCamera;

    //select to show
    public int currentSelectTeamIndex;

    //to show
    public static TeamManageType currentType;

    public GameObject prefabBall;
    /// <summary>
    /// Created the first time the action or ball panel, or an action preview, needs it. Then it is
    /// parented into the player's hand.
    /// </summary>
    Ball ball;

    //effect
    public int ballPreEffect = -1;
    /// <summary>
    /// Costume number of the last previewed costume. Numbers 17, 16 and 15 switch on the player's
    /// effect flags in that order.
    /// </summary>
    public int playerPreEffect = -1;

    public Texture textuerClothe;
    public GameObject ojPlayer;
    public GameObject[] ojHair;

    //for three hair;
    public GameObject ojHair2;
    public GameObject ojHair3;

    //for tutorial
    public TutorialController tutorial;

    #region combien

    public UIDialog dialog;

    /// <summary>
    /// True while the user picks cards of other teams to make up a shortfall. It changes what the
    /// back and next buttons do and hides the target card in the grid.
    /// </summary>
    public bool isInCombineProgress = false;

    //for combine
    public int combineNeedConut;
    /// <summary>
    /// Reset to 0 when combine mode starts. Selections per card are kept in each card's own
    /// combineSelectCount.
    /// </summary>
    public int combineSelectCount;

    public UISprite spriteRightBtnBg;

    #endregion

    #region dot

    public UISprite spriteDotTeam;
    public UISprite spriteDotAction;
    public UISprite spriteDotClothe;
    public UISprite spriteDotBall;

    #endregion

    /// <summary>
    /// Input filter used by handleClick. A negative value blocks every button, zero allows all, and
    /// a positive value allows only that ButtonID. Tutorial steps set it.
    /// </summary>
    public int acceptID;

    /// <summary>
    /// The eight stat increments rolled for the coach purchase in progress. They are added to one
    /// row of GameData.CoachAdd.
    /// </summary>
    int[] temCoachAdd;

    /// <summary>
    /// Drops the references this behaviour holds and clears the ball material's texture before
    /// running the base OnDestroy.
    /// </summary>
    void OnDestroy()
    {
        textuerClothe = null;
        player_User = null;
        ojPlayer = null;
        ojHair = null;
        cards = null;

        if (ball != null)
        {
            // The texture was loaded from Resources for a preview. Clearing it removes the
            // material's reference to it before the ball reference is dropped.
            ball.renderer.material.mainTexture = null;
            ball = null;
        }

        if (ojEffect_Unlock != null)
        {
            ojEffect_Unlock = null;
        }
        if (ojEffect_UpgradeSuccess != null)
        {
            ojEffect_UpgradeSuccess = null;
        }
        if (ojEffect_UpgradeSuccess_circle != null)
        {
            ojEffect_UpgradeSuccess_circle = null;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// The base Awake runs first, then the resource data load. Unity calls Awake before Start, so
    /// Start and every panel method read LoadData after this load.
    /// </summary>
    void Awake()
    {
        base.Awake();
        LoadData.LoadDataInResource();        
    }
    /// <summary>
    /// Shows the star player of currentSelectTeamIndex on the 3D model. The first call builds the
    /// model with costume 1, an unlit shader, and one hair object per prefab placed at the NORMAL
    /// height offsets. Every call then sets skin, jersey number, pose, position and idle animation,
    /// keeps only the matching hair active, and places the background texture. isInfomation chooses
    /// the larger upgrade-screen layout over the gallery layout, and the last previewed costume
    /// effect is reapplied.
    /// </summary>
    void player_showPlayer(bool isInfomation)
    {
        TeamData teamData = LoadData.teamDatas[currentSelectTeamIndex];

        if (player_User == null)
        {
            ojPlayer = Instantiate(prefabPlayer) as GameObject;
            player_User = ojPlayer.GetComponent<Player>();
            player_User.getMaterial_Clothe().shader = Shader.Find("Unlit/Texture");
            player_User.setClothe(player_getTexture(1), 1);
            player_User.heightType = HeightType.NORMAL;

            ojHair = new GameObject[prefabHair.Length];
            for (int i = 0; i < prefabHair.Length; i++)
            {
                ojHair[i] = Instantiate(prefabHair[i]) as GameObject;
                player_User.setHair(ojHair[i].transform, Global.posHairOffest[(int)player_User.heightType][i]);
                ojHair[i].renderer.material.shader = Shader.Find("Unlit/Texture");
            }
        }
        player_User.heightType = HeightType.NORMAL;
        // data_star is a 1-based position among the team's five players, so the per-player arrays
        // are read at data_star - 1. A star of 3 reads element 2.
        player_User.setSkin(teamData.data_player_skin[teamData.data_star - 1]);
        // The number itself is passed along with its entry in LoadData.numberTextureIndex, looked
        // up by that same number.
        player_User.setNum(teamData.data_player_number[teamData.data_star - 1], LoadData.numberTextureIndex[LoadData.teamDatas[currentSelectTeamIndex].data_player_number[LoadData.teamDatas[currentSelectTeamIndex].data_star - 1]]);
        player_User.setEulerAngles(new Vector3(12f, 205f, 0));
        // x is scaled by MyScreen.factor so the model keeps its place on screen as the width
        // factor changes. Galleries move it again right after this call.
        player_User.setPositon(new Vector3(2.7f * MyScreen.factor, 0.001f, -2.5f));
        player_User.show();
        player_User.playAnimation(AnimationName.player_idle_hand, 1, 0.8f);
        // Hair values are 1-based: a value of 2 activates ojHair[1] and hides the rest. A value of
        // 0 leaves every hair object hidden.
        for (int i = 0; i < prefabHair.Length; i++)
        {
            if (teamData.data_player_hair[teamData.data_star - 1] - 1 == i)
            {
                ojHair[i].SetActiveRecursively(true);
            }
            else
            {
                ojHair[i].SetActiveRecursively(false);
            }
        }
        texturePlayerBg.gameObject.SetActiveRecursively(true);
        // The upgrade screen shows the model larger and further right (scale 1.2 at x 304) than
        // the galleries (scale 1 at x 205).
        if (isInfomation)
        {
            texturePlayerBg.transform.localScale = Vector3.one * 1.2f;
            texturePlayerBg.transform.localPosition = new Vector3(304, 6, 0);
        }
        else
        {
            texturePlayerBg.transform.localScale = Vector3.one;
            texturePlayerBg.transform.localPosition = new Vector3(205, -29, 0);
        }
        // Reapplies the effect of the last previewed costume. Only costumes 17, 16 and 15 set a
        // flag.
        player_User.getEffect(playerPreEffect == 17, playerPreEffect == 16, playerPreEffect == 15);
    }
    void player_hidePlayer()
    {
        if (player_User != null)
        {
            player_User.hide();
        }
        texturePlayerBg.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Loads "Clothe/clothe" plus the index from Resources and keeps it in textuerClothe.
    /// Resources.Load returns null when nothing is at the path, so the result is null then too.
    /// </summary>
    Texture player_getTexture(int index)
    {
        textuerClothe = Resources.Load("Clothe/clothe" + index, typeof(Texture)) as Texture;
        return textuerClothe;
    }
    // Use this for initialization
    void Start()
    {
		// Builds one card for each owned team among indices 0 to 31 and sorts it into three
		// sections: 0 to 14 East, 15 to 29 West, and 30 and 31 Special. Each section is a
		// five-column grid, 125 apart from x = -250, with rows 180 apart starting 100 below the
		// section's count label.
		int i_East = 0;
		int i_West = 0;
		int i_Special = 0;
		for(int i=0;i<32;i++)
		{
			if(GameHelper.isUserHaveTeam(i))
			{
				GameObject temCardGameObject = Instantiate(prefabCard) as GameObject;
           		UICard cardSC = temCardGameObject.GetComponent<UICard>();
				cards.Add(cardSC);
				cardSC.indexInTeamData = i;
            	cardSC.OnUnFocus();
           		if (i < 15)
            	{
                	cardSC.transform.parent = labelCount_East.transform.parent;
                	// For example, the seventh East card has i_East 6. Its column is 6 % 5 = 1, so
                	// x is -125, and its row is 6 / 5 = 1, so y is the label's y minus 280.
                	cardSC.transform.localPosition = new Vector3(-250 + 125 * (i_East % 5), labelCount_East.transform.localPosition.y - 100.0f - ((180 * (i_East / 5))), 0);
                	i_East++;
            	}
            	else if(i<30)
            	{
                	cardSC.transform.parent = labelCount_West.transform.parent;
                	cardSC.transform.localPosition = new Vector3(-250 + 125 * (i_West % 5), labelCount_West.transform.localPosition.y - 100.0f - ((180 * (i_West / 5))), 0);
                	i_West++;
            	}
            	else
            	{
                	cardSC.transform.parent = labelCount_Special.transform.parent;
                	cardSC.transform.localPosition = new Vector3(-250 + 125 * (i_Special % 5), labelCount_Special.transform.localPosition.y - 100.0f - ((180 * (i_Special / 5))), 0);
                	i_Special++;
            	}
				cardSC.transform.localScale = Vector3.one;
            }
        }
        // The denominators are the section sizes used by the index split above.
        labelCount_East.text = i_East + "/15";
        labelCount_West.text = i_West + "/15";
        labelCount_Special.text = i_Special + "/2";

        // Stacks the sections. West's parent sits 55 below East's plus 180 for each started row of
        // East cards, so 7 East cards (two rows) put it 415 below. With 0 cards, (0 - 1) / 5
        // truncates to 0 in C#, so one row is still reserved.
        labelCount_West.transform.parent.transform.localPosition = new Vector3(-15, labelCount_East.transform.parent.transform.localPosition.y - 55 - ((i_East - 1) / 5 + 1) * 180,0);
        labelCount_Special.transform.parent.transform.localPosition = new Vector3(-15, labelCount_West.transform.parent.transform.localPosition.y - 55 - ((i_West - 1) / 5 + 1) * 180,0);

        // Opens the panel named by currentType and highlights its tab. The tab indices match
        // changeClickButtonSprite.
        switch (currentType)
        {
            case TeamManageType.TEAM:
                showTeamManage_Team(true);
                changeClickButtonSprite(0);
                break;
            case TeamManageType.ACTION:
                showTeamManage_Aciton(true);
                changeClickButtonSprite(2);
                break;
            case TeamManageType.BALL:
                showTeamManage_Ball(true);
                changeClickButtonSprite(4);

                break;
            case TeamManageType.CLOTHE:
                showTeamManage_Clothe(true);
                changeClickButtonSprite(3);
                break;
            case TeamManageType.COACH:
                showTeamManage_Coach();
                changeClickButtonSprite(1);
                break;
            case TeamManageType.UPGRADE:
                showUpGrade();
                break;
            default:
                break;
        }

        // The upgrade panel is left out here because showUpGrade hides all four dots itself.
        if (currentType != TeamManageType.UPGRADE)
        {
            if (GameData.IsFirstEnterTeam)
            {
                spriteDotTeam.gameObject.SetActiveRecursively(true);
            }
            else
            {
                spriteDotTeam.gameObject.SetActiveRecursively(false);
            }
            if (GameData.IsFirstEnterAction)
            {
                spriteDotAction.gameObject.SetActiveRecursively(true);
            }
            else
            {
                spriteDotAction.gameObject.SetActiveRecursively(false);
            }
            if (GameData.IsFirstEnterClothe)
            {
                spriteDotClothe.gameObject.SetActiveRecursively(true);
            }
            else
            {
                spriteDotClothe.gameObject.SetActiveRecursively(false);
            }
            if (GameData.IsFirstEnterBall)
            {
                spriteDotBall.gameObject.SetActiveRecursively(true);
            }
            else
            {
                spriteDotBall.gameObject.SetActiveRecursively(false);
            }
        }

        Instance<AudioController>.instance.play(AudioType.Music_main);
    }
    // Update is called once per frame
    void Update()
    {
        // Unity reports the Android back key as KeyCode.Escape, so both reach handleBackEvent.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            handleBackEvent();
        }

        // Once a one-shot animation, such as an action preview, ends, the model returns to the
        // dribble loop.
        if (player_User != null && !player_User.IsPlayingAnimation())
        {
            player_User.playAnimation(AnimationName.player_dribble_stay_crossleg, 1, 0.8f);
        }
    }

    /// <summary>
    /// Does nothing until the tutorial is finished. Otherwise it closes the coin-group dialog
    /// first, then this scene's dialog (redrawing the gallery it covered), and only when neither is
    /// open acts like the back button.
    /// </summary>
    void handleBackEvent()
    {
        if (!GameData.IsFinishTutorial)
        {
            return;
        }
        if (Instance<UICoinGroup>.instance.isDialogShowing())
        {
            Instance<UICoinGroup>.instance.ClickDiaolg_No();
        }
        else if (dialog.gameObject.active)
        {
            dialog.close();
            // The gallery first-visit dialogs hide the player. Redrawing the panel with no scroll
            // reset brings the player back.
            if (currentType == TeamManageType.ACTION)
            {
                showTeamManage_Aciton(false);
            }
            else if (currentType == TeamManageType.BALL)
            {
                showTeamManage_Ball(false);
            }
            else if (currentType == TeamManageType.CLOTHE)
            {
                showTeamManage_Clothe(false);
            }
        }
        else
        {
            handleClick(ButtonID.BTN_UITEAMMANAGE_BACK);
        }
    }

    #region three panel show

    /// <summary>
    /// Switches to the upgrade view for currentSelectTeamIndex. Prices come from
    /// Global.card_upgrade_cost at index level - 1, paid in gems from level 8 and in coins below
    /// it. Level 10 is the top: the upgrade button is swapped for the team button. The stat labels,
    /// including the ones the success screen animates later, are filled here by team_refreshData.
    /// </summary>
    public void showUpGrade()
    {
        currentType = TeamManageType.UPGRADE;
        widgetTeamManage.gameObject.SetActiveRecursively(false);
        cardUpgrade.indexInTeamData = currentSelectTeamIndex;
        widgetUpgrade.gameObject.SetActiveRecursively(true);
        cardUpgrade.refreshInfomation();
        cardUpgrade.OnUnFocus();

        // For example, level 8 pays in gems at Global.card_upgrade_cost[7], and level 7 pays in
        // coins at index 6.
        if (GameData.TeamLevel[currentSelectTeamIndex] >= 8)
        {
            spriteCost.spriteName = "sprite_coingroup_gem";
        }
        else
        {
            spriteCost.spriteName = "sprite_coingroup_coin";
        }

        // Level 10 gives index 9, which fails this test, so the cost label keeps its previous
        // text.
        if (GameData.TeamLevel[currentSelectTeamIndex] - 1 < 9)
        {
            labelCost.text = Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1].ToString();
            if ((GameData.TeamLevel[currentSelectTeamIndex] >= 8 && (Platform.getGemCount() < Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1])) ||
                (GameData.TeamLevel[currentSelectTeamIndex] < 8 && (Platform.getCoinCount() < Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1])))
            {
                labelCost.color = Color.white;
            }
            else
            {
                labelCost.color = Color.white;
            }
        }

        // data_type is 1-based and becomes a CardType by subtracting one. A type matching none of
        // the three branches leaves the previous tag and text.
        CardType type = (CardType)(LoadData.teamDatas[currentSelectTeamIndex].data_type - 1);
        if (type == CardType.OFFENSE)
        {
            spriteTypeTage.spriteName = "sprite_teammanage_tagOffense";
            labelType.text = "OFFENSIVE";
            labelType.color = Color.red;
        }
        else if (type == CardType.CONTROL)
        {
            spriteTypeTage.spriteName = "sprite_teammanage_tagControl";
            labelType.text = "CONTROL";
            labelType.color = new Color(0, 0.9372549f, 0.99607843f);
        }
        else if (type == CardType.BALANCE)
        {
            spriteTypeTage.spriteName = "sprite_teammanage_tagBalance";
            labelType.text = "BALANCE";
            labelType.color = new Color(1f, 0.5176471f, 0.0f);
        }

        for (int i = 0; i < 8; i++)
        {
            // The coach bonuses start with the star player's row, the one highlighted below. The
            // number buttons change which row is shown.
            labelValues_coach[i].text = "+" + GameData.CoachAdd[LoadData.teamDatas[currentSelectTeamIndex].data_star - 1, i];
        }

        // The star's number sprite is drawn full white at scale 0.8 and the others grey at 0.7.
        // The number buttons in handleClick redraw this highlight for the position picked.
        for (int i = 0; i < 5; i++)
        {
            if (i == LoadData.teamDatas[currentSelectTeamIndex].data_star - 1)
            {
                spriteNums[i].color = Color.white;
                spriteNums[i].transform.localScale = Vector3.one * 0.8f;
            }
            else
            {
                spriteNums[i].color = new Color(0.75f, 0.75f, 0.75f);
                spriteNums[i].transform.localScale = Vector3.one * 0.7f;
            }
        }

        if (GameData.TeamLevel[cardUpgrade.indexInTeamData] >= 10)
        {
            btnUpgrade.gameObject.SetActiveRecursively(false);
            btnTeamManage.gameObject.SetActiveRecursively(true);
        }
        else
        {
            btnTeamManage.gameObject.SetActiveRecursively(false);
            btnUpgrade.gameObject.SetActiveRecursively(true);
        }

        // Entering the upgrade view ends combine mode.
        isInCombineProgress = false;

        // Stats are filled before the model is shown in the larger layout. The ball is hidden
        // because this view shows the player without it.
        team_refreshData();
        player_showPlayer(true);
        if (ball != null)
        {
            ball.gameObject.SetActiveRecursively(false);
        }

        // The upgrade view hides all four new-item dots.
        spriteDotTeam.gameObject.SetActiveRecursively(false);
        spriteDotAction.gameObject.SetActiveRecursively(false);
        spriteDotClothe.gameObject.SetActiveRecursively(false);
        spriteDotBall.gameObject.SetActiveRecursively(false);

        Platform.showFeatureView();
    }

    /// <summary>
    /// Replaces the upgrade view with the success view for the same card. It plays the card
    /// animation, spawns particle effects except on iPHONE3GS, tints textureEffect by team type and
    /// hides the player. handleClick raises the level before calling this, but the stat labels
    /// still hold the pre-upgrade values and increases written by team_refreshData, so the
    /// coroutine started here counts them up to the new values.
    /// </summary>
    public void showUpgrade_Success()
    {
        widgetUpgrade.gameObject.SetActiveRecursively(false);
        widgetUpgrade_Success.gameObject.SetActiveRecursively(true);
        cardUpGrade_Success.indexInTeamData = cardUpgrade.indexInTeamData;
        cardUpGrade_Success.OnUnFocus();
        cardUpGrade_Success.refreshInfomation();
        cardUpGrade_Success.playReduceAnimation();

        cardUpGrade_Success.transform.localScale = Vector3.one * 1.2f;

        if (MyScreen.phoneType != PhoneType.iPHONE3GS)
        {
            if (ojEffect_UpgradeSuccess == null)
            {
                ojEffect_UpgradeSuccess = Instantiate(Resources.Load("Effect/partical_upgradesuccess", typeof(GameObject))) as GameObject;
            }
            ojEffect_UpgradeSuccess.SetActiveRecursively(true);

            // The circle effect appears only for teams in the rate-A or rate-S lists. Teams 30 and
            // above use the rate-S effect, and the rest use their type's effect.
            if (MathHelper.isArrayHaveNum(GameHelper.getRateATeam(), cardUpgrade.indexInTeamData)
                || MathHelper.isArrayHaveNum(GameHelper.getRateSTeam(), cardUpgrade.indexInTeamData))
            {
                if (cardUpgrade.indexInTeamData >= 30)
                {
                    ojEffect_UpgradeSuccess_circle = Instantiate(Resources.Load("Effect/partical_team_rateS", typeof(GameObject))) as GameObject;
                }
                else
                {
                    if (LoadData.teamDatas[cardUpgrade.indexInTeamData].data_type == 1)
                    {
                        ojEffect_UpgradeSuccess_circle = Instantiate(Resources.Load("Effect/partical_team_offense", typeof(GameObject))) as GameObject;
                    }
                    else if (LoadData.teamDatas[cardUpgrade.indexInTeamData].data_type == 2)
                    {
                        ojEffect_UpgradeSuccess_circle = Instantiate(Resources.Load("Effect/partical_team_control", typeof(GameObject))) as GameObject;
                    }
                    else if (LoadData.teamDatas[cardUpgrade.indexInTeamData].data_type == 3)
                    {
                        ojEffect_UpgradeSuccess_circle = Instantiate(Resources.Load("Effect/partical_team_balance", typeof(GameObject))) as GameObject;
                    }
                }

                // x is scaled by MyScreen.factor, as with the player model, so the effect stays
                // over the card.
                ojEffect_UpgradeSuccess_circle.transform.position = new Vector3(-1.16f * MyScreen.factor, 1.162f, -1.63f);
                ojEffect_UpgradeSuccess_circle.transform.localScale = new Vector3(1.1f * MyScreen.factor, 1, 1);
                ojEffect_UpgradeSuccess_circle.SetActiveRecursively(true);
            }
        }

        // The tint follows the same split as the circle effect: teams 30 and above first, then
        // data_type 1, 2 or 3.
        if (cardUpgrade.indexInTeamData >= 30)
        {
            textureEffect.color = new Color(236 / 255.0f, 119 / 255.0f, 1, 255 / 255.0f);
        }
        else if (LoadData.teamDatas[cardUpgrade.indexInTeamData].data_type == 1)
        {
            textureEffect.color = new Color(1, 43 / 255.0f, 57 / 255.0f, 255 / 255.0f);
        }
        else if (LoadData.teamDatas[cardUpgrade.indexInTeamData].data_type == 2)
        {
            textureEffect.color = new Color(131 / 255.0f, 242 / 255.0f, 1, 255 / 255.0f);
        }
        else if (LoadData.teamDatas[cardUpgrade.indexInTeamData].data_type == 3)
        {
            textureEffect.color = new Color(1, 175 / 255.0f, 105 / 255.0f, 255 / 255.0f);
        }

        player_hidePlayer();
        // A stat with nothing to add hides its "+0" label. The coroutine still walks that stat but
        // finds 0 at once.
        for (int i = 0; i < 8; i++)
        {
            if (labelValues_add_success[i].text == "+0")
            {
                labelValues_add_success[i].gameObject.SetActiveRecursively(false);
            }
        }
        StartCoroutine(upgrade_success_playAddAnimation());
        Instance<AudioController>.instance.play(AudioType.Sound_levelup);

        // Pairs with showFeatureView, which the panel methods call when the user leaves this view.
        Platform.closeFeatureView();
    }

    /// <summary>
    /// Shows the owned-card grid and sets currentSelectTeamIndex to -1. isRestScroll also resets
    /// the scroll list, and during the Main_GetCard tutorial step it points the hand at the coach
    /// tab. It runs both as a normal tab and as the card picker for combine mode, which the caller
    /// enters by setting isInCombineProgress first.
    /// </summary>
    public void showTeamManage_Team(bool isRestScroll)
    {
        currentType = TeamManageType.TEAM;

        widgetTeamManage.gameObject.SetActiveRecursively(true);
        widgetUpgrade.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Coach.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Team.gameObject.SetActiveRecursively(true);
        widgetTeamManage_Team_BallClotheAction.gameObject.SetActiveRecursively(false);
        widgetUpgrade_Success.gameObject.SetActiveRecursively(false);

        changeClickButtonSprite(0);

        spriteHand.gameObject.SetActiveRecursively(false);
        texturePlayerBg.gameObject.SetActiveRecursively(false);

        // In combine mode this shows btnUpgrade. The BTN_DIALOG_YES path hides it again after this
        // call.
        if (isInCombineProgress)
        {
            btnUpgrade.gameObject.SetActiveRecursively(true);
            btnTeamManage.gameObject.SetActiveRecursively(false);
        }
        else
        {
            btnUpgrade.gameObject.SetActiveRecursively(false);
            btnTeamManage.gameObject.SetActiveRecursively(true);
        }

        int i_East = 0;
        int i_West = 0;
        int i_Special = 0;
		// Re-lays out the cards with fresh counters, so the grid closes gaps left by teams no
		// longer owned. In combine mode the team being upgraded is hidden so it is not offered
		// among the cards to combine.
		for (int i = 0; i < cards.Count; i++)
		{
			if (isInCombineProgress && cards[i].indexInTeamData == currentSelectTeamIndex)
			{
				cards[i].gameObject.SetActiveRecursively(false);
			}
			else
			{
				if (GameHelper.isUserHaveTeam(cards[i].indexInTeamData))
				{
					if (cards[i].indexInTeamData < 15)
            		{
                		cards[i].transform.localPosition = new Vector3(-250 + 125 * (i_East % 5), labelCount_East.transform.localPosition.y - 100.0f - ((180 * (i_East / 5))), 0);
                		i_East++;
            		}
            		else if(cards[i].indexInTeamData<30)
            		{
                		cards[i].transform.localPosition = new Vector3(-250 + 125 * (i_West % 5), labelCount_West.transform.localPosition.y - 100.0f - ((180 * (i_West / 5))), 0);
                		i_West++;
            		}
            		else
            		{
                		cards[i].transform.localPosition = new Vector3(-250 + 125 * (i_Special % 5), labelCount_Special.transform.localPosition.y - 100.0f - ((180 * (i_Special / 5))), 0);
                		i_Special++;
            		}
				}
				else
				{
					cards[i].gameObject.SetActiveRecursively(false);
				}
				cards[i].OnUnFocus();
			}
        }
        

        labelCount_East.text = i_East + "/15";
        labelCount_West.text = i_West + "/15";
        labelCount_Special.text = i_Special + "/2";

        labelCount_West.transform.parent.transform.localPosition = new Vector3(-15, labelCount_East.transform.parent.transform.localPosition.y - 55 - ((i_East - 1) / 5 + 1) * 180, 0);
        labelCount_Special.transform.parent.transform.localPosition = new Vector3(-15, labelCount_West.transform.parent.transform.localPosition.y - 55 - ((i_West - 1) / 5 + 1) * 180, 0);

        // This is reset to -1 here. The combine path puts the upgrade card's index back after this
        // call returns, so that order matters.
        currentSelectTeamIndex = -1;
        spriteTag.gameObject.SetActiveRecursively(false);

        player_hidePlayer();

        if (isRestScroll)
        {
            #region scroll panel move to this name , only in team manage panel need

            // At this tutorial step handleClick accepts only the coach tab, and the hand pointer
            // is placed on that tab.
            if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
            {
                setAcceptID((int)ButtonID.BTN_UITEAMMANAGE_COACH);

                spriteHand.transform.parent = btnsInTeamManage[1].transform;
                spriteHand.gameObject.SetActiveRecursively(true);
                spriteHand.transform.localPosition = new Vector3(30, -20, 0);
                MathHelper.fitXPos(spriteHand);
                Platform.flurryTutorial(14);
            }

            // Setting transform.parent keeps the world transform, so while parented to this object
            // localScale reads the panel's scale relative to it. If x and y differ by more than
            // 0.001, the scale is set to one and the clip width is multiplied by MyScreen.factor
            // to keep the visible width. After that the scales match, so later calls skip the
            // block.
            Transform wigetScroll_Team_Transform = scroll_team.transform.parent;
            scroll_team.transform.parent = transform;
            if (Mathf.Abs(scroll_team.transform.localScale.x - scroll_team.transform.localScale.y) > 0.001f)
            {
                scroll_team.transform.localScale = Vector3.one;
                scroll_team.baseClipRegion = new Vector4(scroll_team.baseClipRegion.x, scroll_team.baseClipRegion.y, scroll_team.baseClipRegion.z * MyScreen.factor, scroll_team.baseClipRegion.w);
            }
            scroll_team.transform.parent = wigetScroll_Team_Transform;
            UIScrollView scrollView = scroll_team.GetComponent<UIScrollView>();
            // The collider height goes to 0 before ResetPosition and before the bounds are read,
            // so its old height is not part of the measured content. It is then sized to the
            // content height plus 20.
            widgetCollider.height = 0;
            scrollView.ResetPosition();
            widgetCollider.height = (int)scrollView.bounds.size.y + 20;
            #endregion
        }

        labelCombineCount.gameObject.SetActiveRecursively(false);
        labelCombineTitle.gameObject.SetActiveRecursively(false);

        Platform.showFeatureView();

        // First visit after the tutorial: clears the flag, opens a close-only dialog and parks the
        // hand on cards[0]. The dot refresh below then finds the flag cleared.
        if (GameData.IsFinishTutorial && GameData.IsFirstEnterTeam)
        {
            GameData.IsFirstEnterTeam = false;
            dialog.show();
            dialog.showCloseOnly();
            dialog.setContent("You can check all your team information or upgrade your team here. I think you should upgrade a team first.");
            dialog.setTitle("UPGRADE YOUR TEAM!");

            spriteHand.transform.parent = cards[0].transform;
            spriteHand.gameObject.SetActiveRecursively(true);
            spriteHand.transform.localPosition = new Vector3(20, -10, 0);
            MathHelper.fitXPos(spriteHand);
            spriteDotTeam.gameObject.SetActiveRecursively(false);
        }

        // The same four-dot refresh appears in every tab panel. Each dot mirrors its IsFirstEnter
        // flag, and a flag is cleared when its first-visit dialog is shown.
        if (GameData.IsFirstEnterTeam)
        {
            spriteDotTeam.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotTeam.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterAction)
        {
            spriteDotAction.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotAction.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterClothe)
        {
            spriteDotClothe.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotClothe.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterBall)
        {
            spriteDotBall.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotBall.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Fills the five-by-eight coach grid from GameData.CoachAdd (row = labelAbility1 to 5, column
    /// = stat) and hides the floating "+n" labels. Rows that coach_IsMax reports as full get MAX on
    /// both price labels and lose their currency sprites.
    /// </summary>
    void showTeamManage_Coach()
    {
        currentType = TeamManageType.COACH;
        widgetTeamManage.gameObject.SetActiveRecursively(true);
        widgetUpgrade.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Team.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Coach.gameObject.SetActiveRecursively(true);
        spriteTag.gameObject.SetActiveRecursively(false);
        widgetUpgrade_Success.gameObject.SetActiveRecursively(false);
        spriteHand.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < 8; i++)
        {
            labelAbility1[i].text = GameData.CoachAdd[0, i].ToString();
            labelAbility2[i].text = GameData.CoachAdd[1, i].ToString();
            labelAbility3[i].text = GameData.CoachAdd[2, i].ToString();
            labelAbility4[i].text = GameData.CoachAdd[3, i].ToString();
            labelAbility5[i].text = GameData.CoachAdd[4, i].ToString();
        }
        for (int i = 0; i < 4; i++)
        {
            labelCoachAdd[i].gameObject.SetActiveRecursively(false);
        }

        for (int i = 0; i < 5; i++)
        {
            if (coach_IsMax(i))
            {
                labelCost_Coach[2 * i].text = "MAX";
                // Both MAX labels take their position from labelCost_Coach[i] with x set to 0.
                labelCost_Coach[2 * i].transform.localPosition = MathHelper.setX(labelCost_Coach[i].transform.localPosition, 0);
                spriteCoin_Coach[2 * i].gameObject.SetActiveRecursively(false);

                labelCost_Coach[2 * i + 1].text = "MAX";
                labelCost_Coach[2 * i + 1].transform.localPosition = MathHelper.setX(labelCost_Coach[i].transform.localPosition, 0);
                spriteCoin_Coach[2 * i + 1].gameObject.SetActiveRecursively(false);
            }
        }

        labelCombineCount.gameObject.SetActiveRecursively(false);
        labelCombineTitle.gameObject.SetActiveRecursively(false);
        player_hidePlayer();

        Platform.showFeatureView();

        if (GameData.IsFirstEnterTeam)
        {
            spriteDotTeam.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotTeam.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterAction)
        {
            spriteDotAction.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotAction.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterClothe)
        {
            spriteDotClothe.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotClothe.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterBall)
        {
            spriteDotBall.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotBall.gameObject.SetActiveRecursively(false);
        }

        btnUpgrade.gameObject.SetActiveRecursively(false);
        btnTeamManage.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Action gallery. The model uses team 30's player look, and the ball is created and put in the
    /// hand on first use. Eleven of the thirteen slots are used. Slots 0 to 3 are level-gated, at
    /// levels 2, 3, 9 and 10. Slots 4 to 10 are bought, with prices in
    /// Global.cost_teammanage_action at slot - 4, in coins for slots 4 to 6 and gems for slots 7 to
    /// 10.
    /// </summary>
    void showTeamManage_Aciton(bool isRestScroll)
    {
        currentType = TeamManageType.ACTION;

        widgetTeamManage.gameObject.SetActiveRecursively(true);
        widgetUpgrade.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Coach.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Team.gameObject.SetActiveRecursively(true);
        widgetTeamManage_Team_Team.gameObject.SetActiveRecursively(false);
        widgetUpgrade_Success.gameObject.SetActiveRecursively(false);
        spriteTag.gameObject.SetActiveRecursively(false);
        spriteHand.gameObject.SetActiveRecursively(false);

        // The galleries show team 30's player; player_showPlayer reads this index.
        currentSelectTeamIndex = 30;
        player_showPlayer(false);
        player_User.setPositon(new Vector3(4.72f * MyScreen.factor, -0.6f, 6f));
        if (ball == null)
        {
            GameObject ojBall = Instantiate(prefabBall) as GameObject;
            ball = ojBall.GetComponent<Ball>();
            player_User.getBallInHand();

            ball.renderer.material.shader = Shader.Find("Unlit/Texture");
        }
        ball.gameObject.SetActiveRecursively(true);
        // Reapplies the effect of the last previewed ball, so a ball previewed in the ball panel
        // keeps its look here.
        ball.getEffect(ballPreEffect == 6, ballPreEffect == 7, ballPreEffect == 8);

        player_User.playAnimation(AnimationName.player_dribble_stay_crossleg, 1, 0.8f);
        spriteEquipedTag.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < 13; i++)
        {
            if (i < 11)
            {
                spriteBallBtns[i].transform.parent.gameObject.SetActiveRecursively(true);
                spriteBallClotheAction[i].spriteName = "sprite_teammanage_action" + (i + 1);
                spriteBallClotheAction[i].transform.localPosition = new Vector3(0, 10, 0);
                spriteBallClotheAction[i].MakePixelPerfect();
                spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
				
                if (GameData.IsUnlockAction[i])
                {
                    labelBallBtns[i].text = "OWNED";
                    spriteBallBtnsLock[i].gameObject.SetActiveRecursively(false);
                    spriteBallBtns[i].defaultColor = Color.white;
                    spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                    spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
                }
                else
                {
                    // Locked level-gated slots get no price and a greyed button. Buying them is
                    // refused in handleClick.
                    if (i < 4)
                    {
                        spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                        if (i < 2)
                        {
                            // i + 2 gives levels 2 and 3 for slots 0 and 1, and i + 7 gives 9 and
                            // 10 for slots 2 and 3.
                            labelBallBtns[i].text = "LEVEL " + (i + 2) + " TO UNLOCK";
                        }
                        else
                        {
                            labelBallBtns[i].text = "LEVEL " + (i + 7) + " TO UNLOCK";
                        }
                        spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
                        spriteBallBtns[i].defaultColor = new Color(0.75f, 0.75f, 0.75f);
                    }
                    else
                    {

                        labelBallBtns[i].text = "UNLOCK";
                        spriteBallBtnsCost[i].gameObject.SetActiveRecursively(true);
                        labelBallBtnsCost[i].text = Global.cost_teammanage_action[i - 4].ToString();
                        // Slots above 6 are priced in gems. handleClick charges the same currency
                        // for the same slots.
                        if (i > 6)
                        {
                            spriteBallBtnsCost[i].spriteName = "sprite_coingroup_gem";
                        }
                        else
                        {
                            spriteBallBtnsCost[i].spriteName = "sprite_coingroup_coin";
                        }
                        spriteBallBtns[i].normalSprite = "sprite_teammanage_btn1";
                        spriteBallBtns[i].defaultColor = Color.white;
                    }
                    spriteBallBtnsLock[i].gameObject.SetActiveRecursively(true);
                }
            }
            else
            {
                spriteBallBtns[i].transform.parent.gameObject.SetActiveRecursively(false);
            }
        }


        // Same rescale and reset as in the team panel, but the collider gets a fixed 720 to fit
        // this gallery.
        if (isRestScroll)
        {
            Transform wigetScroll_Team_Transform = scroll_team.transform.parent;
            scroll_team.transform.parent = transform;
            if (Mathf.Abs(scroll_team.transform.localScale.x - scroll_team.transform.localScale.y) > 0.001f)
            {
                scroll_team.transform.localScale = Vector3.one;
                scroll_team.baseClipRegion = new Vector4(scroll_team.baseClipRegion.x, scroll_team.baseClipRegion.y, scroll_team.baseClipRegion.z * MyScreen.factor, scroll_team.baseClipRegion.w);
            }
            scroll_team.transform.parent = wigetScroll_Team_Transform;
            UIScrollView scrollView = scroll_team.GetComponent<UIScrollView>();
            widgetCollider.height = 0;
            scrollView.ResetPosition();
            widgetCollider.height = 720;
            scroll_team.GetComponent<UIScrollView>().ResetPosition();
        }
        spriteEquipedTag.gameObject.SetActiveRecursively(false);

        labelCombineCount.gameObject.SetActiveRecursively(false);
        labelCombineTitle.gameObject.SetActiveRecursively(false);

        Platform.showFeatureView();

        // First visit after the tutorial: shows the explanation, points at the first slot and
        // hides the player. Closing the dialog through back or No redraws the panel, which shows
        // the player again.
        if (GameData.IsFinishTutorial && GameData.IsFirstEnterAction)
        {
            GameData.IsFirstEnterAction = false;
            dialog.show();
            dialog.showCloseOnly();
            dialog.setContent("There are many classical basketball actions. You can unlock them by upgrade your team or cost some coins. Once you unlock it, your player will use it in the matches.");
            dialog.setTitle("ACTION");

            spriteHand.transform.parent = spriteBallClotheAction[0].transform;
            spriteHand.gameObject.SetActiveRecursively(true);
            spriteHand.transform.localPosition = new Vector3(20, -10, 0);
            MathHelper.fitXPos(spriteHand);

            player_hidePlayer();
            spriteDotAction.gameObject.SetActiveRecursively(false);
        }

        if (GameData.IsFirstEnterTeam)
        {
            spriteDotTeam.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotTeam.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterAction)
        {
            spriteDotAction.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotAction.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterClothe)
        {
            spriteDotClothe.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotClothe.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterBall)
        {
            spriteDotBall.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotBall.gameObject.SetActiveRecursively(false);
        }
        btnUpgrade.gameObject.SetActiveRecursively(false);
        btnTeamManage.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Costume gallery with all thirteen slots. Slots 0 to 4 unlock at levels 2, 4, 6, 8 and 10,
    /// from (i + 1) * 2, so slot 3 unlocks at 8. Slots 5 to 12 are bought, with prices in
    /// Global.cost_teammanage_clothe at slot - 5, in coins for slots 5 to 9 and gems for 10 to 12.
    /// The ball is hidden because costumes are shown without it.
    /// </summary>
    void showTeamManage_Clothe(bool isRestScroll)
    {
        currentType = TeamManageType.CLOTHE;

        widgetTeamManage.gameObject.SetActiveRecursively(true);
        widgetUpgrade.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Coach.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Team.gameObject.SetActiveRecursively(true);
        widgetTeamManage_Team_Team.gameObject.SetActiveRecursively(false);
        widgetUpgrade_Success.gameObject.SetActiveRecursively(false);
        spriteTag.gameObject.SetActiveRecursively(false);
        spriteHand.gameObject.SetActiveRecursively(false);

        currentSelectTeamIndex = 30;
        player_showPlayer(false);
        // Moves the model from the spot player_showPlayer chose to the costume spot, with x again
        // scaled by MyScreen.factor.
        player_User.setPositon(new Vector3(2f * MyScreen.factor, -0.15f, -2f));
        if (ball != null)
        {
            ball.gameObject.SetActiveRecursively(false);
        }

        for (int i = 0; i < 13; i++)
        {

            spriteBallBtns[i].transform.parent.gameObject.SetActiveRecursively(true);
            spriteBallClotheAction[i].spriteName = "sprite_teammanage_clothe" + (i + 1);
            spriteBallClotheAction[i].transform.localPosition = new Vector3(0, 10, 0);
            spriteBallClotheAction[i].MakePixelPerfect();
            spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";

            if (GameData.IsUnlockClothe[i])
            {
                labelBallBtns[i].text = "OWNED";
                spriteBallBtnsLock[i].gameObject.SetActiveRecursively(false);
                spriteBallBtns[i].defaultColor = Color.white;
                spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
            }
            else
            {
                if (i < 5)
                {
                    spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                    labelBallBtns[i].text = "LEVEL " + (i + 1) * 2 + " TO UNLOCK";
                    spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
                    spriteBallBtns[i].defaultColor = new Color(0.75f, 0.75f, 0.75f);
                }
                else
                {
                    labelBallBtns[i].text = "UNLOCK";
                    spriteBallBtnsCost[i].gameObject.SetActiveRecursively(true);
                    labelBallBtnsCost[i].text = Global.cost_teammanage_clothe[i - 5].ToString();
                    if (i > 9)
                    {
                        spriteBallBtnsCost[i].spriteName = "sprite_coingroup_gem";
                    }
                    else
                    {
                        spriteBallBtnsCost[i].spriteName = "sprite_coingroup_coin";
                    }
                    spriteBallBtns[i].normalSprite = "sprite_teammanage_btn1";
                    spriteBallBtns[i].defaultColor = Color.white;
                }
                spriteBallBtnsLock[i].gameObject.SetActiveRecursively(true);
            }

        }

        // Same rescale and reset, with a fixed collider height of 900.
        if (isRestScroll)
        {
            Transform wigetScroll_Team_Transform = scroll_team.transform.parent;
            scroll_team.transform.parent = transform;
            if (Mathf.Abs(scroll_team.transform.localScale.x - scroll_team.transform.localScale.y) > 0.001f)
            {
                scroll_team.transform.localScale = Vector3.one;
                scroll_team.baseClipRegion = new Vector4(scroll_team.baseClipRegion.x, scroll_team.baseClipRegion.y, scroll_team.baseClipRegion.z * MyScreen.factor, scroll_team.baseClipRegion.w);
            }
            scroll_team.transform.parent = wigetScroll_Team_Transform;
            UIScrollView scrollView = scroll_team.GetComponent<UIScrollView>();
            widgetCollider.height = 0;
            scrollView.ResetPosition();
            widgetCollider.height = 900;
            scroll_team.GetComponent<UIScrollView>().ResetPosition();
        }
        spriteEquipedTag.gameObject.SetActiveRecursively(false);

        labelCombineCount.gameObject.SetActiveRecursively(false);
        labelCombineTitle.gameObject.SetActiveRecursively(false);

        Platform.showFeatureView();
        if (GameData.IsFinishTutorial && GameData.IsFirstEnterClothe)
        {
            GameData.IsFirstEnterClothe = false;
            dialog.show();
            dialog.showCloseOnly();
            dialog.setContent("You can unlock these unique costume by upgrade your team or cost some coins. Once you unlock it, you can select them before the match. Tap the icon to try it on!");
            dialog.setTitle("COSTUME");

            spriteHand.transform.parent = spriteBallClotheAction[0].transform;
            spriteHand.gameObject.SetActiveRecursively(true);
            spriteHand.transform.localPosition = new Vector3(20, -10, 0);
            MathHelper.fitXPos(spriteHand);

            player_hidePlayer();
            spriteDotClothe.gameObject.SetActiveRecursively(false);
        }

        if (GameData.IsFirstEnterTeam)
        {
            spriteDotTeam.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotTeam.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterAction)
        {
            spriteDotAction.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotAction.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterClothe)
        {
            spriteDotClothe.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotClothe.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterBall)
        {
            spriteDotBall.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotBall.gameObject.SetActiveRecursively(false);
        }
        btnUpgrade.gameObject.SetActiveRecursively(false);
        btnTeamManage.gameObject.SetActiveRecursively(true);
    }
    /// <summary>
    /// Ball gallery using nine slots. The slot at GameData.indexOfUseingBall is marked EQUIPED and
    /// carries spriteEquipedTag, and that check comes before ownership. Slots 0 to 2 unlock at
    /// levels 1, 5 and 9, from (i - 1) * 4 + 5. Slots 3 to 8 are bought, with prices in
    /// Global.cost_teammanage_ball at slot - 3, in coins for slots 3 to 5 and gems for 6 to 8.
    /// </summary>
    void showTeamManage_Ball(bool isRestScroll)
    {
        currentType = TeamManageType.BALL;

        widgetTeamManage.gameObject.SetActiveRecursively(true);
        widgetUpgrade.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Coach.gameObject.SetActiveRecursively(false);
        widgetTeamManage_Team.gameObject.SetActiveRecursively(true);
        widgetTeamManage_Team_Team.gameObject.SetActiveRecursively(false);
        widgetUpgrade_Success.gameObject.SetActiveRecursively(false);
        spriteTag.gameObject.SetActiveRecursively(false);
        spriteHand.gameObject.SetActiveRecursively(false);

        currentSelectTeamIndex = 30;
        player_showPlayer(false);
        player_User.setPositon(new Vector3(2f * MyScreen.factor, -0.15f, -2f));

        if (ball == null)
        {
            GameObject ojBall = Instantiate(prefabBall) as GameObject;
            ball = ojBall.GetComponent<Ball>();
            player_User.getBallInHand();

            ball.renderer.material.shader = Shader.Find("Unlit/Texture");
        }

        player_User.playAnimation(AnimationName.player_dribble_stay_crossleg, 1, 0.8f);
        ball.gameObject.SetActiveRecursively(true);
        ball.getEffect(ballPreEffect == 6, ballPreEffect == 7, ballPreEffect == 8);

        for (int i = 0; i < 13; i++)
        {
            if (i < 9)
            {
                spriteBallBtns[i].transform.parent.gameObject.SetActiveRecursively(true);
                spriteBallClotheAction[i].spriteName = "sprite_teammanage_ball" + (i + 1);
                spriteBallClotheAction[i].transform.localPosition = new Vector3(0, -8, 0);
                spriteBallClotheAction[i].MakePixelPerfect();

                if (i == GameData.indexOfUseingBall)
                {
                    labelBallBtns[i].text = "EQUIPED";
                    spriteBallBtnsLock[i].gameObject.SetActiveRecursively(false);
                    // The tag is reparented onto the equipped slot, so it follows equipping. Its
                    // active state is switched on only in the reset branch below.
                    spriteEquipedTag.transform.parent = spriteBallBtns[i].transform.parent;
                    spriteEquipedTag.transform.localPosition = new Vector3(-35, 58, 0);
                    spriteBallBtns[i].normalSprite = "sprite_teammanage_btn4";
                    spriteBallBtns[i].defaultColor = Color.white;
                    spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                }
                else
                {
                    spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";

                    if (GameData.IsUnlockBall[i])
                    {
                        labelBallBtns[i].text = "OWNED";
                        spriteBallBtnsLock[i].gameObject.SetActiveRecursively(false);
                        spriteBallBtns[i].defaultColor = Color.white;
                        spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                        spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
                    }
                    else
                    {
                        if (i < 3)
                        {
                            spriteBallBtnsCost[i].gameObject.SetActiveRecursively(false);
                            // For example, slot 0 gives (-1) * 4 + 5 = 1 and slot 2 gives 9.
                            labelBallBtns[i].text = "LEVEL " + ((i - 1) * 4 + 5) + " TO UNLOCK";
                            spriteBallBtns[i].normalSprite = "sprite_teammanage_btn3";
                            spriteBallBtns[i].defaultColor = new Color(0.75f, 0.75f, 0.75f);
                        }
                        else
                        {
                            labelBallBtns[i].text = "UNLOCK";
                            spriteBallBtnsCost[i].gameObject.SetActiveRecursively(true);
                            labelBallBtnsCost[i].text = Global.cost_teammanage_ball[i - 3].ToString();
                            if (i > 5)
                            {
                                spriteBallBtnsCost[i].spriteName = "sprite_coingroup_gem";
                            }
                            else
                            {
                                spriteBallBtnsCost[i].spriteName = "sprite_coingroup_coin";
                            }
                            spriteBallBtns[i].normalSprite = "sprite_teammanage_btn1";
                            spriteBallBtns[i].defaultColor = Color.white;
                        }
                        spriteBallBtnsLock[i].gameObject.SetActiveRecursively(true);
                    }
                }
            }
            else
            {
                spriteBallBtns[i].transform.parent.gameObject.SetActiveRecursively(false);
            }
        }


        // Same rescale and reset, with a fixed collider height of 540. Only this branch shows the
        // equipped tag, so redraws without a reset leave its active state as it was.
        if (isRestScroll)
        {
            Transform wigetScroll_Team_Transform = scroll_team.transform.parent;
            scroll_team.transform.parent = transform;
            if (Mathf.Abs(scroll_team.transform.localScale.x - scroll_team.transform.localScale.y) > 0.001f)
            {
                scroll_team.transform.localScale = Vector3.one;
                scroll_team.baseClipRegion = new Vector4(scroll_team.baseClipRegion.x, scroll_team.baseClipRegion.y, scroll_team.baseClipRegion.z * MyScreen.factor, scroll_team.baseClipRegion.w);
            }
            scroll_team.transform.parent = wigetScroll_Team_Transform;
            UIScrollView scrollView = scroll_team.GetComponent<UIScrollView>();
            widgetCollider.height = 0;
            scrollView.ResetPosition();
            widgetCollider.height = 540;
            scroll_team.GetComponent<UIScrollView>().ResetPosition();
            spriteEquipedTag.gameObject.SetActiveRecursively(true);
        }

        labelCombineCount.gameObject.SetActiveRecursively(false);
        labelCombineTitle.gameObject.SetActiveRecursively(false);

        Platform.showFeatureView();
        // The hand points at slot 2 rather than slot 0 for this gallery's first-visit dialog.
        if (GameData.IsFinishTutorial && GameData.IsFirstEnterBall)
        {
            GameData.IsFirstEnterBall = false;
            dialog.show();
            dialog.showCloseOnly();
            dialog.setContent("You can unlock these colorful basketball by upgrade your team or cost some coins. Once you unlock it, you can equip them here. Tap the icon to try these balls!");
            dialog.setTitle("BASKETBALL");

            spriteHand.transform.parent = spriteBallClotheAction[2].transform;
            spriteHand.gameObject.SetActiveRecursively(true);
            spriteHand.transform.localPosition = new Vector3(20, -10, 0);
            MathHelper.fitXPos(spriteHand);

            player_hidePlayer();
            spriteDotBall.gameObject.SetActiveRecursively(false);
        }

        if (GameData.IsFirstEnterTeam)
        {
            spriteDotTeam.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotTeam.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterAction)
        {
            spriteDotAction.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotAction.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterClothe)
        {
            spriteDotClothe.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotClothe.gameObject.SetActiveRecursively(false);
        }
        if (GameData.IsFirstEnterBall)
        {
            spriteDotBall.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteDotBall.gameObject.SetActiveRecursively(false);
        }
        btnUpgrade.gameObject.SetActiveRecursively(false);
        btnTeamManage.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Opens the unlock overlay. Except on iPHONE3GS, it also creates or reuses the unlock particle
    /// effect and turns on ojCamera. It plays the unlock sound and raises UICamera.mainCamera.depth
    /// by 2, and hideUnlock lowers it by the same amount. The two must be paired, or the camera
    /// depth drifts with each unlock.
    /// </summary>
    public void showUnlock()
    {
        widgetUnlock.gameObject.SetActiveRecursively(true);
        if (MyScreen.phoneType != PhoneType.iPHONE3GS)
        {
            if (ojEffect_Unlock == null)
            {
                ojEffect_Unlock = Instantiate(Resources.Load("Effect/partical_unlock", typeof(GameObject))) as GameObject;
            }
            ojEffect_Unlock.SetActiveRecursively(true);
            ojCamera.gameObject.SetActiveRecursively(true);
        }
        Instance<AudioController>.instance.play(AudioType.Sound_unlock);
        UICamera.mainCamera.depth += 2;
        Platform.closeFeatureView();
    }

    /// <summary>
    /// Closes the overlay and redraws the current gallery, which also brings back the player hidden
    /// before the overlay opened. The depth change and feature view from showUnlock are undone
    /// here.
    /// </summary>
    public void hideUnlock()
    {
        widgetUnlock.gameObject.SetActiveRecursively(false);
        if (currentType == TeamManageType.ACTION)
        {
            showTeamManage_Aciton(false);
        }
        else if (currentType == TeamManageType.CLOTHE)
        {
            showTeamManage_Clothe(false);
        }
        else if (currentType == TeamManageType.BALL)
        {
            showTeamManage_Ball(false);
        }

        // ojCamera is only turned off when the effect exists, which matches showUnlock turning
        // both on together.
        if (ojEffect_Unlock != null)
        {
            ojEffect_Unlock.SetActiveRecursively(false);
            ojCamera.gameObject.SetActiveRecursively(false);
        }
        UICamera.mainCamera.depth -= 2;
        Platform.showFeatureView();
    }

    #endregion

    public void setAcceptID(int id)
    {
        acceptID = id;
    }

    /// <summary>
    /// Routes a button press. After the acceptID filter, ranges of the ButtonID enum are tested in
    /// order: coach purchase buttons, number buttons, gallery unlock buttons, gallery icon buttons,
    /// and then a switch for single buttons. The range tests depend on each group's values being
    /// contiguous in ButtonID.
    /// </summary>
    public void handleClick(ButtonID id)
    {
        if (acceptID < 0)
        {
            return;
        }
        else if (acceptID > 0)
        {
            if ((int)id != acceptID)
            {
                return;
            }
        }

        // The coach buttons come in pairs: the offset from COACH_AB1 is even for the coin button
        // and odd for the gem button, and offset / 2 is the coach row. Offset 5, for example, is
        // the gem button of row 2.
        if ((int)id >= (int)ButtonID.BTN_UITEAMMANAGE_COACH_AB1 && (int)id <= (int)ButtonID.BTN_UITEAMMANAGE_COACH_AB5_COIN)
        {
            // In the tutorial step, the first coach press hides the hand and blocks all input.
            // coach_playAddAnimation opens input again for the back button when it finishes.
            if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
            {
                spriteHand.gameObject.SetActiveRecursively(false);
                setAcceptID(-1);
            }
            int whichPlayer = (int)id - (int)ButtonID.BTN_UITEAMMANAGE_COACH_AB1;
            // A maxed row returns before any charge.
            if (coach_IsMax(whichPlayer / 2))
            {
                return;
            }
            bool isAllowCost = false;
            if (whichPlayer % 2 == 0) //coin
            {
                // Coach bonuses cost 300 coins or 3 gems. A false result from cost sends the user
                // to scene 7 with the matching shop tab preselected.
                isAllowCost = Instance<UICoinGroup>.instance.cost(300, CoinType.COIN);
            }
            else
            {
                isAllowCost = Instance<UICoinGroup>.instance.cost(3, CoinType.GEM);
            }

            if (!isAllowCost)
            {
                if (whichPlayer % 2 == 0)
                {
                    UIShop.willShowShopType = ShopType.COINS;
                }
                else
                {
                    UIShop.willShowShopType = ShopType.GEMS;
                }
                SceneController.loadNextScene(7);
                return;
            }

            // Rolls the eight increments, then coach_checkAddCoachData rerolls the whole set until
            // no stat of this row would pass 25.
            temCoachAdd = GameHelper.getCoachAdd(whichPlayer % 2 == 1);
            coach_checkAddCoachData(whichPlayer / 2, whichPlayer % 2);
            // Clears the four floating labels and their fade tweens from any earlier purchase
            // before reusing them.
            for (int i = 0; i < 4; i++)
            {
                labelCoachAdd[i].gameObject.SetActiveRecursively(false);
                labelCoachAdd[i].text = "+0";
                labelCoachAdd[i].GetComponent<TweenAlpha>().enabled = false;
            }

            // Each stat with a positive increment takes the next floating label, which is moved
            // under that stat's label in the coach row and offset 25 to the right.
            int count = 0;
            for (int i = 0; i < temCoachAdd.Length; i++)
            {
                if (temCoachAdd[i] > 0)
                {
                    labelCoachAdd[count].gameObject.SetActiveRecursively(true);
                    labelCoachAdd[count].color = new Color(labelCoachAdd[count].color.r, labelCoachAdd[count].color.g, labelCoachAdd[count].color.b, 1);
                    labelCoachAdd[count].text = "+" + temCoachAdd[i];
                    labelCoachAdd[count].transform.parent = coach_getWhichPlayerLabel(whichPlayer)[i].transform.parent;
                    labelCoachAdd[count++].transform.localPosition = MathHelper.setOffsetXYZ(coach_getWhichPlayerLabel(whichPlayer)[i].transform.localPosition, 25, 0, 0);
                }
            }
            // GameData changes at once. The row's labels still show the old values, and
            // coach_playAddAnimation counts them up to match.
            for (int i = 0; i < 8; i++)
            {
                GameData.CoachAdd[whichPlayer / 2, i] += temCoachAdd[i];
            }
            StartCoroutine(coach_playAddAnimation(whichPlayer / 2));

            // Rechecks every row after the purchase, so a row that just reached the cap shows MAX
            // right away.
            for (int i = 0; i < 5; i++)
            {
                if (coach_IsMax(i))
                {
                    labelCost_Coach[2 * i].text = "MAX";
                    labelCost_Coach[2 * i].transform.localPosition = MathHelper.setX(labelCost_Coach[i].transform.localPosition, 0);
                    spriteCoin_Coach[2 * i].gameObject.SetActiveRecursively(false);

                    labelCost_Coach[2 * i + 1].text = "MAX";
                    labelCost_Coach[2 * i + 1].transform.localPosition = MathHelper.setX(labelCost_Coach[i].transform.localPosition, 0);
                    spriteCoin_Coach[2 * i + 1].gameObject.SetActiveRecursively(false);
                }
            }

            Platform.flurryEventCoachUpgrade(whichPlayer % 2);
        }
        else if ((int)id >= (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM1 && (int)id <= (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM5)
        {
            // The number buttons pick a player position (offset 0 to 4) on the upgrade view. They
            // show that position's coach bonuses, move the highlight, and change the model's hair
            // and jersey number to that player's.
            for (int i = 0; i < 8; i++)
            {
                labelValues_coach[i].text = "+" + GameData.CoachAdd[(int)id - (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM1, i];
            }
            for (int i = 0; i < 5; i++)
            {
                if (i == (int)id - (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM1)
                {
                    spriteNums[i].color = Color.white;
                    spriteNums[i].transform.localScale = Vector3.one * 0.8f;
                }
                else
                {
                    spriteNums[i].color = new Color(0.75f, 0.75f, 0.75f);
                    spriteNums[i].transform.localScale = Vector3.one * 0.7f;
                }
            }
            TeamData teamData = LoadData.teamDatas[currentSelectTeamIndex];

            for (int i = 0; i < prefabHair.Length; i++)
            {
                if (i == teamData.data_player_hair[(int)id - (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM1] - 1)
                {
                    ojHair[i].SetActiveRecursively(true);
                }
                else
                {
                    ojHair[i].SetActiveRecursively(false);
                }
            }
            player_User.setNum(teamData.data_player_number[(int)id - (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM1], LoadData.numberTextureIndex[LoadData.teamDatas[currentSelectTeamIndex].data_player_number[(int)id - (int)ButtonID.BTN_UITEAMMANAGE_BTN_NUM1]]);
        }
        else if ((int)id >= (int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_UNLOCK1 && (int)id <= (int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_UNLOCK13)
        {
            // Any gallery slot press hides the hand and parks it back on cards[0].
            spriteHand.gameObject.SetActiveRecursively(false);
            spriteHand.transform.parent = cards[0].transform;
            int whichBallOrClotheSelected = (int)id - (int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_UNLOCK1;
            if (currentType == TeamManageType.ACTION)
            {
                // Action slots below 4 are level-gated and ignore presses here. Owned slots also
                // pass through without a charge.
                if (whichBallOrClotheSelected >= 4)
                {
                    if (!GameData.IsUnlockAction[whichBallOrClotheSelected])
                    {
                        bool isAllowCost = false;
                        if (whichBallOrClotheSelected > 6)
                        {
                            isAllowCost = Instance<UICoinGroup>.instance.cost(Global.cost_teammanage_action[whichBallOrClotheSelected - 4], CoinType.GEM);
                        }
                        else
                        {
                            isAllowCost = Instance<UICoinGroup>.instance.cost(Global.cost_teammanage_action[whichBallOrClotheSelected - 4], CoinType.COIN);
                        }
						
                        if (!isAllowCost)
                        {
                            if (whichBallOrClotheSelected > 6)
                            {
                                UIShop.willShowShopType = ShopType.GEMS;
                            }
                            else
                            {
                                UIShop.willShowShopType = ShopType.COINS;
                            }
                            SceneController.loadNextScene(7);
                            return;
                        }
						
                        // After payment the player is hidden behind the unlock overlay, which
                        // shows the slot's icon. The unlock flag is set after the overlay opens.
                        player_hidePlayer();
                        showUnlock();
                        spriteUnlockThing.spriteName = spriteBallClotheAction[whichBallOrClotheSelected].spriteName;
                        spriteUnlockThing.MakePixelPerfect();
                        labelUnlockThing.text = "NEW ACTION";
                        GameData.IsUnlockAction[whichBallOrClotheSelected] = true;

                        Platform.flurryEventUnlockAction(whichBallOrClotheSelected);
                    }
                }
            }
            else if (currentType == TeamManageType.CLOTHE)
            {
                // Costume slots below 5 are level-gated, so only slots 5 and up can be bought.
                if (whichBallOrClotheSelected >= 5)
                {
                    if (!GameData.IsUnlockClothe[whichBallOrClotheSelected])
                    {
                        bool isAllowCost = false;
                        if (whichBallOrClotheSelected > 9)
                        {
                            isAllowCost = Instance<UICoinGroup>.instance.cost(Global.cost_teammanage_clothe[whichBallOrClotheSelected - 5], CoinType.GEM);
                        }
                        else
                        {
                            isAllowCost = Instance<UICoinGroup>.instance.cost(Global.cost_teammanage_clothe[whichBallOrClotheSelected - 5], CoinType.COIN);
                        }
						
                        if (!isAllowCost)
                        {
                            if (whichBallOrClotheSelected > 9)
                            {
                                UIShop.willShowShopType = ShopType.GEMS;
                            }
                            else
                            {
                                UIShop.willShowShopType = ShopType.COINS;
                            }
                            SceneController.loadNextScene(7);
                            return;
                        }
						
                        player_hidePlayer();
                        showUnlock();
                        spriteUnlockThing.spriteName = spriteBallClotheAction[whichBallOrClotheSelected].spriteName;
                        spriteUnlockThing.MakePixelPerfect();
                        labelUnlockThing.text = "NEW CUSTUME";
                        GameData.IsUnlockClothe[whichBallOrClotheSelected] = true;

                        Platform.flurryEventUnlockClothe(whichBallOrClotheSelected);
                    }
                }
                // Every costume press that reaches this point is previewed, including locked
                // level-gated slots. The texture number is slot + 5, so slot 0 loads clothe5, and
                // slots 10, 11 and 12 (costumes 15, 16, 17) carry effects.
                player_User.setClothe(player_getTexture(whichBallOrClotheSelected + 5), whichBallOrClotheSelected + 5);
                player_User.getEffect(whichBallOrClotheSelected + 5 == 17, whichBallOrClotheSelected + 5 == 16, whichBallOrClotheSelected + 5 == 15);
                playerPreEffect = whichBallOrClotheSelected + 5;
            }
            else if (currentType == TeamManageType.BALL)
            {
                // Pressing an owned ball equips it and redraws the panel, returning before the
                // preview texture below is applied.
                if (GameData.IsUnlockBall[whichBallOrClotheSelected])
                {
                    GameData.indexOfUseingBall = whichBallOrClotheSelected;
                    showTeamManage_Ball(false);
                    return;
                }
                // Ball slots below 3 are level-gated and cannot be bought. If they are locked, the
                // press still falls through to the preview below.
                if (whichBallOrClotheSelected >= 3)
                {
                    if (!GameData.IsUnlockBall[whichBallOrClotheSelected])
                    {
                        bool isAllowCost = false;
                        if (whichBallOrClotheSelected > 5)
                        {
                            isAllowCost = Instance<UICoinGroup>.instance.cost(Global.cost_teammanage_ball[whichBallOrClotheSelected - 3], CoinType.GEM);
                        }
                        else
                        {
                            isAllowCost = Instance<UICoinGroup>.instance.cost(Global.cost_teammanage_ball[whichBallOrClotheSelected - 3], CoinType.COIN);
                        }
						
                        if (!isAllowCost)
                        {
                            if (whichBallOrClotheSelected > 5)
                            {
                                UIShop.willShowShopType = ShopType.GEMS;
                            }
                            else
                            {
                                UIShop.willShowShopType = ShopType.COINS;
                            }
                            SceneController.loadNextScene(7);
                            return;
                        }
						
                        player_hidePlayer();
                        showUnlock();
                        spriteUnlockThing.spriteName = spriteBallClotheAction[whichBallOrClotheSelected].spriteName;
                        spriteUnlockThing.MakePixelPerfect();
                        labelUnlockThing.text = "NEW BALL";
                        GameData.IsUnlockBall[whichBallOrClotheSelected] = true;

                        Platform.flurryEventUnlockBall(whichBallOrClotheSelected);
                    }
                }
                // Loads the texture "Ball/" plus the slot number. Slots 6, 7 and 8 switch on the
                // ball effects, and ballPreEffect remembers the slot for later redraws.
                ball.renderer.material.mainTexture = Resources.Load("Ball/" + whichBallOrClotheSelected, typeof(Texture)) as Texture;
                ball.getEffect(whichBallOrClotheSelected == 6, whichBallOrClotheSelected == 7, whichBallOrClotheSelected == 8);
                ballPreEffect = whichBallOrClotheSelected;
            }
        }
        else if ((int)id >= (int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_NUM1 && (int)id <= (int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_NUM13)
        {
            // The icon buttons preview items and never charge or unlock anything.
            spriteHand.gameObject.SetActiveRecursively(false);
            spriteHand.transform.parent = cards[0].transform;
            int whichBallOrClotheSelected = (int)id - (int)ButtonID.BTN_UITEAMMANAGE_BALL_CLOTHE_NUM1;
            if (currentType == TeamManageType.ACTION)
            {
                // Plays the action's legacy animation once. Update returns the model to dribbling
                // when it ends. The ball is created here too in case this preview comes before any
                // ball was made.
                player_User.animation.Play(GameHelper.getActionAnimationName(whichBallOrClotheSelected));
                if (ball == null)
                {
                    GameObject ojBall = Instantiate(prefabBall) as GameObject;
                    ball = ojBall.GetComponent<Ball>();
                    player_User.getBallInHand();
                    ball.renderer.material.shader = Shader.Find("Unlit/Texture");
                }
                ball.gameObject.SetActiveRecursively(true);
                ball.getEffect(ballPreEffect == 6, ballPreEffect == 7, ballPreEffect == 8);
            }
            else if (currentType == TeamManageType.CLOTHE)
            {
                player_User.setClothe(player_getTexture(whichBallOrClotheSelected + 5), whichBallOrClotheSelected + 5);
                player_User.getEffect(whichBallOrClotheSelected + 5 == 17, whichBallOrClotheSelected + 5 == 16, whichBallOrClotheSelected + 5 == 15);
                playerPreEffect = whichBallOrClotheSelected + 5;
            }
            else if (currentType == TeamManageType.BALL)
            {
                // The ball preview assumes showTeamManage_Ball has already created the ball.
                player_User.playAnimation(AnimationName.player_dribble_stay_crossleg, 1, 0.8f);
                ball.renderer.material.mainTexture = Resources.Load("Ball/" + whichBallOrClotheSelected, typeof(Texture)) as Texture;
                ball.getEffect(whichBallOrClotheSelected == 6, whichBallOrClotheSelected == 7, whichBallOrClotheSelected == 8);
                ballPreEffect = whichBallOrClotheSelected;
            }
        }
        else
        {

            switch (id)
            {
                // From upgrade, back goes to the grid. From combine mode it returns to the upgrade
                // view, which already clears the combine flag. Otherwise it loads scene 1 at the
                // main widget, flagging the tutorial end during the Main_GetCard step.
                case ButtonID.BTN_UITEAMMANAGE_BACK:
                    if (currentType == TeamManageType.UPGRADE)
                    {
                        showTeamManage_Team(true);
                    }
                    else
                    {
                        if (isInCombineProgress)
                        {
                            showUpGrade();
                            isInCombineProgress = false;
                            return;
                        }
                        else
                        {
                            if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                            {
                                TutorialController.willShowEnd = true;
                            }
                            UIMain.willShowWidgetType = WidgetType_Main.MAIN;
                            SceneController.loadNextScene(1);
                        }
                    }
                    break;
                // On the upgrade view, next tries to upgrade. At level 10 it opens the package
                // widget in scene 1 instead, flagged to return here.
                case ButtonID.BTN_UITEAMMANAGE_NEXT:
                    if (currentType == TeamManageType.UPGRADE)
                    {
                        if (GameData.TeamLevel[currentSelectTeamIndex] >= 10)
                        {
                            UIMain.willShowWidgetType = WidgetType_Main.PACKAGE;
                            UIMain.isPackageBackToTeamManage = true;
                            SceneController.loadNextScene(1);
                            return;
                        }

                        // Only a check: the currency is compared with the Platform counts and not
                        // spent yet. Level 8 and above use gems, as in showUpGrade.
                        bool isEnoughCost;
                        if (GameData.TeamLevel[currentSelectTeamIndex] >= 8)
                        {
                            isEnoughCost = Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1] <= Platform.getGemCount();
                        }
                        else
                        {
                            isEnoughCost = Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1] <= Platform.getCoinCount();
                        }


                        if (!isEnoughCost)
                        {
                            if (GameData.TeamLevel[currentSelectTeamIndex] >= 8)
                            {
                                UIShop.willShowShopType = ShopType.GEMS;
                            }
                            else
                            {
                                UIShop.willShowShopType = ShopType.COINS;
                            }
                            SceneController.loadNextScene(7);
                            return;
                        }
                        // Too few of this team's own cards opens a yes/no offer to make up the gap
                        // with other cards. For example, a table total of 10 with 7 owned at a
                        // ratio of 3 sets combineNeedConut to 9. Yes is handled by BTN_DIALOG_YES.
                        if (!isInCombineProgress && GameData.CardsCount[cardUpgrade.indexInTeamData] < Global.card_upgrade_total[GameData.TeamLevel[cardUpgrade.indexInTeamData] - 1])
                        {
                            dialog.show();
                            dialog.showYesNo();
                            combineNeedConut = (Global.card_upgrade_total[GameData.TeamLevel[cardUpgrade.indexInTeamData] - 1] - GameData.CardsCount[cardUpgrade.indexInTeamData]) * Global.combineCardRatio[cardUpgrade.getRate()];
                            dialog.setContent("Your team cards are not enough for upgrading. Do you want to use other cards to replace this process?\n" + Global.combineCardRatio[cardUpgrade.getRate()] + "  OTHER CARDS = 1 " + LoadData.teamDatas[cardUpgrade.indexInTeamData].data_name.ToUpper() + " CARDS");
                            dialog.setTitle("CARDS MAKING");
                            return;
                        }
                        // The level is still the old one here, so the price matches the one shown
                        // in showUpGrade.
                        if (GameData.TeamLevel[currentSelectTeamIndex] >= 8)
                        {
                            Instance<UICoinGroup>.instance.cost(Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1], CoinType.GEM);
                        }
                        else
                        {
                            Instance<UICoinGroup>.instance.cost(Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1], CoinType.COIN);
                        }
                        // Consumes this level's card total before the level rises, since both
                        // tables are read at the old level - 1.
                        GameData.CardsCount[currentSelectTeamIndex] -= Global.card_upgrade_total[GameData.TeamLevel[currentSelectTeamIndex] - 1];
                        // The highest level over all teams before the raise. The level events
                        // below fire only when this team passes it, that is, on a new record.
                        int beforeLevel = GameHelper.getMaxLevel_AllTeam();
                        GameData.TeamLevel[currentSelectTeamIndex]++;
						// Only the first card matching the upgraded team is refreshed.
						for(int i=0;i<cards.Count;i++)
						{
							if(cards[i].indexInTeamData == currentSelectTeamIndex)
							{
								cards[i].refeshCardCount();
								break;
							}
						}

                        // The unlock checks run after the level rises, so items gated at the new
                        // level unlock now.
                        showUpgrade_Success();

                        GameHelper.checkUnlockAction();
                        GameHelper.checkUnlockClothe();
                        GameHelper.checkUnlockBall();

                        if (GameData.TeamLevel[currentSelectTeamIndex] > beforeLevel)
                        {
                            Platform.flurryEventHighestLevel(GameData.TeamLevel[currentSelectTeamIndex]);
                            Platform.flurryEventHighestLevelTeam(currentSelectTeamIndex);
                        }
                    }
                    else
                    {
                        // Outside the upgrade view, next opens the package widget, or in combine
                        // mode it confirms the combine.
                        if (!isInCombineProgress)
                        {
                            UIMain.willShowWidgetType = WidgetType_Main.PACKAGE;
                            UIMain.isPackageBackToTeamManage = true;
                            SceneController.loadNextScene(1);
                        }
                        else
                        {

							// Combine confirm: charges the price at the old level, takes each
							// selected card's combineSelectCount from that team's stock, sets the
							// target team's own count to 0, and then raises the level as in the
							// normal path.
							isInCombineProgress = false;
							if (GameData.TeamLevel[currentSelectTeamIndex] >= 8)
							{
								Instance<UICoinGroup>.instance.cost(Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1], CoinType.GEM);
							}
							else
							{
								Instance<UICoinGroup>.instance.cost(Global.card_upgrade_cost[GameData.TeamLevel[currentSelectTeamIndex] - 1], CoinType.COIN);
							}
							for (int i = 0; i < cards.Count; i++)
							{
								if (cards[i].isCombine && cards[i].combineSelectCount > 0)
								{
									GameData.CardsCount[cards[i].indexInTeamData] -= cards[i].combineSelectCount;
								}
							}
							// The target team's own cards plus the selected cards cover the
							// level's total, so the target keeps none.
							GameData.CardsCount[currentSelectTeamIndex] = 0;
							
							int beforeLevel = GameHelper.getMaxLevel_AllTeam();
							GameData.TeamLevel[currentSelectTeamIndex]++;
							for (int i = 0; i < cards.Count; i++)
							{
								if (cards[i].indexInTeamData == currentSelectTeamIndex)
								{
                                    cards[i].refeshCardCount();
									break;
								}
							}
							
							showUpgrade_Success();
							
							GameHelper.checkUnlockAction();
							GameHelper.checkUnlockClothe();
							GameHelper.checkUnlockBall();
							
							if (GameData.TeamLevel[currentSelectTeamIndex] > beforeLevel)
							{
								Platform.flurryEventHighestLevel(GameData.TeamLevel[currentSelectTeamIndex]);
								Platform.flurryEventHighestLevelTeam(currentSelectTeamIndex);
							}
                        }
                    }
                    break;
                case ButtonID.BTN_UITEAMMANAGE_COACH:
                    showTeamManage_Coach();
                    changeClickButtonSprite(1);
                    // Tutorial step: after the coach tab opens, only the dialog's OK button is
                    // accepted while this dialog shows.
                    if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                    {
                        setAcceptID((int)ButtonID.BTN_DIALOG_OK);

						spriteHand.gameObject.SetActiveRecursively(false);
                        dialog.show();
                        dialog.showOk();
                        dialog.hideBtnClose();
                        dialog.setContent("This is your team coach abilities. All the coach values can add to your team members. Now let's have a try!");
                        dialog.setTitle("UPGRADE YOUR COACH");
                    }
                    Instance<AudioController>.instance.play(AudioType.Sound_tag);
                    break;
                case ButtonID.BTN_UITEAMMANAGE_TEAM:
                    showTeamManage_Team(true);
                    changeClickButtonSprite(0);
                    Instance<AudioController>.instance.play(AudioType.Sound_tag);
                    break;
                case ButtonID.BTN_UITEAMMANAGE_CLOTHE:
                    showTeamManage_Clothe(true);
                    changeClickButtonSprite(3);
                    Instance<AudioController>.instance.play(AudioType.Sound_tag);
                    break;
                case ButtonID.BTN_UITEAMMANAGE_MOVE:
                    showTeamManage_Aciton(true);
                    changeClickButtonSprite(2);
                    Instance<AudioController>.instance.play(AudioType.Sound_tag);
                    break;
                case ButtonID.BTN_UITEAMMANAGE_BALL:
                    showTeamManage_Ball(true);
                    changeClickButtonSprite(4);
                    Instance<AudioController>.instance.play(AudioType.Sound_tag);
                    break;
                // Dismisses the success screen. The success effect is only hidden and kept for
                // reuse, while the circle effect is destroyed because each upgrade makes a new
                // one.
                case ButtonID.BTN_UITEAMMANAGE_UPGRADE_SUCCESS_BG:
                    showTeamManage_Team(true);
                    if (ojEffect_UpgradeSuccess != null)
                    {
                        ojEffect_UpgradeSuccess.SetActiveRecursively(false);
                    }
                    if (ojEffect_UpgradeSuccess_circle != null)
                    {
                        ojEffect_UpgradeSuccess_circle.SetActiveRecursively(false);
                        Destroy(ojEffect_UpgradeSuccess_circle);
                    }
                    break;
                // This button is the unlock overlay's continue button, and pressing it closes the
                // overlay.
                case ButtonID.BTN_UIMAINMENU_PACKAGE_OPEN_NEXT:
                    hideUnlock();
                    break;

                case ButtonID.BTN_DIALOG_YES:

                    // Before the tutorial is finished, yes only accepts the first coach coin
                    // button and points the hand at it.
                    if (!GameData.IsFinishTutorial)
                    {
                        setAcceptID((int)ButtonID.BTN_UITEAMMANAGE_COACH_AB1);
                        spriteHand.transform.parent = labelCost_Coach[0].transform.parent;
                        spriteHand.gameObject.SetActiveRecursively(true);
                        spriteHand.transform.localPosition = new Vector3(30, -20, 0);
                        MathHelper.fitXPos(spriteHand);

                        dialog.close();
                    }
                    else
                    {
                        // The flag is set before showTeamManage_Team so the grid hides the target
                        // card and lays out the rest for picking.
                        isInCombineProgress = true;
                        showTeamManage_Team(false);

                        for (int i = 0; i < btnsInTeamManage.Length; i++)
                        {
                            btnsInTeamManage[i].gameObject.SetActiveRecursively(false);
                        }

                        labelCombineCount.gameObject.SetActiveRecursively(true);
                        labelCombineTitle.gameObject.SetActiveRecursively(true);

                        // Restores the target team after showTeamManage_Team set the index to -1.
                        // The per-card selections and the shared counter start at zero.
                        currentSelectTeamIndex = cardUpgrade.indexInTeamData;
                        for (int i = 0; i < cards.Count; i++)
                        {
                            cards[i].isCombine = false;
                            cards[i].combineSelectCount = 0;
                        }
                        combineSelectCount = 0;

                        dialog.close();
                        labelCombineCount.text = "0/" + combineNeedConut;

                        spriteRightBtnBg.gameObject.SetActiveRecursively(false);
                        btnUpgrade.gameObject.SetActiveRecursively(false);
                    }
                    break;
                // Closes the dialog and, for a gallery, redraws it so the player hidden by the
                // first-visit dialog comes back.
                case ButtonID.BTN_DIALOG_NO:
                    dialog.close();
                    if (currentType == TeamManageType.ACTION)
                    {
                        showTeamManage_Aciton(false);
                    }
                    else if (currentType == TeamManageType.BALL)
                    {
                        showTeamManage_Ball(false);
                    }
                    else if (currentType == TeamManageType.CLOTHE)
                    {
                        showTeamManage_Clothe(false);
                    }
                    break;
                default:
                    LogUtils.Error("not find id: " + id);
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the upgrade view: each position's name and jersey number, each stat's value at the
    /// current level, and its increase at the next level. The success-screen labels get the same
    /// text, which showUpgrade_Success later animates. A "+0" increase is hidden here.
    /// </summary>
    void team_refreshData()
    {
        for (int i = 0; i < 5; i++)
        {
            labelNums[i].text = Global.str_playerType[i] + ":" + LoadData.teamDatas[currentSelectTeamIndex].data_player_number[i];
        }
        for (int i = 0; i < 8; i++)
        {
            labelValues[i].text = GameHelper.getData(LoadData.teamDatas[currentSelectTeamIndex].data_rate, GameData.TeamLevel[currentSelectTeamIndex], currentSelectTeamIndex)[i].ToString();
            labelValues_add[i].text = "+" + GameHelper.getIncreaseData(LoadData.teamDatas[currentSelectTeamIndex].data_rate, GameData.TeamLevel[currentSelectTeamIndex] + 1, currentSelectTeamIndex)[i];
            labelValues_success[i].text = labelValues[i].text;
            labelValues_add_success[i].text = labelValues_add[i].text;
            if (labelValues_add[i].text == "+0")
            {
                labelValues_add[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    #region animation
    /// <summary>
    /// After 0.3 s, it works through the eight stats in order. Every 0.15 s it moves one point from
    /// the "+n" label to the value label until the increase reaches 0. For example, 40 with "+3"
    /// shows 43 and "+0" after three steps, 0.45 s. Substring(1) strips the "+" that
    /// team_refreshData puts in front.
    /// </summary>
    IEnumerator upgrade_success_playAddAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < 8; i++)
        {
            while (true)
            {
                float timer = 0;
                while (timer < 0.15f)
                {
                    yield return 0;
                    timer += Time.deltaTime;
                }
                if (int.Parse(labelValues_add_success[i].text.Substring(1)) > 0)
                {
                    labelValues_add_success[i].text = "+" + (int.Parse(labelValues_add_success[i].text.Substring(1)) - 1);
                    labelValues_success[i].text = (int.Parse(labelValues_success[i].text) + 1).ToString();
                }
                else
                {
                    break;
                }
            }
        }
    }

    #endregion

    #region coach

    /// <summary>
    /// A row counts as maxed when every stat except indices 3 and 7 is at least 25. Those two are
    /// never checked, so a row of 25s with 0 at index 3 is still maxed.
    /// </summary>
    bool coach_IsMax(int index)
    {
        bool isMax = true;
        for (int i = 0; i < 8; i++)
        {
            if (GameData.CoachAdd[index, i] < 25 && i != 3 && i != 7)
            {
                isMax = false;
                break;
            }
        }
        return isMax;
    }
	
    /// <summary>
    /// Rerolls the whole increment set whenever any stat would pass 25, and stops at the first roll
    /// that fits every stat. isGemAdd is 1 for the gem roll.
    /// </summary>
    void coach_checkAddCoachData(int index, int isGemAdd)
    {
        while (true)
        {
            bool isAllOk = true;
            for (int j = 0; j < 8; j++)
            {
                if (GameData.CoachAdd[index, j] + temCoachAdd[j] > 25)
                {
                    temCoachAdd = GameHelper.getCoachAdd(isGemAdd == 1);
                    isAllOk = false;
                    break;
                }
            }
            if (isAllOk)
            {
                break;
            }
        }
    }

    #region animation

    /// <summary>
    /// After 0.8 s, it ticks every 0.1 s. Each floating label drops by one and fades out through
    /// TweenAlpha when it reaches 0, and each of the row's stat labels below GameData.CoachAdd
    /// rises by one with a 1.1-to-1 scale pulse. When a tick changes nothing it stops, and during
    /// the Main_GetCard step it moves the hand and opens input to the back button.
    /// </summary>
    IEnumerator coach_playAddAnimation(int index)
    {
        yield return new WaitForSeconds(.8f);
        while (true)
        {
            float timer = 0;
            while (timer < .1)
            {
                yield return 0;
                timer += Time.deltaTime;
            }
            bool isStop = true;
            for (int i = 0; i < 4; i++)
            {
                // The labels were written as "+n" by handleClick, so Substring(1) reads n.
                if (int.Parse(labelCoachAdd[i].text.Substring(1)) > 0)
                {
                    labelCoachAdd[i].text = "+" + (int.Parse(labelCoachAdd[i].text.Substring(1)) - 1);
                    isStop = false;
                    if (int.Parse(labelCoachAdd[i].text.Substring(1)) == 0)
                    {
                        TweenAlpha action = labelCoachAdd[i].GetComponent<TweenAlpha>();
                        action.enabled = true;

                        action.from = 1;
                        action.to = 0;
                        action.delay = .1f;
                        action.duration = .3f;

                        action.ResetToBeginning();
                        action.PlayForward();
                    }
                }

            }
            // index is the coach row, 0 to 4, and selects the matching labelAbility array to
            // animate.
            if (index == 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (GameData.CoachAdd[index, i] != int.Parse(labelAbility1[i].text))
                    {
                        labelAbility1[i].text = (int.Parse(labelAbility1[i].text) + 1).ToString();
                        isStop = false;

                        TweenScale action = labelAbility1[i].GetComponent<TweenScale>();
                        action.enabled = true;

                        action.from = Vector3.one * 1.1f;
                        action.to = Vector3.one;
                        action.duration = .1f;

                        action.ResetToBeginning();
                        action.PlayForward();
                    }
                }
            }
            else if (index == 1)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (GameData.CoachAdd[index, i] != int.Parse(labelAbility2[i].text))
                    {
                        labelAbility2[i].text = (int.Parse(labelAbility2[i].text) + 1).ToString();
                        isStop = false;

                        TweenScale action = labelAbility2[i].GetComponent<TweenScale>();
                        action.enabled = true;

                        action.from = Vector3.one * 1.1f;
                        action.to = Vector3.one;
                        action.duration = .1f;

                        action.ResetToBeginning();
                        action.PlayForward();
                    }
                }
            }
            else if (index == 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (GameData.CoachAdd[index, i] != int.Parse(labelAbility3[i].text))
                    {
                        labelAbility3[i].text = (int.Parse(labelAbility3[i].text) + 1).ToString();
                        isStop = false;

                        TweenScale action = labelAbility3[i].GetComponent<TweenScale>();
                        action.enabled = true;

                        action.from = Vector3.one * 1.1f;
                        action.to = Vector3.one;
                        action.duration = .1f;

                        action.ResetToBeginning();
                        action.PlayForward();
                    }
                }
            }
            else if (index == 3)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (GameData.CoachAdd[index, i] != int.Parse(labelAbility4[i].text))
                    {
                        labelAbility4[i].text = (int.Parse(labelAbility4[i].text) + 1).ToString();
                        isStop = false;

                        TweenScale action = labelAbility4[i].GetComponent<TweenScale>();
                        action.enabled = true;

                        action.from = Vector3.one * 1.1f;
                        action.to = Vector3.one;
                        action.duration = .1f;

                        action.ResetToBeginning();
                        action.PlayForward();
                    }
                }
            }
            else if (index == 4)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (GameData.CoachAdd[index, i] != int.Parse(labelAbility5[i].text))
                    {
                        labelAbility5[i].text = (int.Parse(labelAbility5[i].text) + 1).ToString();
                        isStop = false;

                        TweenScale action = labelAbility5[i].GetComponent<TweenScale>();
                        action.enabled = true;

                        action.from = Vector3.one * 1.1f;
                        action.to = Vector3.one;
                        action.duration = .1f;

                        action.ResetToBeginning();
                        action.PlayForward();
                    }
                }
            }
            if (isStop)
            {
                // StopAllCoroutines stops every coroutine on this behaviour, not only this one,
                // before the loop exits.
                StopAllCoroutines();
                if (TutorialController.preTutorialType == TutorialType.Main_GetCard)
                {
                    spriteHand.gameObject.SetActiveRecursively(true);
                    spriteHand.transform.parent = btnUpgrade.transform.parent;
                    spriteHand.transform.localPosition = new Vector3(-265, -225, 0);
                    MathHelper.fitXPos(spriteHand);
                    setAcceptID((int)ButtonID.BTN_UITEAMMANAGE_BACK);
                }
                break;
            }
        }
    }


    /// <summary>
    /// Takes the button offset, not the row, and halves it: offsets 0 and 1 give labelAbility1, and
    /// so on up to 8 and 9 for labelAbility5. Any larger offset also falls through to
    /// labelAbility5.
    /// </summary>
    UILabel[] coach_getWhichPlayerLabel(int i)
    {

        if (i / 2 == 0)
        {
            return labelAbility1;
        }
        if (i / 2 == 1)
        {
            return labelAbility2;
        }
        if (i / 2 == 2)
        {
            return labelAbility3;
        }
        if (i / 2 == 3)
        {
            return labelAbility4;
        }

        return labelAbility5;
    }

    #endregion


    #endregion

    /// <summary>
    /// The tab at index current gets the btn1 sprite and a dark label, and every other tab gets
    /// btn2 with white. An index outside the array highlights none.
    /// </summary>
    void changeClickButtonSprite(int current)
    {
        for (int i = 0; i < btnsInTeamManage.Length; i++)
        {
            if (i == current)
            {
                btnsInTeamManage[i].normalSprite = "sprite_teammanage_btn1";
                labelsInTeamManage[i].color = new Color(0.08627451f, 0.1176471f, 0.1529412f);
            }
            else
            {
                btnsInTeamManage[i].normalSprite = "sprite_teammanage_btn2";
                labelsInTeamManage[i].color = Color.white;
            }
        }
    }
}
