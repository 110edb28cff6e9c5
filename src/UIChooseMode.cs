/*
 * Drives one Unity scene that moves between a league-mode picker, a team-picking card carousel and
 * bracket views for six tournament modes, with each tournament's progress kept in static GameData
 * arrays. Start reads the static willShowWidgetType to pick the first view, and every show_ method
 * writes its own type back, so the scene reopens on the view it last showed. Button input arrives
 * through handleClick. Picking a mode runs OnClickCost, which opens an unlock dialog, the team
 * carousel or the saved bracket. Confirming a team seeds an 8-slot bracket with random opponent
 * levels, and the user and the next opponent are placed in UIChooseTeam statics before scene 3
 * loads. Each bracket view checks whether the run has ended and raises a result dialog; its Yes
 * handler pays any reward, unlocks the next mode and resets that mode's data.
 */
using UnityEngine;

public class UIChooseMode : Instance<UIChooseMode>
{
    /// <summary>
    /// Static, so it outlives this component. Start switches on it to pick the first view, and each
    /// show_ method overwrites it with its own type, so setting it before this scene loads reopens
    /// a chosen view; its initial value opens the mode picker.
    /// </summary>
    public static WidgetType_Mode willShowWidgetType = WidgetType_Mode.MODE;

    /// <summary>
    /// The six top-level panels; each show_ method activates one and deactivates the others.
    /// widgetSeason is only ever deactivated in this class, because the season view is drawn on
    /// widgetPlayOffs.
    /// </summary>
    public UIWidget widgetChooseMode;
    public UIWidget widgetChooseTeam;
    public UIWidget widgetSeason;
    public UIWidget widgetPlayOffs;
    public UIWidget widgetFinals;
    public UIWidget widgetWorldCup;

    /// <summary>
    /// One dialog shared by the first-visit notice, reset, unlock and result prompts;
    /// handleBackEvent reads whether its Ok button is active to decide what Escape means.
    /// </summary>
    public UIDialog dialog;

    public GameObject ojLineDown_Side;
    public GameObject ojLineDown_Middle;
    public UITexture textureTitle;
    public Texture textureChooseMode;
    public Texture textureChooseTeam;
    public Texture[] textureTitles;
    /// <summary>
    /// Static selected mode, cast to int to index textureTitles, textureCup, textureModes, the cost
    /// and text tables and the per-mode GameData arrays, so its enum order must match the order of
    /// all of those arrays. Being static, it keeps the last choice across visits to the scene.
    /// </summary>
    public static GameMode gameMode;

    /// <summary>
    /// The logical view, which is not always the visible panel: show_season stores widgetSeason
    /// while widgetPlayOffs is on screen. Back, Next and the ToLeft/ToRight shortcuts all branch on
    /// this value.
    /// </summary>
    private UIWidget currentWidget;

    /// <summary>
    /// What the shared dialog was opened for; BTN_DIALOG_YES passes all three to OnClickDialogYes.
    /// show_dialog sets the reset and unlock flags, and the methods that raise result dialogs set
    /// isDialogForWin.
    /// </summary>
    private bool isDialogForReset;
    private bool isDialogForUnlock;
    private bool isDialogForWin;

    /// <summary>
    /// labelUnlockCost takes the place of labelYes on the unlock dialog; textureHand is the pointer
    /// shown on the first visit after the tutorial.
    /// </summary>
    public UILabel labelUnlockCost;
    public UILabel labelYes;
    public UITexture textureHand;

    /// <summary>
    /// Drops the references to the logo texture arrays, whose textures are filled from
    /// Resources.Load by the bracket and finals views, before handing over to the base class.
    /// </summary>
    void OnDestroy()
    {
        textureLogosLeft = null;
        textureLogosLeft_world = null;
        textureLogosMiddle = null;
        textureLogosMiddle_world = null;
        textureLogosRight = null;
        textureLogosRight_world = null;
        texture_Finals = null;
        base.OnDestroy();
    }

    /// <summary>
    /// Team data is loaded here because the bracket and finals views read LoadData.teamDatas, and
    /// Start may open one of them straight away.
    /// </summary>
    void Awake()
    {
        base.Awake();
        LoadData.LoadDataInResource();   
    }

    /// <summary>
    /// Each case maps a stored view type to its show_ method and flag. A value not listed leaves
    /// the widgets as they were in the scene, but the main music still starts.
    /// </summary>
    void Start()
    {
        switch (willShowWidgetType)
        {
            case WidgetType_Mode.MODE:
                show_choosemode();
                break;

            case WidgetType_Mode.SHORTSEASON:
                show_season(true);
                break;

            case WidgetType_Mode.LONGSEASON:
                show_season(false);
                break;

            case WidgetType_Mode.EASTCUP:
                show_playoffs(true);
                break;

            case WidgetType_Mode.WESTCUP:
                show_playoffs(false);
                break;

            case WidgetType_Mode.FINAL:
                show_Finals();
                break;

            case WidgetType_Mode.WORLD:
                show_WorldCup();
                break;

            case WidgetType_Mode.CHOOSETEAM:
                show_chooseteam();
                break;
        }
        Instance<AudioController>.instance.play(AudioType.Music_main);
    }

    /// <summary>
    /// Escape is polled every frame; handleBackEvent decides whether it answers a dialog or leaves
    /// the current view.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            handleBackEvent();
        }
    }

    /// <summary>
    /// Escape is ignored until the tutorial is done. A coin-group dialog is answered No first. If
    /// this scene's dialog is open, Escape answers Yes when its Ok button is active and No
    /// otherwise, so an Ok-only result dialog is processed rather than dismissed. With no dialog
    /// open, Escape acts as the Back button.
    /// </summary>
    void handleBackEvent()
    {
        if (GameData.IsFinishTutorial == false)
        {
            return;
        }
        if (Instance<UICoinGroup>.instance.isDialogShowing())
        {
            Instance<UICoinGroup>.instance.ClickDiaolg_No();
            return;
        }
        if (this.dialog.gameObject.active == true)
        {
            if (dialog.btnOk.gameObject.active)
            {
                handleClick(ButtonID.BTN_DIALOG_YES);
            }
            else
            {
                handleClick(ButtonID.BTN_DIALOG_NO);
            }
            return;
        }
        handleClick(ButtonID.BTN_UICHOOSEMODE_BACK);
    }

    //快捷键选队上移
    public void ToLeft()
    {
        // The keyboard shortcuts rotate the carousel only while the team picker is the current
        // view; in any other view they do nothing.
        if (currentWidget == widgetChooseTeam)
        {
            towardLeft();
        }
    }
    //快捷键下移
    public void ToRight()
    {
        if (currentWidget == widgetChooseTeam)
        {
            towardRight();
        }
    }
    /*-----------------------------显示相应界面---------------------------------*/

    public void show_choosemode()
    {
        // Returns to the mode picker: hides the other panels and the dialog, closes any open info
        // panels, then redraws badges, selection scale and lock state through init_choosemode.
        currentWidget = widgetChooseMode;
        willShowWidgetType = WidgetType_Mode.MODE;
        widgetChooseMode.gameObject.SetActiveRecursively(true);
        widgetPlayOffs.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        widgetFinals.gameObject.SetActiveRecursively(false);
        widgetSeason.gameObject.SetActiveRecursively(false);
        dialog.gameObject.SetActiveRecursively(false);
        widgetWorldCup.gameObject.SetActiveRecursively(false);

        this.ojLineDown_Side.SetActiveRecursively(true);
        this.ojLineDown_Middle.SetActiveRecursively(false);

        textureTitle.mainTexture = textureChooseMode;
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        // Info panels opened by the info buttons are closed every time the picker reappears, so
        // none stays open after a return.
        for (int i = 0; i < spriteInfoBg.Length; i++)
        {
            spriteInfoBg[i].gameObject.SetActiveRecursively(false);
        }
        init_choosemode();


        Platform.showFeatureView();

        // The join notice appears only on the first visit after the tutorial, and the flag is
        // cleared before the dialog opens so later calls skip it. The hand pointer is reparented
        // under the first mode's cost button and offset (20, -10) from it; on all other visits it
        // is hidden.
        if (GameData.IsFinishTutorial && GameData.IsFirstEnterLeague)
        {
            GameData.IsFirstEnterLeague = false;
            dialog.show();
            dialog.setTitle("JOIN LEAGUE");
            dialog.setContent("There are 6 challenging league matches waiting for you! The opponent will be more and more powerful. It's time to writing your legend!");
            dialog.showCloseOnly();
            textureHand.transform.parent = btnModeCost[0].transform;
            textureHand.transform.localPosition = new Vector3(20, -10, 0);
            textureHand.gameObject.SetActiveRecursively(true);
        }
        else
        {
            textureHand.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Shows a season bracket. A season is one win per round (winCount 1) and is drawn on the
    /// playoffs widget, while currentWidget records widgetSeason; that is how handleClick knows a
    /// NEXT here loads scene 3 directly. For that reason the next opponent is chosen here, when the
    /// view opens, and written into UIChooseTeam statics.
    /// </summary>
    public void show_season(bool isJ)
    {
        currentWidget = widgetSeason;
        if (isJ)
        {
            willShowWidgetType = WidgetType_Mode.SHORTSEASON;
        }
        else
        {
            willShowWidgetType = WidgetType_Mode.LONGSEASON;
        }

        widgetChooseMode.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        widgetFinals.gameObject.SetActiveRecursively(false);
        widgetWorldCup.gameObject.SetActiveRecursively(false);

        // Title art comes from textureTitles at the current mode, and SetDimensions sizes the
        // widget to that texture's pixels.
        textureTitle.mainTexture = textureTitles[(int)gameMode];
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        this.ojLineDown_Side.SetActiveRecursively(false);
        this.ojLineDown_Middle.SetActiveRecursively(true);

        if (isJ)
        {
            widgetSeason.gameObject.SetActiveRecursively(false);
            widgetPlayOffs.gameObject.SetActiveRecursively(true);
            init_playoffs(GameData.UserIndexInPlayOffs_KnockJ,GameData.PlayOffsResult_KnockJ,GameData.PlayOffsTeam_KnockJ,1);
            // The cup art is copied from the textureCup entry for this mode and resized with
            // MakePixelPerfect, so textureCup needs one entry per mode in enum order.
            texturePlayoffsCup.mainTexture = textureCup[(int)GameMode.SHORTSEASON].mainTexture;
            texturePlayoffsCup.MakePixelPerfect();
            // Chooses the next opponent slot from the user's cumulative wins r. With r below 1, it
            // is the other slot of the first-round pair: even slots add 1 and odd slots subtract
            // 1, so slot 5 meets slot 4. With r of 1, it is the first other slot in the same half
            // (0-3 or 4-7) that also has a win. With r of 2 or more, it is the first slot in the
            // other half with two wins. If nothing matches, index stays 0.
            int index = 0;
            if (GameData.PlayOffsResult_KnockJ[GameData.UserIndexInPlayOffs_KnockJ] < 1)
            {
                if (GameData.UserIndexInPlayOffs_KnockJ % 2 == 0)
                {
                    index = GameData.UserIndexInPlayOffs_KnockJ + 1;
                }
                else
                {
                    index = GameData.UserIndexInPlayOffs_KnockJ - 1;
                }
            }
            else if (GameData.PlayOffsResult_KnockJ[GameData.UserIndexInPlayOffs_KnockJ] >= 1 && GameData.PlayOffsResult_KnockJ[GameData.UserIndexInPlayOffs_KnockJ] < 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i / 4 == GameData.UserIndexInPlayOffs_KnockJ / 4 && GameData.PlayOffsResult_KnockJ[i] >= 1 && i != GameData.UserIndexInPlayOffs_KnockJ)
                    {
                        index = i;
                        break;
                    }
                }
            }
            else if (GameData.PlayOffsResult_KnockJ[GameData.UserIndexInPlayOffs_KnockJ] >= 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i / 4 != GameData.UserIndexInPlayOffs_KnockJ / 4 && GameData.PlayOffsResult_KnockJ[i] >= 2)
                    {
                        index = i;
                        break;
                    }
                }
            }
            // These statics carry the match into the next scene: the opponent's team and level
            // come from the chosen slot, and the user's team comes from the user's slot.
            UIChooseTeam.indexInTeamData_Com = GameData.PlayOffsTeam_KnockJ[index];
            UIChooseTeam.comLevel = GameData.PlayOffsLevel_KnockJ[index];
            UIChooseTeam.indexInTeamData_User = GameData.PlayOffsTeam_KnockJ[GameData.UserIndexInPlayOffs_KnockJ];
        }
        else
        {
            // Same steps as the short-season branch above, reading the KnockS arrays; only the
            // data set and the cup art differ.
            widgetSeason.gameObject.SetActiveRecursively(false);
            widgetPlayOffs.gameObject.SetActiveRecursively(true);
            init_playoffs(GameData.UserIndexInPlayOffs_KnockS, GameData.PlayOffsResult_KnockS, GameData.PlayOffsTeam_KnockS, 1);
            texturePlayoffsCup.mainTexture = textureCup[(int)GameMode.LONGSEASON].mainTexture;
            texturePlayoffsCup.MakePixelPerfect();
            int index = 0;
            if (GameData.PlayOffsResult_KnockS[GameData.UserIndexInPlayOffs_KnockS] < 1)
            {
                if (GameData.UserIndexInPlayOffs_KnockS % 2 == 0)
                {
                    index = GameData.UserIndexInPlayOffs_KnockS + 1;
                }
                else
                {
                    index = GameData.UserIndexInPlayOffs_KnockS - 1;
                }
            }
            else if (GameData.PlayOffsResult_KnockS[GameData.UserIndexInPlayOffs_KnockS] >= 1 && GameData.PlayOffsResult_KnockS[GameData.UserIndexInPlayOffs_KnockS] < 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i / 4 == GameData.UserIndexInPlayOffs_KnockS / 4 && GameData.PlayOffsResult_KnockS[i] >= 1 && i != GameData.UserIndexInPlayOffs_KnockS)
                    {
                        index = i;
                        break;
                    }
                }
            }
            else if (GameData.PlayOffsResult_KnockS[GameData.UserIndexInPlayOffs_KnockS] >= 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (i / 4 != GameData.UserIndexInPlayOffs_KnockS / 4 && GameData.PlayOffsResult_KnockS[i] >= 2)
                    {
                        index = i;
                        break;
                    }
                }
            }
            UIChooseTeam.indexInTeamData_Com = GameData.PlayOffsTeam_KnockS[index];
            UIChooseTeam.comLevel = GameData.PlayOffsLevel_KnockS[index];
            UIChooseTeam.indexInTeamData_User = GameData.PlayOffsTeam_KnockS[GameData.UserIndexInPlayOffs_KnockS];
        }

        //判断是否季后赛是否结束
        if (isFinishSeason(isJ) == true)
        {
            // A finished bracket raises an Ok-only result dialog. isWinSeason also adds one to the
            // mode's cup count on every call that finds a win, and the bracket is cleared only
            // when the dialog is confirmed in OnClickDialogYes.
            if (isWinSeason(isJ))
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_win[(int)gameMode], false, false, true);
                isDialogForWin = true;
            }
            else
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_lose[(int)gameMode], false, false, true);
                isDialogForWin = false;
            }

        }
        Platform.closeFeatureView();
    }

    /// <summary>
    /// Bracket columns of the playoffs widget. Left has one entry per slot. Middle entry i covers
    /// slots 2i and 2i+1, and Right entry i covers slots 4i to 4i+3. Each Score array uses the same
    /// indices as its name array.
    /// </summary>
    public UILabel[] labelLeft;
    public UILabel[] labelMiddle;
    public UILabel[] labelRight;
    public UILabel[] labelLeftScore;
    public UILabel[] labelMiddleScore;
    public UILabel[] labelRightScore;
    /// <summary>
    /// Two connector sprites tracing the user's path: entry 0 leaves the first round and entry 1
    /// the second. setSuccessLine1 and the end of init_playoffs place them.
    /// </summary>
    public UISprite[] spriteSuccessLine;

    public UITexture[] textureLogosLeft;
    public UITexture[] textureLogosRight;
    public UITexture[] textureLogosMiddle;

    public UITexture texturePlayoffsCup;


    /// <summary>
    /// Shows a conference cup bracket with two wins per round (winCount 2), so a full run reads 2,
    /// 4 and 6 cumulative wins. Unlike the season view, the next opponent is chosen later, when
    /// NEXT is pressed.
    /// </summary>
    public void show_playoffs(bool isEast)
    {
        currentWidget = widgetPlayOffs;
        if (isEast)
        {
            willShowWidgetType = WidgetType_Mode.EASTCUP;
        }
        else
        {
            willShowWidgetType = WidgetType_Mode.WESTCUP;
        }

        widgetChooseMode.gameObject.SetActiveRecursively(false);
        widgetPlayOffs.gameObject.SetActiveRecursively(true);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        widgetFinals.gameObject.SetActiveRecursively(false);
        widgetSeason.gameObject.SetActiveRecursively(false);
        this.ojLineDown_Side.SetActiveRecursively(false);
        widgetWorldCup.gameObject.SetActiveRecursively(false);

        this.ojLineDown_Middle.SetActiveRecursively(true);

        textureTitle.mainTexture = textureTitles[(int)gameMode];
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        if (isEast)
        {
            init_playoffs(GameData.UserIndexInPlayOffs_East,GameData.PlayOffsResult_East,GameData.PlayOffsTeam_East,2);
            texturePlayoffsCup.mainTexture = textureCup[(int)GameMode.EASTCUP].mainTexture;
        }
        else
        {
            init_playoffs(GameData.UserIndexInPlayOffs_West, GameData.PlayOffsResult_West, GameData.PlayOffsTeam_West,2);
            texturePlayoffsCup.mainTexture = textureCup[(int)GameMode.WESTCUP].mainTexture;
        }
        texturePlayoffsCup.MakePixelPerfect();
        //判断是否季后赛是否结束
        if (isFinishPlayoffs(isEast) == true)
        {
            // Result check as in show_season, with the thresholds of isFinishPlayoffs and
            // isWinPlayoffs.
            if (isWinPlayoffs(isEast))
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_win[(int)gameMode], false, false, true);
                isDialogForWin = true;
            }
            else
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_lose[(int)gameMode], false, false, true);
                isDialogForWin = false;
            }            
        }
        Platform.closeFeatureView();
    }

    /// <summary>
    /// Opens the team carousel. Cup modes set the location label to their conference, and
    /// changeLocation refuses to change it; other modes keep whatever location text was last shown.
    /// initCards reads that label, so the label must be set before initCards runs.
    /// </summary>
    public void show_chooseteam()
    {
        currentWidget = widgetChooseTeam;
        willShowWidgetType = WidgetType_Mode.CHOOSETEAM;
        widgetChooseMode.gameObject.SetActiveRecursively(false);
        widgetPlayOffs.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(true);
        widgetFinals.gameObject.SetActiveRecursively(false);
        widgetSeason.gameObject.SetActiveRecursively(false);
        widgetWorldCup.gameObject.SetActiveRecursively(false);
        this.ojLineDown_Side.SetActiveRecursively(true);
        this.ojLineDown_Middle.SetActiveRecursively(false);

        textureTitle.mainTexture = textureChooseTeam;
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        if (gameMode == GameMode.EASTCUP)
        {
            labelLocation.text = Global.str_location[0];
        }
        else if (gameMode == GameMode.WESTCUP)
        {
            labelLocation.text = Global.str_location[1];
        }

        initCards();

    }

    /// <summary>
    /// Its text doubles as state: initCards, towardLeft and towardRight compare it with
    /// Global.str_location[0] to use the East team list, and any other text selects West.
    /// </summary>
    public UILabel labelLocation;

    /// <summary>
    /// Two-entry finals display: entry 0 is the user's team and entry 1 the opponent, in the same
    /// order as GameData.FinalsTeam.
    /// </summary>
    public UITexture[] texture_Finals;
    public UILabel[] labelSocre_Finals;
    public UILabel[] labelRate_Finals;
    public UILabel[] labelName_Finals;
    public UILabel[] labelLevel_Finals;

    public UILabel labelDot_Finals;
    /// <summary>
    /// Shows the single finals series. init_finals fills both sides, and isFinishFinals ends the
    /// series when either side reaches four wins.
    /// </summary>
    public void show_Finals()
    {
        currentWidget = widgetFinals;
        willShowWidgetType = WidgetType_Mode.FINAL;
        widgetChooseMode.gameObject.SetActiveRecursively(false);
        widgetPlayOffs.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        widgetSeason.gameObject.SetActiveRecursively(false);
        widgetFinals.gameObject.SetActiveRecursively(true);
        this.ojLineDown_Side.SetActiveRecursively(false);
        widgetWorldCup.gameObject.SetActiveRecursively(false);

        this.ojLineDown_Middle.SetActiveRecursively(true);

        textureTitle.mainTexture = textureTitles[(int)gameMode];
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);


        init_finals();
        //判断是否季后赛是否结束

        if (isFinishFinals() == true)
        {
            if (isWinFinals())
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_win[(int)gameMode], false, false, true);
                isDialogForWin = true;
            }
            else
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_lose[(int)gameMode], false, false, true);
                isDialogForWin = false;
            }
        }
        Platform.closeFeatureView();
    }


    public UILabel[] labelLeft_world;
    public UILabel[] labelMiddle_world;
    public UILabel[] labelRight_world;
    public UILabel[] labelLeftScore_world;
    public UILabel[] labelMiddleScore_world;
    public UILabel[] labelRightScore_world;

    public UITexture[] textureLogosLeft_world;
    public UITexture[] textureLogosRight_world;
    public UITexture[] textureLogosMiddle_world;

    /// <summary>
    /// World-cup bracket with three wins per round (winCount 3), drawn on its own _world labels and
    /// logos, so the end thresholds become 3, 6 and 9.
    /// </summary>
    public void show_WorldCup()
    {
        currentWidget = widgetWorldCup;
        willShowWidgetType = WidgetType_Mode.WORLD;
        widgetChooseMode.gameObject.SetActiveRecursively(false);
        widgetPlayOffs.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        widgetFinals.gameObject.SetActiveRecursively(false);
        widgetSeason.gameObject.SetActiveRecursively(false);
        this.ojLineDown_Side.SetActiveRecursively(false);
        widgetWorldCup.gameObject.SetActiveRecursively(true);

        this.ojLineDown_Middle.SetActiveRecursively(true);

        textureTitle.mainTexture = textureTitles[(int)gameMode];
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        init_worldcup(GameData.UserIndexInWorldCup, GameData.WorldCupResult, GameData.WorldCupTeam,3);
        //判断是否季后赛是否结束
        if (isFinishWorldCup() == true)
        {
            if (isWinWorldCup())
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_win[(int)gameMode], false, false, true);
                isDialogForWin = true;
            }
            else
            {
                show_dialog("LEAGUE RESULT", Global.str_dialog_league_lose[(int)gameMode], false, false, true);
                isDialogForWin = false;
            }
        }
        Platform.closeFeatureView();
    }

    /// <summary>
    /// The dialog has three uses. A result dialog (isForResult) shows Ok only and no close button, so
    /// the player must confirm it. Unlock shows the gem cost instead of the Yes text. Reset shows
    /// plain Yes/No.
    /// </summary>
    public void show_dialog(string title, string content,bool isForReset,bool isForUnlock,bool isForResult)
    {
        dialog.show();
        dialog.setContent(content);
        dialog.setTitle(title);
        if (isForResult)
        {
            dialog.showOk();
            dialog.hideBtnClose();
        }
        else
        {
            dialog.showYesNo();
            if (isForUnlock)
            {
                // The gem cost comes from Global.cost_unlockMode for the current mode. The cost
                // label's parent holds it and is shown in place of the Yes text.
                labelUnlockCost.text = Global.cost_unlockMode[(int)gameMode].ToString();
                labelUnlockCost.transform.parent.gameObject.SetActiveRecursively(true);
                labelYes.gameObject.SetActiveRecursively(false);
            }
            else
            {
                labelUnlockCost.transform.parent.gameObject.SetActiveRecursively(false);
                labelYes.gameObject.SetActiveRecursively(true);
            }
        }

        // isDialogForWin is not stored here. The callers set it right after this call, because the
        // result dialog passes isForResult = true whether the user won or lost.
        isDialogForReset = isForReset;
        isDialogForUnlock = isForUnlock;
       
    }
    /*-----------------------------choosemode界面操作-------------------------------*/

    public UITexture[] textureModes;
    /// <summary>
    /// Like textureModes, these arrays are indexed by (int)GameMode: cup art, info panels,
    /// cup-count badges and their labels, info buttons, and the cost/play buttons with their
    /// labels. init_choosemode and init_Gray loop over the lengths of textureModes,
    /// Achieve_WinLeagueCup and IsUnLockMode, so these arrays must be at least that long.
    /// </summary>
    public UITexture[] textureCup;
    public UISprite[] spriteInfoBg;
    public UISprite[] spriteCupCount;
    public UILabel[] labelCupCount;

    public UIButton[] btnInfo;

    public UILabel[] labelModeInfo;
    public UIButton[] btnModeCost;

    /// <summary>
    /// Redraws the picker. A badge showing "x" and the count appears only for modes won at least
    /// once. The selected mode is enlarged and locked modes are greyed. Each button reads PLAY on
    /// its unlocked sprite, or INFO on the locked one. The win-reward label is hidden here, which
    /// is why OnClickDialogYes sets it up only after calling show_choosemode.
    /// </summary>
    public void init_choosemode()
    {

        for (int i = 0; i < GameData.Achieve_WinLeagueCup.Length; i++)
        {
            if (GameData.Achieve_WinLeagueCup[i] > 0)
            {
                spriteCupCount[i].gameObject.SetActiveRecursively(true);
                labelCupCount[i].text = "x" + GameData.Achieve_WinLeagueCup[i];
            }
            else
            {
                spriteCupCount[i].gameObject.SetActiveRecursively(false);
            }
        }
        changeSelectedMode();
        init_Gray();

        for (int i = 0; i < textureModes.Length; i++)
        {
            if (GameData.IsUnLockMode[i])
            {
                labelModeInfo[i].text = "PLAY";
                btnModeCost[i].normalSprite = "sprite_btn_bg2";
                
            }
            else
            {
                labelModeInfo[i].text = "INFO";
                labelModeInfo[i].gameObject.SetActiveRecursively(true);
                btnModeCost[i].normalSprite = "sprite_achievement_btn1";
            }
            
        }
        LabelWinLeagueReward.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// The scrolling panel that holds the mode art; toCenter springs it so that a given mode sits
    /// in the middle.
    /// </summary>
    public  UIPanel panel_mode;
    public  UIScrollView scrollview_mode;
    public UILabel LabelWinLeagueReward;

    /// <summary>
    /// Scales the selected mode's art to 1 and every other mode's to 0.8, then plays the change
    /// sound. The sound plays on every call, including the refresh from init_choosemode.
    /// </summary>
    private void changeSelectedMode()
    {
        for (int i = 0; i < textureModes.Length; i++)
        {
            if (i != (int)gameMode)
            {
                textureModes[i].transform.localScale = Vector3.one * 0.8f;
                
            }
            else
            {
                textureModes[i].transform.localScale = Vector3.one;
            }
        }
        Instance<AudioController>.instance.play(AudioType.Sound_changeModeOrTeam);
    }


    //灰度处理
    private void init_Gray()
    {
        // Swaps each mode's art and cup between the gray and coloured unlit shaders, found by name
        // with Shader.Find, and picks the matching info-button sprite. It runs again after an
        // unlock, so the bought mode regains its colour at once.
        for (int i = 0; i < GameData.IsUnLockMode.Length; i++)
        {
            if (!GameData.IsUnLockMode[i])
            {
                textureModes[i].shader = Shader.Find("Unlit/Transparent Gray");
                textureCup[i].shader = Shader.Find("Unlit/Transparent Gray");
                btnInfo[i].normalSprite = "sprite_teammanage_infobtn2";
            }
            else
            {
                textureModes[i].shader = Shader.Find("Unlit/Transparent Colored");
                textureCup[i].shader = Shader.Find("Unlit/Transparent Colored");
                btnInfo[i].normalSprite = "sprite_teammanage_infobtn";
            }
            
        }
    }

    /*----------------------------chooseteam界面操作---------------------------------*/

    public UICard[] cards_ChooseTeam;
    /// <summary>
    /// Carousel positions: index[p] is the card in cards_ChooseTeam shown at position p, where 0 is
    /// front, 1 left, 2 back and 3 right, as laid out in pos_texture. The cards move because this
    /// array is rotated; the card array itself is never reordered.
    /// </summary>
    private int[] index = new int[4];

    /// <summary>
    /// The team of the front card, the one chosen.
    /// </summary>
    public int chooseTeam
    {
        get { return cards_ChooseTeam[index[0]].indexInTeamData; }
    }

    /// <summary>
    /// Target local positions by carousel position: front is lowered 35 units and centred, left and
    /// right sit 200 units to each side, and back is centred behind.
    /// </summary>
    private static Vector3[] pos_texture = new Vector3[]
        {
            new Vector3(0, -35, 0), 
            new Vector3(-200, 0, 0), 
            new Vector3(0, 0, 0), 
            new Vector3(200, 0, 0)
        };

    /// <summary>
    /// Target scales by position: front 1.5, both sides 1.1, back 0.7.
    /// </summary>
    private static Vector3[] scale_texture = new Vector3[]
        {
            new Vector3(1.5f, 1.5f, 1.5f), 
            new Vector3(1.1f, 1.1f, 1.1f),
            new Vector3(0.7f, 0.7f, 0.7f),
            new Vector3(1.1f, 1.1f, 1.1f)
        };

    /// <summary>
    /// The back position's colour is fully transparent, so a card can take a new team while hidden
    /// there and fade in as it turns to a side.
    /// </summary>
    private static Color[] color_texture = new Color[]
        {
            new Color(1, 1, 1, 1), 
            new Color(0.5f, 0.5f, 0.5f, 0.5f), 
            new Color(0, 0, 0, 0),
            new Color(0.5f, 0.5f, 0.5f, 0.5f)
        };
    /// <summary>
    /// Tween duration for a carousel turn started by the player.
    /// </summary>
    private static float changeLogoSpeed = 0.4f;

    /// <summary>
    /// Loads the owned teams for the current location. Front gets the first team in the list, and
    /// left gets the second, or the first again if there is only one. Right gets the last team, so
    /// left is next and right is previous in list order. The back card keeps its old team because
    /// it is invisible there, and it receives a team on the first turn. The list must hold at least
    /// one team.
    /// </summary>
    public void initCards()
    {
        //将用户已有队伍放在indexHaveTeam中,当指定国家，联赛时则过滤
        GameHelper.resetUserHaveTeam();

        if (labelLocation.text == Global.str_location[0])
        {
            cards_ChooseTeam[0].indexInTeamData = GameHelper.indexHaveTeam_East[0];
            if (GameHelper.indexHaveTeam_East.Count == 1)
            {
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_East[0];
            }
            else
            {
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_East[1];
            }
            cards_ChooseTeam[3].indexInTeamData = GameHelper.indexHaveTeam_East[GameHelper.indexHaveTeam_East.Count - 1];
        }
        else
        {
            cards_ChooseTeam[0].indexInTeamData = GameHelper.indexHaveTeam_West[0];
            if (GameHelper.indexHaveTeam_West.Count == 1)
            {
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_West[0];
            }
            else
            {
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_West[1];
            }
            cards_ChooseTeam[3].indexInTeamData = GameHelper.indexHaveTeam_West[GameHelper.indexHaveTeam_West.Count - 1];
        }

        for (int i = 0; i < cards_ChooseTeam.Length; i++)
        {
            cards_ChooseTeam[i].refreshInfomation();
        }

        for (int i = 0; i < 4; i++)
        {
            index[i] = i;
        }
        // Positions are reset to the identity order and tweened over Time.fixedDeltaTime, so the
        // layout snaps into place almost at once.
        changeTeam(Time.fixedDeltaTime);

        for(int i=0; i<cards_ChooseTeam.Length; i++)
        {
            cards_ChooseTeam[i].OnUnFocus();
        }

    }

    /// <summary>
    /// Turns the carousel so the right card comes to the front. First, the hidden back card, which
    /// will land on the right, gets the team before the current right card, wrapping to the end of
    /// the list. Then each index[p] becomes index[p] - 1 mod 4, written as + 3. Example with
    /// [A,B,C,D,E], front A, left B, right E: afterwards front is E, left A, right D. If IndexOf
    /// returns -1, the new team is the last in the list.
    /// </summary>
    public void towardLeft()
    {
        if (labelLocation.text == Global.str_location[0])
        {
            int temp = GameHelper.indexHaveTeam_East.IndexOf(cards_ChooseTeam[index[3]].indexInTeamData) - 1;
            if (temp < 0)
            {
                temp = GameHelper.indexHaveTeam_East.Count - 1;
            }
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_East[temp];
        }
        else
        {
            int temp = GameHelper.indexHaveTeam_West.IndexOf(cards_ChooseTeam[index[3]].indexInTeamData) - 1;
            if (temp < 0)
            {
                temp = GameHelper.indexHaveTeam_West.Count - 1;
            }
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_West[temp];
        }

        cards_ChooseTeam[index[2]].refreshInfomation();

        for (int i = 0; i < index.Length; i++)
        {
            index[i] = (index[i] + 3) % 4;
        }

        
        changeTeam(changeLogoSpeed);
        Instance<AudioController>.instance.play(AudioType.Sound_changeModeOrTeam);
    }

    /// <summary>
    /// Mirror of towardLeft: the left card comes to the front. The back card, which will land on
    /// the left, gets the team after the current left card, wrapping to index 0. Then each index[p]
    /// becomes index[p] + 1 mod 4, written as + 5. With [A,B,C,D,E], front A, left B, right E:
    /// afterwards front is B, left C, right A. If IndexOf returns -1, the new team is the first in
    /// the list.
    /// </summary>
    public void towardRight()
    {
        if (labelLocation.text == Global.str_location[0])
        {
            int temp = GameHelper.indexHaveTeam_East.IndexOf(cards_ChooseTeam[index[1]].indexInTeamData) + 1;
            if (temp == GameHelper.indexHaveTeam_East.Count)
            {
                temp = 0;
            }
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_East[temp];
        }
        else
        {
            int temp = GameHelper.indexHaveTeam_West.IndexOf(cards_ChooseTeam[index[1]].indexInTeamData) + 1;
            if (temp == GameHelper.indexHaveTeam_West.Count)
            {
                temp = 0;
            }
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_West[temp];
        }

        cards_ChooseTeam[index[2]].refreshInfomation();
        for (int i = 0; i < index.Length; i++)
        {
            index[i] = (index[i] + 5) % 4;
        }
        changeTeam(changeLogoSpeed);
        Instance<AudioController>.instance.play(AudioType.Sound_changeModeOrTeam);
    }

    /// <summary>
    /// Starts three tweens per card, from its current position, scale and sprite colour toward the
    /// targets of the position it now holds. Because each tween starts from the live values, a turn
    /// made before the last one finishes continues from where the card is. speed is the duration of
    /// all three tweens.
    /// </summary>
    private void changeTeam(float speed)
    {
        for (int i = 0; i < 4; i++)
        {
            TweenPosition tpos = cards_ChooseTeam[index[i]].GetComponent<TweenPosition>();
            tpos.enabled = true;
            tpos.from = cards_ChooseTeam[index[i]].transform.localPosition;
            tpos.to = pos_texture[i];
            tpos.method = UITweener.Method.EaseOut;
            tpos.duration = speed;
            tpos.ResetToBeginning();
            tpos.PlayForward();

            TweenScale tscale = cards_ChooseTeam[index[i]].GetComponent<TweenScale>();
            tscale.enabled = true;
            tscale.from = cards_ChooseTeam[index[i]].transform.localScale;
            tscale.to = scale_texture[i];
            tscale.method = UITweener.Method.EaseOut;
            tscale.duration = speed;
            tscale.ResetToBeginning();
            tscale.PlayForward();

            TweenColor tcolor = cards_ChooseTeam[index[i]].GetComponent<TweenColor>();
            tcolor.enabled = true;
            tcolor.from = cards_ChooseTeam[index[i]].GetComponent<UISprite>().color;
            tcolor.to = color_texture[i];
            tcolor.method = UITweener.Method.EaseOut;
            tcolor.duration = speed;
            tcolor.ResetToBeginning();
            tcolor.PlayForward();
        }
    }


    /*----------------------------  处理 联赛  ---------------------------------------------*/
    private bool isFinishSeason(bool isJ)
    {
        // A one-win-per-round bracket has ended for the user when any slot has 3 wins (the final
        // is decided), when the user's pair-mate has exactly 1 (user lost round one), or when
        // another slot in the user's half has exactly 2 (user lost round two). Example: user in
        // slot 5, slot 4 at 1 win and slot 5 at 0 gives true. The KnockS branch applies the same
        // rule.
        if (isJ)
        {
            for (int i = 0; i < 8; i++)
            {
                //赢得半决赛或最终无敌 .... 结束 
                if (GameData.PlayOffsResult_KnockJ[i] == 3)
                {
                    return true;
                }

                //输b半决赛应该  8选4
                if (i != GameData.UserIndexInPlayOffs_KnockJ)
                {
                    //季后赛决赛（0-1,2-3,4-5,6-7）
                    if (GameData.PlayOffsResult_KnockJ[i] == 1 && i / 2 == GameData.UserIndexInPlayOffs_KnockJ / 2)
                    {

                        return true;
                    }
                    //半决赛( 0,1-2,3;4-5,6-7)
                    if (GameData.PlayOffsResult_KnockJ[i] == 2 && i / 4 == GameData.UserIndexInPlayOffs_KnockJ / 4)
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                //赢得半决赛或最终无敌 .... 结束 
                if (GameData.PlayOffsResult_KnockS[i] == 3)
                {
                    return true;
                }

                //输b半决赛应该  8选4
                if (i != GameData.UserIndexInPlayOffs_KnockS)
                {
                    //季后赛决赛（0-1,2-3,4-5,6-7）
                    if (GameData.PlayOffsResult_KnockS[i] == 1 && i / 2 == GameData.UserIndexInPlayOffs_KnockS / 2)
                    {

                        return true;
                    }
                    //半决赛( 0,1-2,3;4-5,6-7)
                    if (GameData.PlayOffsResult_KnockS[i] == 2 && i / 4 == GameData.UserIndexInPlayOffs_KnockS / 4)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    
    /*true : 赢得半决赛 ; false : 输了半决赛 min=0 max=3 */
    private bool isWinSeason(bool isJ)
    {
        // Called only after isFinishSeason returns true; the user won when their own slot holds 3
        // wins. Each call that finds a win also adds one to that mode's entry in
        // Achieve_WinLeagueCup.
        if (isJ)
        {
            if (GameData.PlayOffsResult_KnockJ[GameData.UserIndexInPlayOffs_KnockJ] == 3)
            {
                GameData.Achieve_WinLeagueCup[(int)GameMode.SHORTSEASON] = GameData.Achieve_WinLeagueCup[(int)GameMode.SHORTSEASON] + 1;
                return true;
            }
        }
        else
        {
            if (GameData.PlayOffsResult_KnockS[GameData.UserIndexInPlayOffs_KnockS] == 3)
            {
                GameData.Achieve_WinLeagueCup[(int)GameMode.LONGSEASON] = GameData.Achieve_WinLeagueCup[(int)GameMode.LONGSEASON] + 1;
                return true;
            }
        }
        return false;
    }

    /*重置联赛*/
    private void reset_season(bool isJ)
    {
        // Clears the bracket: every slot back to level 1, no wins and team 0, the user in slot 0,
        // and IsModeChooseTeam off, so OnClickCost sends the next visit to team selection. This
        // method does not save; the caller decides that.
        if (isJ)
        {
            for (int i = 0; i < 8; i++)
            {
                GameData.PlayOffsLevel_KnockJ[i] = 1;
                GameData.PlayOffsResult_KnockJ[i] = 0;
                GameData.PlayOffsTeam_KnockJ[i] = 0;
            }
            GameData.UserIndexInPlayOffs_KnockJ = 0;
            GameData.IsModeChooseTeam[(int)GameMode.SHORTSEASON] = false;
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                GameData.PlayOffsLevel_KnockS[i] = 1;
                GameData.PlayOffsResult_KnockS[i] = 0;
                GameData.PlayOffsTeam_KnockS[i] = 0;
            }
            GameData.UserIndexInPlayOffs_KnockS = 0;
            GameData.IsModeChooseTeam[(int)GameMode.LONGSEASON] = false;
        }

    }


    /*----------------------------  处理 playoffs  ---------------------------------------------*/
    private void init_playoffs(int indexInPlayoffs,int[] result,int[] team,int winCount)
    {
        // Fills the three bracket columns from cumulative win counts r. The first column shows
        // min(r, winCount). A pair appears in the middle once either slot reaches winCount,
        // showing its winner's r - winCount, capped at winCount. A half appears on the right once
        // a slot reaches 2*winCount, showing r - 2*winCount. Example with winCount 2 and slot 2 at
        // 5 wins: left shows 2, middle entry 1 shows 2 (3 capped), right entry 0 shows 1.
        for (int i = 0; i < labelLeft.Length; i++)
        {
            if (i == indexInPlayoffs)
            {
                // Labels are reused between views, so every slot is reset to white and only the
                // user's slot gets the highlight colour.
                labelLeft[i].color = new Color(1.0f, 0.7882353f, 0.0f, 1f);
            }
            else
            {
                labelLeft[i].color = new Color(1, 1, 1, 1);
            }
            labelLeft[i].text = LoadData.teamDatas[team[i]].data_name_abbr;

            if (result[i] > winCount)
            {
                labelLeftScore[i].text = winCount.ToString();
            }
            else
            {
                labelLeftScore[i].text = result[i].ToString();
            }
            // Logos load from the Resources path Logo/ followed by the team index; Resources.Load
            // returns null when no asset has that path.
            textureLogosLeft[i].mainTexture = Resources.Load("Logo/" + team[i], typeof(Texture)) as Texture;
        }

        for (int i = 0; i < labelMiddle.Length; i++)
        {
            if (result[2 * i] >= winCount || result[2 * i + 1] >= winCount)
            {
                labelMiddle[i].gameObject.SetActiveRecursively(true);
                labelMiddleScore[i].gameObject.SetActiveRecursively(true);
                textureLogosMiddle[i].gameObject.SetActiveRecursively(true);

                labelMiddle[i].color = new Color(1, 1, 1, 1);
                // Inside the loop, the entry being drawn is reset to white first and then the
                // user's pair entry (slot / 2) is re-tinted, so only the user's entry ends up
                // highlighted.
                labelMiddle[indexInPlayoffs / 2].color = new Color(1.0f, 0.7882353f, 0.0f, 1f);

                if (result[2 * i] >= winCount)
                {
                    labelMiddle[i].text = LoadData.teamDatas[team[2 * i]].data_name_abbr;
                    if (result[2 * i] - winCount > winCount)
                    {
                        labelMiddleScore[i].text = winCount.ToString();
                    }
                    else
                    {
                        labelMiddleScore[i].text = (result[2 * i] - winCount).ToString();
                    }
                    textureLogosMiddle[i].mainTexture = Resources.Load("Logo/" + team[2 * i], typeof(Texture)) as Texture;
                }
                else
                {
                    labelMiddle[i].text = LoadData.teamDatas[team[2 * i + 1]].data_name_abbr;
                    if (result[2 * i + 1] - winCount > winCount)
                    {
                        labelMiddleScore[i].text = winCount.ToString();
                    }
                    else
                    {
                        labelMiddleScore[i].text = (result[2 * i + 1] - winCount).ToString();
                    }
                    textureLogosMiddle[i].mainTexture = Resources.Load("Logo/" + team[2 * i + 1], typeof(Texture)) as Texture;
                }
            }
            else
            {
                labelMiddle[i].gameObject.SetActiveRecursively(false);
                labelMiddleScore[i].gameObject.SetActiveRecursively(false);
                textureLogosMiddle[i].gameObject.SetActiveRecursively(false);
            }
        }

        for (int i = 0; i < labelRight.Length; i++)
        {
            if (result[4 * i] >= winCount * 2 || result[4 * i + 1] >= winCount * 2 || result[4 * i + 2] >= winCount * 2 || result[4 * i + 3] >= winCount * 2)
            {
                labelRight[i].gameObject.SetActiveRecursively(true);
                labelRightScore[i].gameObject.SetActiveRecursively(true);
                textureLogosRight[i].gameObject.SetActiveRecursively(true);
                labelRight[i].color = new Color(1, 1, 1, 1);
                labelRight[indexInPlayoffs / 4].color = new Color(1.0f, 0.7882353f, 0.0f, 1f);
                // The first of the half's four slots to have 2*winCount wins supplies the name,
                // score and logo.
                for (int j = 0; j < 4; j++)
                {
                    if (result[4 * i + j] >= winCount * 2)
                    {
                        labelRight[i].text = LoadData.teamDatas[team[4 * i + j]].data_name_abbr;
                        labelRightScore[i].text = (result[4 * i + j] - winCount * 2).ToString();
                        textureLogosRight[i].mainTexture = Resources.Load("Logo/" + team[4 * i + j], typeof(Texture)) as Texture;
                        break;
                    }
                }
            }
            else
            {
                labelRight[i].gameObject.SetActiveRecursively(false);
                labelRightScore[i].gameObject.SetActiveRecursively(false);
                textureLogosRight[i].gameObject.SetActiveRecursively(false);
            }
        }

        if (result[indexInPlayoffs] >= winCount * 2)
        {
            setSuccessLine1(indexInPlayoffs);
            spriteSuccessLine[1].gameObject.SetActiveRecursively(true);
            if (indexInPlayoffs / 4 == 1)
            {
                spriteSuccessLine[1].flip = UISprite.Flip.Nothing;
                spriteSuccessLine[1].transform.localPosition = new Vector3(90, -42, 0);
            }
            else
            {
                spriteSuccessLine[1].flip = UISprite.Flip.Vertically;
                spriteSuccessLine[1].transform.localPosition = new Vector3(90, 39, 0);
            }
        }
        else if (result[indexInPlayoffs] >= winCount)
        {
            setSuccessLine1(indexInPlayoffs);
            spriteSuccessLine[1].gameObject.SetActiveRecursively(false);
        }
        else
        {
            spriteSuccessLine[0].gameObject.SetActiveRecursively(false);
            spriteSuccessLine[1].gameObject.SetActiveRecursively(false);
        }
    }


    private void setSuccessLine1(int index)
    {
        spriteSuccessLine[0].gameObject.SetActiveRecursively(true);
        if (index / 2 == 0)
        {
            spriteSuccessLine[0].flip = UISprite.Flip.Vertically;
            spriteSuccessLine[0].transform.localPosition = new Vector3(-142, 97, 0);
        }
        else if (index / 2 == 1)
        {
            spriteSuccessLine[0].flip = UISprite.Flip.Nothing;
            spriteSuccessLine[0].transform.localPosition = new Vector3(-142, 59, 0);
        }
        else if (index / 2 == 2)
        {
            spriteSuccessLine[0].flip = UISprite.Flip.Vertically;
            spriteSuccessLine[0].transform.localPosition = new Vector3(-142, -68, 0);
        }
        else if (index / 2 == 3)
        {
            spriteSuccessLine[0].flip = UISprite.Flip.Nothing;
            spriteSuccessLine[0].transform.localPosition = new Vector3(-142, -105, 0);
        }
    }

    /// <summary>
    /// Same end-of-run rule as isFinishSeason, scaled to two wins per round: any slot at 6 decides
    /// the cup, the user's pair-mate at exactly 2 means the user lost round one, and another slot
    /// in the user's half at exactly 4 means the user lost round two.
    /// </summary>
    private bool isFinishPlayoffs(bool isEast)
    {
        if (isEast)
        {
            for (int i = 0; i < 8; i++)
            {
                //赢得二分之一决赛 .... 结束
                if (GameData.PlayOffsResult_East[i] == 6)
                {
                    return true;
                }

                //输b半决赛应该  8选4
                if (i != GameData.UserIndexInPlayOffs_East)
                {
                    //季后赛决赛
                    if (GameData.PlayOffsResult_East[i] == 2 && i / 2 == GameData.UserIndexInPlayOffs_East / 2)
                    {
                        return true;
                    }
                    //4选2
                    if (GameData.PlayOffsResult_East[i] == 4 && i / 4 == GameData.UserIndexInPlayOffs_East / 4)
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                //赢得二分之一决赛 .... 结束
                if (GameData.PlayOffsResult_West[i] == 6)
                {
                    return true;
                }

                //输b半决赛应该  8选4
                if (i != GameData.UserIndexInPlayOffs_West)
                {
                    //季后赛决赛
                    if (GameData.PlayOffsResult_West[i] == 2 && i / 2 == GameData.UserIndexInPlayOffs_West / 2)
                    {
                        return true;
                    }
                    //4选2
                    if (GameData.PlayOffsResult_West[i] == 4 && i / 4 == GameData.UserIndexInPlayOffs_West / 4)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The user won at 6 cumulative wins; like isWinSeason, each winning call adds one to the
    /// mode's cup counter.
    /// </summary>
    private bool isWinPlayoffs(bool isEast)
    {
        if (isEast)
        {
            if (GameData.PlayOffsResult_East[GameData.UserIndexInPlayOffs_East] == 6)
            {
                GameData.Achieve_WinLeagueCup[(int)GameMode.EASTCUP] = GameData.Achieve_WinLeagueCup[(int)GameMode.EASTCUP] + 1;
                return true;
            }
        }
        else
        {
            if (GameData.PlayOffsResult_West[GameData.UserIndexInPlayOffs_West] == 6)
            {
                GameData.Achieve_WinLeagueCup[(int)GameMode.WESTCUP] = GameData.Achieve_WinLeagueCup[(int)GameMode.WESTCUP] + 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same clearing as reset_season, applied to the East or West arrays.
    /// </summary>
    private void reset_playoffs(bool isEast)
    {
        if (isEast)
        {
            for (int i = 0; i < 8; i++)
            {
                GameData.PlayOffsLevel_East[i] = 1;
                GameData.PlayOffsResult_East[i] = 0;
                GameData.PlayOffsTeam_East[i] = 0;
            }
            GameData.UserIndexInPlayOffs_East = 0;
            GameData.IsModeChooseTeam[(int)GameMode.EASTCUP] = false;
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                GameData.PlayOffsLevel_West[i] = 1;
                GameData.PlayOffsResult_West[i] = 0;
                GameData.PlayOffsTeam_West[i] = 0;
            }
            GameData.UserIndexInPlayOffs_West = 0;
            GameData.IsModeChooseTeam[(int)GameMode.WESTCUP] = false;
        }
    }


    /*----------------------------  处理 finals  ---------------------------------------------*/

    private void init_finals()
    {
        // Shows both finalists with logos at 0.9 scale, rate, upper-cased name and current win
        // count, with an outlined score style. The user's level label reads the team's own entry
        // in GameData.TeamLevel, while the opponent's comes from FinalsTeam_Level[1], which
        // handleClick set when the final was created.
        for (int i = 0; i < texture_Finals.Length; i++)
        {
            texture_Finals[i].mainTexture = Resources.Load("Logo/" + GameData.FinalsTeam[i], typeof(Texture)) as Texture;
            texture_Finals[i].MakePixelPerfect();

            texture_Finals[i].transform.localScale = Vector3.one * 0.9f;
            labelRate_Finals[i].text = LoadData.teamDatas[GameData.FinalsTeam[i]].data_rate;
            labelName_Finals[i].text = LoadData.teamDatas[GameData.FinalsTeam[i]].data_name.ToUpper();

            labelSocre_Finals[i].effectStyle = UILabel.Effect.Outline;
            labelSocre_Finals[i].effectColor = new Color(0.16078432f, 0.12156863f, 0.043137256f, 1);
            labelSocre_Finals[i].effectDistance = new Vector2(2, 2);

            // The score is each side's raw win count in the series, from 0 up to the 4 that ends
            // it.
            labelSocre_Finals[i].text = GameData.FinalsTeam_Result[i].ToString();
        }

        labelDot_Finals.effectStyle = UILabel.Effect.Outline;
        labelDot_Finals.effectColor = new Color(0.16078432f, 0.12156863f, 0.043137256f, 1);
        labelDot_Finals.effectDistance = new Vector2(2, 2);

        labelLevel_Finals[0].text = GameData.TeamLevel[GameData.FinalsTeam[0]].ToString();
        labelLevel_Finals[1].text = GameData.FinalsTeam_Level[1].ToString();
    }

    /// <summary>
    /// The series ends when either side has exactly four wins.
    /// </summary>
    private bool isFinishFinals()
    {
        for (int i = 0; i < 2; i++)
        {
            if (GameData.FinalsTeam_Result[i] == 4)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Slot 0 is the user, so the user won when slot 0 has four wins; a win also adds one to the
    /// finals cup counter.
    /// </summary>
    private bool isWinFinals()
    {
        if (GameData.FinalsTeam_Result[0] == 4)
        {
            GameData.Achieve_WinLeagueCup[(int)GameMode.FINALS] = GameData.Achieve_WinLeagueCup[(int)GameMode.FINALS] + 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets both teams to 0, both levels to 1 and both results to 0, then clears IsModeChooseTeam
    /// for the finals.
    /// </summary>
    private void reset_finals()
    {
        for (int i = 0; i < 2; i++)
        {
            GameData.FinalsTeam[i] = 0;
            GameData.FinalsTeam_Level[i] = 1;
            GameData.FinalsTeam_Result[i] = 0;
        }
        GameData.IsModeChooseTeam[(int)GameMode.FINALS] = false;
    }


    /*----------------------------  处理 worldcup  ---------------------------------------------*/

    private void init_worldcup(int indexInWorldCup, int[] result, int[] team, int winCount)
    {
        // Fills the world-cup columns the way init_playoffs does, with winCount 3, but on the
        // _world labels and logos, and it draws no connector lines.
        for (int i = 0; i < labelLeft_world.Length; i++)
        {
            if (i == indexInWorldCup)
            {
                labelLeft_world[i].color = new Color(1.0f, 0.7882353f, 0.0f, 1f);
            }
            else
            {
                labelLeft_world[i].color = new Color(1, 1, 1, 1);
            }
            labelLeft_world[i].text = LoadData.teamDatas[team[i]].data_name_abbr;
            
            // The first-column score is capped at winCount, so a team that has gone further still
            // shows 3 here.
            if (result[i] > winCount)
            {
                labelLeftScore_world[i].text = winCount.ToString();
            }
            else
            {
                labelLeftScore_world[i].text = result[i].ToString();
            }
            textureLogosLeft_world[i].mainTexture = Resources.Load("Logo/" + team[i], typeof(Texture)) as Texture;
        }

        for (int i = 0; i < labelMiddle_world.Length; i++)
        {
            if (result[2 * i] >= winCount || result[2 * i + 1] >= winCount)
            {
                labelMiddle_world[i].gameObject.SetActiveRecursively(true);
                labelMiddleScore_world[i].gameObject.SetActiveRecursively(true);
                textureLogosMiddle_world[i].gameObject.SetActiveRecursively(true);

                labelMiddle_world[i].color = new Color(1, 1, 1, 1);
                // As in init_playoffs, the user's pair entry is re-tinted after each white reset.
                labelMiddle_world[indexInWorldCup / 2].color = new Color(1.0f, 0.7882353f, 0.0f, 1f);

                if (result[2 * i] >= winCount)
                {
                    labelMiddle_world[i].text = LoadData.teamDatas[team[2 * i]].data_name_abbr;
                    if (result[2 * i] - 2 > winCount)
                    {
                        labelMiddleScore_world[i].text = winCount.ToString();
                    }
                    else
                    {
                        labelMiddleScore_world[i].text = (result[2 * i] - winCount).ToString();
                    }
                    textureLogosMiddle_world[i].mainTexture = Resources.Load("Logo/" + team[2 * i], typeof(Texture)) as Texture;
                }
                else
                {
                    labelMiddle_world[i].text = LoadData.teamDatas[team[2 * i + 1]].data_name_abbr;
                    if (result[2 * i + 1] - 2 > winCount)
                    {
                        labelMiddleScore_world[i].text = winCount.ToString();
                    }
                    else
                    {
                        labelMiddleScore_world[i].text = (result[2 * i + 1] - winCount).ToString();
                    }
                    textureLogosMiddle_world[i].mainTexture = Resources.Load("Logo/" + team[2 * i + 1], typeof(Texture)) as Texture;
                }
            }
            else
            {
                labelMiddle_world[i].gameObject.SetActiveRecursively(false);
                labelMiddleScore_world[i].gameObject.SetActiveRecursively(false);
                textureLogosMiddle_world[i].gameObject.SetActiveRecursively(false);
            }
        }

        for (int i = 0; i < labelRight_world.Length; i++)
        {
            if (result[4 * i] >= winCount * 2 || result[4 * i + 1] >= winCount * 2 || result[4 * i + 2] >= winCount * 2 || result[4 * i + 3] >= winCount * 2)
            {
                labelRight_world[i].gameObject.SetActiveRecursively(true);
                labelRightScore_world[i].gameObject.SetActiveRecursively(true);
                textureLogosRight_world[i].gameObject.SetActiveRecursively(true);

                labelRight_world[i].color = new Color(1, 1, 1, 1);
                labelRight_world[indexInWorldCup / 4].color = new Color(1.0f, 0.7882353f, 0.0f, 1f);

                for (int j = 0; j < 4; j++)
                {
                    if (result[4 * i + j] >= winCount * 2)
                    {
                        labelRight_world[i].text = LoadData.teamDatas[team[4 * i + j]].data_name_abbr;
                        labelRightScore_world[i].text = (result[4 * i + j] - winCount * 2).ToString();
                        textureLogosRight_world[i].mainTexture = Resources.Load("Logo/" + team[4 * i + j], typeof(Texture)) as Texture;
                        break;
                    }
                }
            }
            else
            {
                labelRight_world[i].gameObject.SetActiveRecursively(false);
                labelRightScore_world[i].gameObject.SetActiveRecursively(false);
                textureLogosRight_world[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Three wins per round: any slot at 9 decides the cup, the user's pair-mate at exactly 3 means
    /// a first-round loss, and another slot in the user's half at exactly 6 means a second-round
    /// loss.
    /// </summary>
    private bool isFinishWorldCup()
    {
        for (int i = 0; i < 8; i++)
        {
            //赢得二分之一决赛 .... 结束
            if (GameData.WorldCupResult[i] == 9)
            {
                return true;
            }

            //输b半决赛应该  8选4
            if (i != GameData.UserIndexInWorldCup)
            {
                //季后赛决赛  0-1 ； 2-3 ； 4-5 ； 6-7
                if (GameData.WorldCupResult[i] == 3 && i / 2 == GameData.UserIndexInWorldCup / 2)
                {
                    return true;
                }

                //4选2
                if (GameData.WorldCupResult[i] == 6 && i / 4 == GameData.UserIndexInWorldCup / 4)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The user won at 9 cumulative wins; each winning call adds one to the world-cup counter.
    /// </summary>
    private bool isWinWorldCup()
    {
        if (GameData.WorldCupResult[GameData.UserIndexInWorldCup] == 9)
        {
            GameData.Achieve_WinLeagueCup[(int)GameMode.WORLDCUP] = GameData.Achieve_WinLeagueCup[(int)GameMode.WORLDCUP] + 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the world-cup bracket the same way as the other resets, including IsModeChooseTeam.
    /// </summary>
    private void reset_worldcup()
    {
        for (int i = 0; i < 8; i++)
        {
            GameData.WorldCupLevel[i] = 1;
            GameData.WorldCupResult[i] = 0;
            GameData.WorldCupTeam[i] = 0;
        }
        GameData.UserIndexInWorldCup = 0;
        GameData.IsModeChooseTeam[(int)GameMode.WORLDCUP] = false;
    }
    /*--------------------------------button事件-------------------------------*/

    public void handleClick(ButtonID id)
    {
        //infobutton
        if ((int)id >= 120 && (int)id <= 125)
        {
            // Ids 120 to 125 are the per-mode info buttons, mapped to a mode by subtracting 120. A
            // locked mode ignores the press. Otherwise its info panel toggles and the mode becomes
            // selected, and the method returns before the switch.
            if (!GameData.IsUnLockMode[(int)id - 120])
            {
                return;
            }
            if (spriteInfoBg[(int)id - 120].gameObject.active)
            {
                spriteInfoBg[(int)id - 120].gameObject.SetActiveRecursively(false);
            }
            else
            {
                spriteInfoBg[(int)id - 120].gameObject.SetActiveRecursively(true);
            }
            gameMode = (GameMode)((int)id - 120);
            changeSelectedMode();
            return;
        }

        // Ids 25 to 30 only select mode id - 25; for example, id 27 selects mode 2. Nothing else
        // opens.
        if ((int)id >= 25 && (int)id <= 30)
        {
            gameMode = (GameMode)((int)id - 25);
            changeSelectedMode();
            return;
        }

        switch (id)
        {
            // Back from the picker leaves the scene through scene 1. From any other view it
            // returns to the picker, and because progress lives in GameData, a later visit resumes
            // the bracket.
            case ButtonID.BTN_UICHOOSEMODE_BACK:
                if (currentWidget == widgetChooseMode)
                {
                    Platform.closeFeatureView();
                    SceneController.loadNextScene(1);
                }
                else if (currentWidget == widgetChooseTeam)
                {
                    show_choosemode();
                }
                else if (currentWidget == widgetFinals)
                {
                    show_choosemode();
                }
                else if (currentWidget == widgetPlayOffs)
                {
                    show_choosemode();
                }
                else if (currentWidget == widgetSeason)
                {
                    show_choosemode();
                }
                else if (currentWidget == widgetWorldCup)
                {
                    show_choosemode();
                }
                break;

            case ButtonID.BTN_UICHOOSEMODE_NEXT:
                if (currentWidget == widgetChooseTeam)
                { 
                    // Seeds a new run. The user's slot is random in 0 to 7, since Range excludes
                    // 8. The front card's team takes that slot, and the seven opponents from
                    // GameHelper fill the other slots in order, skipping the user's. Example with
                    // user slot 3: slots 0-2 take opponents 0-2, and slots 4-7 take opponents 3-6.
                    switch (gameMode)
                    {
                        case GameMode.SHORTSEASON:
                            GameData.UserIndexInPlayOffs_KnockJ = Random.Range(0, 8);
                            // The chosen team is read from the card at index[0], because turns
                            // only rotate index and never the card array.
                            int shortSeasonTeam = cards_ChooseTeam[index[0]].indexInTeamData;
                            int[] shortSeasonTeams = GameHelper.getParaTeam_ShortSeason(shortSeasonTeam);//记录了8个队伍中去掉userTeam以后的7个对手队伍
                            int numHarder = 0;
                            int numEasier = 0;
                            for (int i = 0; i < 8; i++)
                            {
                                //确定哪个队是用户队伍，然后用userIndex标记其在8队伍中的位置
                                if (i == GameData.UserIndexInPlayOffs_KnockJ)
                                {
                                    GameData.PlayOffsTeam_KnockJ[i] = shortSeasonTeam;
                                }
                                //将7个对手队伍分布在8队中剩余的7个位置
                                else if (i > GameData.UserIndexInPlayOffs_KnockJ)
                                {
                                    GameData.PlayOffsTeam_KnockJ[i] = shortSeasonTeams[i - 1];
                                }
                                else if (i < GameData.UserIndexInPlayOffs_KnockJ)
                                {
                                    GameData.PlayOffsTeam_KnockJ[i] = shortSeasonTeams[i];
                                }
                                //选择对手级别
                                if (i != GameData.UserIndexInPlayOffs_KnockJ)
                                {
                                    // Short-season opponents roll levels 1 to 5; levelTemp is the
                                    // user team's level capped at 5. Rolls at or below levelTemp
                                    // count as easier and the rest as harder. Once more than four
                                    // of one kind appear, that opponent is re-rolled into
                                    // levelTemp to 5 or into 1 to levelTemp. Example, team level
                                    // 3: levels 1-3 are easier, and the fifth easier roll becomes
                                    // 3, 4 or 5. Re-rolls do not change the counters.
                                    GameData.PlayOffsLevel_KnockJ[i] = Random.Range(1, 6);
                                    int levelTemp = GameData.TeamLevel[shortSeasonTeam] >= 5 ? 5 : GameData.TeamLevel[shortSeasonTeam];
                                    if (GameData.PlayOffsLevel_KnockJ[i] <= levelTemp)
                                    {
                                        numEasier++;
                                        if (numEasier > 4)
                                        {
                                            GameData.PlayOffsLevel_KnockJ[i] = Random.Range(levelTemp, 6);
                                        }
                                    }
                                    else
                                    {
                                        numHarder++;
                                        if (numHarder > 4)
                                        {
                                            GameData.PlayOffsLevel_KnockJ[i] = Random.Range(1, levelTemp + 1);
                                        }
                                    }
                                }
                            }

                            //标记玩过的model
                            GameData.IsModeChooseTeam[(int)gameMode] = true;
                            // With the team marked as chosen, OnClickCost resumes this bracket on
                            // later visits; show_season then works out the first opponent.
                            show_season(true);
                            break;
                        case GameMode.LONGSEASON:
                            GameData.UserIndexInPlayOffs_KnockS = Random.Range(0, 8);
                            int longSeasonTeam = cards_ChooseTeam[index[0]].indexInTeamData;
                            int[] longSeasonTeams = GameHelper.getParaTeam_LongSeason(longSeasonTeam);
                            int numHarder1 = 0;
                            int numEasier1 = 0;
                            for (int i = 0; i < 8; i++)
                            {
                                //确定哪个队是用户队伍，然后用userIndex标记其在8队伍中的位置
                                if (i == GameData.UserIndexInPlayOffs_KnockS)
                                {
                                    GameData.PlayOffsTeam_KnockS[i] = longSeasonTeam;
                                }
                                //将7个对手队伍分布在8队中剩余的7个位置
                                else if (i > GameData.UserIndexInPlayOffs_KnockS)
                                {
                                    GameData.PlayOffsTeam_KnockS[i] = longSeasonTeams[i - 1];
                                }
                                else if (i < GameData.UserIndexInPlayOffs_KnockS)
                                {
                                    GameData.PlayOffsTeam_KnockS[i] = longSeasonTeams[i];
                                }
                                //选择对手级别
                                if (i != GameData.UserIndexInPlayOffs_KnockS)
                                {
                                    // Long-season opponents first roll 3 to 6; levelTemp and both
                                    // re-roll ranges are the same as in the short season.
                                    GameData.PlayOffsLevel_KnockS[i] = Random.Range(3, 7);
                                    int levelTemp = GameData.TeamLevel[longSeasonTeam] >= 5 ? 5 : GameData.TeamLevel[longSeasonTeam];
                                    if (GameData.PlayOffsLevel_KnockS[i] <= levelTemp)
                                    {
                                        numEasier1++;
                                        if (numEasier1 > 4)
                                        {
                                            GameData.PlayOffsLevel_KnockS[i] = Random.Range(levelTemp, 6);
                                        }
                                    }
                                    else
                                    {
                                        numHarder1++;
                                        if (numHarder1 > 4)
                                        {
                                            GameData.PlayOffsLevel_KnockS[i] = Random.Range(1, levelTemp + 1);
                                        }
                                    }
                                }
                            }

                            //标记玩过的model
                            GameData.IsModeChooseTeam[(int)gameMode] = true;
                            show_season(false);
                            break;
                        case GameMode.EASTCUP:
                            GameData.UserIndexInPlayOffs_East = Random.Range(0, 8);
                            int eastCupTeam = cards_ChooseTeam[index[0]].indexInTeamData;
                            int[] eastCupTeams = GameHelper.getParaTeam_PlayOffs(true, eastCupTeam);
                            int numHarder2 = 0;
                            int numEasier2 = 0;
                            for (int i = 0; i < 8; i++)
                            {
                                //确定哪个队是用户队伍，然后用userIndex标记其在8队伍中的位置
                                if (i == GameData.UserIndexInPlayOffs_East)
                                {
                                    GameData.PlayOffsTeam_East[i] = eastCupTeam;
                                }
                                //将7个对手队伍分布在8队中剩余的7个位置
                                else if (i > GameData.UserIndexInPlayOffs_East)
                                {
                                    GameData.PlayOffsTeam_East[i] = eastCupTeams[i - 1];
                                }
                                else if (i < GameData.UserIndexInPlayOffs_East)
                                {
                                    GameData.PlayOffsTeam_East[i] = eastCupTeams[i];
                                }
                                //选择对手级别
                                if (i != GameData.UserIndexInPlayOffs_East)
                                {
                                    // Cup opponents are levels 5 to 8. levelTemp is clamped to
                                    // that band, and the limits are 2 easier and 5 harder
                                    // opponents before re-rolling.
                                    GameData.PlayOffsLevel_East[i] = Random.Range(5, 9);
                                    // Example: a level 3 team gives levelTemp 5, so only a roll of
                                    // 5 counts as easier, and from the third such roll on, the
                                    // level is re-rolled into 5 to 8.
                                    int levelTemp = GameData.TeamLevel[eastCupTeam] >= 8 ? 8 : GameData.TeamLevel[eastCupTeam];
                                    levelTemp = levelTemp < 5 ? 5 : levelTemp;
                                    if (GameData.PlayOffsLevel_East[i] <= levelTemp)
                                    {
                                        numEasier2++;
                                        if (numEasier2 > 2)
                                        {
                                            GameData.PlayOffsLevel_East[i] = Random.Range(levelTemp, 9);
                                        }
                                    }
                                    else
                                    {
                                        numHarder2++;
                                        if (numHarder2 > 5)
                                        {
                                            GameData.PlayOffsLevel_East[i] = Random.Range(5, levelTemp + 1);
                                        }
                                    }
                                }
                            }

                            //标记玩过的model
                            GameData.IsModeChooseTeam[(int)gameMode] = true;
                            show_playoffs(true);
                            break;
                        case GameMode.WESTCUP:
                            GameData.UserIndexInPlayOffs_West = Random.Range(0, 8);
                            int westCupTeam = cards_ChooseTeam[index[0]].indexInTeamData;
                            int[] westCupTeams = GameHelper.getParaTeam_PlayOffs(false, westCupTeam);
                            int numHarder3 = 0;
                            int numEasier3 = 0;
                            for (int i = 0; i < 8; i++)
                            {
                                //确定哪个队是用户队伍，然后用userIndex标记其在8队伍中的位置
                                if (i == GameData.UserIndexInPlayOffs_West)
                                {
                                    GameData.PlayOffsTeam_West[i] = westCupTeam;
                                }
                                //将7个对手队伍分布在8队中剩余的7个位置
                                else if (i > GameData.UserIndexInPlayOffs_West)
                                {
                                    GameData.PlayOffsTeam_West[i] = westCupTeams[i - 1];
                                }
                                else if (i < GameData.UserIndexInPlayOffs_West)
                                {
                                    GameData.PlayOffsTeam_West[i] = westCupTeams[i];
                                }
                                //选择对手级别
                                if (i != GameData.UserIndexInPlayOffs_West)
                                {
                                    // Same level rule as the East cup, applied to the West arrays.
                                    GameData.PlayOffsLevel_West[i] = Random.Range(5, 9);
                                    int levelTemp = GameData.TeamLevel[westCupTeam] >= 8 ? 8 : GameData.TeamLevel[westCupTeam];
                                    levelTemp = levelTemp < 5 ? 5 : levelTemp;
                                    if (GameData.PlayOffsLevel_West[i] <= levelTemp)
                                    {
                                        numEasier3++;
                                        if (numEasier3 > 2)
                                        {
                                            GameData.PlayOffsLevel_West[i] = Random.Range(levelTemp, 9);
                                        }
                                    }
                                    else
                                    {
                                        numHarder3++;
                                        if (numHarder3 > 5)
                                        {
                                            GameData.PlayOffsLevel_West[i] = Random.Range(5, levelTemp + 1);
                                        }
                                    }
                                }
                            }

                            //标记玩过的model
                            GameData.IsModeChooseTeam[(int)gameMode] = true;
                            show_playoffs(false);
                            break;
                        case GameMode.FINALS:
                            // The finals use no bracket: slot 0 is the user's front-card team and
                            // slot 1 an opponent from GameHelper. The opponent is level 9 when
                            // MathHelper.isInPercent(85) returns true, and 10 otherwise.
                            GameData.FinalsTeam[0] = cards_ChooseTeam[index[0]].indexInTeamData;
                            GameData.FinalsTeam[1] = GameHelper.getParaTeam_Finals(GameData.FinalsTeam[0]);

                            if (MathHelper.isInPercent(85))
                            {
                                GameData.FinalsTeam_Level[1] = 9;
                            }
                            else
                            {
                                GameData.FinalsTeam_Level[1] = 10;
                            }

                            //标记玩过的model
                            GameData.IsModeChooseTeam[(int)gameMode] = true;
                            show_Finals();
                            break;
                        case GameMode.WORLDCUP:
                            // Seeded like the other brackets, but the opponent list from
                            // getParaTeam_WorldCup does not take the user's team, and every
                            // opponent level is 9 or 10 from Range(9, 11).
                            GameData.UserIndexInWorldCup = Random.Range(0, 8);
                            int worldCupTeam = cards_ChooseTeam[index[0]].indexInTeamData;
                            int[] worldCupTeams = GameHelper.getParaTeam_WorldCup();
                            for (int i = 0; i < 8; i++)
                            {
                                //确定哪个队是用户队伍，然后用userIndex标记其在8队伍中的位置
                                if (i == GameData.UserIndexInWorldCup)
                                {
                                    GameData.WorldCupTeam[i] = worldCupTeam;
                                }
                                //将7个对手队伍分布在8队中剩余的7个位置
                                else if (i > GameData.UserIndexInWorldCup)
                                {
                                    GameData.WorldCupTeam[i] = worldCupTeams[i - 1];
                                }
                                else if (i < GameData.UserIndexInWorldCup)
                                {
                                    GameData.WorldCupTeam[i] = worldCupTeams[i];
                                }
                                //选择对手级别
                                if (i != GameData.UserIndexInWorldCup)
                                {
                                    GameData.WorldCupLevel[i] = Random.Range(9, 11);
                                }
                            }
                            //标记玩过的model
                            GameData.IsModeChooseTeam[(int)gameMode] = true;
                            show_WorldCup();
                            break;
                    }
                }
                else if (currentWidget == widgetSeason)
                {
                    // The season view already placed the match in UIChooseTeam when it opened, so
                    // NEXT only loads scene 3.
                    SceneController.loadNextScene(3);
                }
                else if (currentWidget == widgetPlayOffs)
                {
                    if (gameMode == GameMode.EASTCUP)
                    {
                        // Same opponent search as in show_season, with the cup thresholds. Below 2
                        // wins it is the pair-mate. At 2 or 3 wins it is the first other slot in
                        // the user's half with at least 2. At 4 or more it is the first slot in
                        // the other half with at least 4. Example: user slot 6 with 0 wins meets
                        // slot 7.
                        int index = 0;
                        if (GameData.PlayOffsResult_East[GameData.UserIndexInPlayOffs_East] < 2)
                        {
                            if (GameData.UserIndexInPlayOffs_East % 2 == 0)
                            {
                                index = GameData.UserIndexInPlayOffs_East + 1;
                            }
                            else
                            {
                                index = GameData.UserIndexInPlayOffs_East - 1;
                            }
                        }
                        else if (GameData.PlayOffsResult_East[GameData.UserIndexInPlayOffs_East] >= 2 && GameData.PlayOffsResult_East[GameData.UserIndexInPlayOffs_East] < 4)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                if (i / 4 == GameData.UserIndexInPlayOffs_East / 4 && GameData.PlayOffsResult_East[i] >= 2 && i != GameData.UserIndexInPlayOffs_East)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        else if (GameData.PlayOffsResult_East[GameData.UserIndexInPlayOffs_East] >= 4)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                if (i / 4 != GameData.UserIndexInPlayOffs_East / 4 && GameData.PlayOffsResult_East[i] >= 4)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        UIChooseTeam.indexInTeamData_Com = GameData.PlayOffsTeam_East[index];
                        UIChooseTeam.comLevel = GameData.PlayOffsLevel_East[index];
                        UIChooseTeam.indexInTeamData_User = GameData.PlayOffsTeam_East[GameData.UserIndexInPlayOffs_East];
                    }
                    else if (gameMode == GameMode.WESTCUP)
                    {
                        // Mirror of the East search on the West arrays.
                        int index = 0;
                        if (GameData.PlayOffsResult_West[GameData.UserIndexInPlayOffs_West] < 2)
                        {
                            if (GameData.UserIndexInPlayOffs_West % 2 == 0)
                            {
                                index = GameData.UserIndexInPlayOffs_West + 1;
                            }
                            else
                            {
                                index = GameData.UserIndexInPlayOffs_West - 1;
                            }
                        }
                        else if (GameData.PlayOffsResult_West[GameData.UserIndexInPlayOffs_West] >= 2 && GameData.PlayOffsResult_West[GameData.UserIndexInPlayOffs_West] < 4)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                if (i / 4 == GameData.UserIndexInPlayOffs_West / 4 && GameData.PlayOffsResult_West[i] >= 2 && i != GameData.UserIndexInPlayOffs_West)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        else if (GameData.PlayOffsResult_West[GameData.UserIndexInPlayOffs_West] >= 4)
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                if (i / 4 != GameData.UserIndexInPlayOffs_West / 4 && GameData.PlayOffsResult_West[i] >= 4)
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                        UIChooseTeam.indexInTeamData_Com = GameData.PlayOffsTeam_West[index];
                        UIChooseTeam.comLevel = GameData.PlayOffsLevel_West[index];
                        UIChooseTeam.indexInTeamData_User = GameData.PlayOffsTeam_West[GameData.UserIndexInPlayOffs_West];
                    }
                    SceneController.loadNextScene(3);
                }
                else if (currentWidget == widgetFinals)
                {
                    // A finals match is always slot 0 (the user) against slot 1 at the opponent
                    // level stored when the final was created.
                    UIChooseTeam.indexInTeamData_User = GameData.FinalsTeam[0];
                    UIChooseTeam.indexInTeamData_Com = GameData.FinalsTeam[1];
                    UIChooseTeam.comLevel = GameData.FinalsTeam_Level[1];
                    SceneController.loadNextScene(3);
                }
                else if (currentWidget == widgetWorldCup)
                {
                    // Same search with three wins per round. Below 3 it is the pair-mate. At 3 to
                    // 5 it is the first other slot in the user's half with at least 3. At 6 or
                    // more it is the first slot in the other half with at least 6.
                    int index = 0;
                    if (GameData.WorldCupResult[GameData.UserIndexInWorldCup] < 3)
                    {
                        if (GameData.UserIndexInWorldCup % 2 == 0)
                        {
                            index = GameData.UserIndexInWorldCup + 1;
                        }
                        else
                        {
                            index = GameData.UserIndexInWorldCup - 1;
                        }
                    }
                    else if (GameData.WorldCupResult[GameData.UserIndexInWorldCup] >= 3 && GameData.WorldCupResult[GameData.UserIndexInWorldCup] < 6)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (i / 4 == GameData.UserIndexInWorldCup / 4 && GameData.WorldCupResult[i] >= 3 && i != GameData.UserIndexInWorldCup)
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                    else if (GameData.WorldCupResult[GameData.UserIndexInWorldCup] >= 6)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if (i / 4 != GameData.UserIndexInWorldCup / 4 && GameData.WorldCupResult[i] >= 6)
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                    UIChooseTeam.indexInTeamData_Com = GameData.WorldCupTeam[index];
                    UIChooseTeam.comLevel = GameData.WorldCupLevel[index];
                    UIChooseTeam.indexInTeamData_User = GameData.WorldCupTeam[GameData.UserIndexInWorldCup];
                    SceneController.loadNextScene(3);
                }
                else if (currentWidget == widgetChooseMode)
                {
                    // From the picker, NEXT acts like the selected mode's cost button without
                    // changing the selection.
                    OnClickCost();
                }
                break;


            case ButtonID.BTN_UICHOOSEMODE_SHORT_COST:
                // Each cost button selects its mode before OnClickCost, so the unlock check and
                // the view switch use that mode. changeSelectedMode then rescales the mode art,
                // even when OnClickCost has already moved to another view.
                gameMode = GameMode.SHORTSEASON;
                OnClickCost();
                changeSelectedMode();
                break;

            case ButtonID.BTN_UICHOOSEMODE_LONG_COST:
                gameMode = GameMode.LONGSEASON;
                OnClickCost();
                changeSelectedMode();
                break;

            case ButtonID.BTN_UICHOOSEMODE_EAST_COST:
                gameMode = GameMode.EASTCUP;
                OnClickCost();
                changeSelectedMode();
                break;

            case ButtonID.BTN_UICHOOSEMODE_WEST_COST:
                gameMode = GameMode.WESTCUP;
                OnClickCost();
                changeSelectedMode();
                break;

            case ButtonID.BTN_UICHOOSEMODE_FINAL_COST:
                gameMode = GameMode.FINALS;
                OnClickCost();
                changeSelectedMode();
                break;

            case ButtonID.BTN_UICHOOSEMODE_WORLD_COST:
                gameMode = GameMode.WORLDCUP;
                OnClickCost();
                changeSelectedMode();
                break;

            case ButtonID.BTN_UICHOOSEMODE_SELECTTEAM_LEFF:
                // Both arrows flip the location between the two values, so left and right do the
                // same thing.
                changeLocation();
                break;
            case ButtonID.BTN_UICHOOSEMODE_SELECTTEAM_RIGHT:
                changeLocation();
                break;
            case ButtonID.BTN_UICHOOSEMODE_RESET:
                // The reset prompt names the current mode's league; the data is cleared only when
                // Yes reaches OnClickDialogYes.
                show_dialog("RESET", Global.str_dialog_resetSeason + Global.str_leagueName[(int)gameMode] + ". All this league process will be deleted.", true,false,false);
                break;

            case ButtonID.BTN_DIALOG_NO:
                dialog.close();
                break;

            case ButtonID.BTN_DIALOG_YES:
                // The flags saved when the dialog opened tell OnClickDialogYes which kind of Yes
                // this is.
                OnClickDialogYes(isDialogForReset, isDialogForUnlock,isDialogForWin);
                break;

            default:
                // Any id not handled above is logged and otherwise ignored.
                LogUtils.Error("not find id: " + id);
                break;
        }
    }

    
    /// <summary>
    /// Routes a mode press. A locked mode opens the unlock dialog, whose text is taken from
    /// str_dialog_costToUnlock at one below the mode index. An unlocked mode with a seeded run
    /// reopens its bracket view. Otherwise the team picker opens for a new run.
    /// </summary>
    void OnClickCost()
    {
        if (!GameData.IsUnLockMode[(int)gameMode])
        {
            show_dialog("INFO", Global.str_dialog_costToUnlock[(int)gameMode - 1], false, true, false);

        }
        else
        {
            if (GameData.IsModeChooseTeam[(int)gameMode])
            {
                if (gameMode == GameMode.SHORTSEASON || gameMode == GameMode.LONGSEASON)
                {
                    show_season(gameMode == GameMode.SHORTSEASON);
                }
                else if (gameMode == GameMode.EASTCUP || gameMode == GameMode.WESTCUP)
                {
                    show_playoffs(gameMode == GameMode.EASTCUP);
                }
                else if (gameMode == GameMode.FINALS)
                {
                    show_Finals();
                }
                else if (gameMode == GameMode.WORLDCUP)
                {
                    show_WorldCup();
                }
            }
            else
            {
                show_chooseteam();
            }
        }
    }

    /// <summary>
    /// Handles Yes in three ways, checked in order: reset, unlock, then result. The reset branch
    /// clears the mode's data and returns to the picker without calling GameData.save. Any Yes that
    /// is neither reset nor unlock comes from the result dialog: a win unlocks the next mode and
    /// pays gems, and in both outcomes the mode's data is cleared and saved before the picker is
    /// shown.
    /// </summary>
    void OnClickDialogYes(bool isReset, bool isUnlockMode,bool isWin)
    {
        if (isReset)
        {
            switch (gameMode)
            {
                case GameMode.SHORTSEASON:
                    reset_season(true);
                    break;

                case GameMode.LONGSEASON:
                    reset_season(false);
                    break;

                case GameMode.EASTCUP:
                    reset_playoffs(true);
                    break;
                case GameMode.WESTCUP:
                    reset_playoffs(false);
                    break;

                case GameMode.FINALS:
                    reset_finals();
                    break;

                case GameMode.WORLDCUP:
                    reset_worldcup();
                    break;
            }
            show_choosemode();
        }
        else if (isDialogForUnlock)
        {
            // When UICoinGroup.cost returns true, the mode is unlocked and saved, the grey state
            // is redrawn, the dialog closes and the button switches to PLAY. When it returns
            // false, the gem shop type is set and scene 7 loads, leaving the dialog as it is.
            if (Instance<UICoinGroup>.instance.cost(Global.cost_unlockMode[(int)gameMode], CoinType.GEM))
            {
                GameData.IsUnLockMode[(int)gameMode] = true;
                GameData.save();
                Platform.flurryEventUnlockLeague((int)gameMode);
                init_Gray();
                dialog.close();
                if (GameData.IsUnLockMode[(int)gameMode])
                {
                    labelModeInfo[(int)gameMode].text = "PLAY";
                    btnModeCost[(int)gameMode].normalSprite = "sprite_btn_bg2";
                }
                Platform.flurryCostGemUnlockMode();
            }
            else
            {
                Platform.closeFeatureView();
                UIShop.willShowShopType = ShopType.GEMS;
                SceneController.loadNextScene(7);
            }
        }
        else
        {
            if (isWin)
            {

                // Modes unlock in enum order: winning mode m unlocks m + 1 if it is still locked.
                // The world cup is treated as last and unlocks nothing.
                if (gameMode != GameMode.WORLDCUP && GameData.IsUnLockMode[(int)gameMode + 1] == false)
                {
                    GameData.IsUnLockMode[(int)gameMode + 1] = true;
                    Platform.flurryEventUnlockLeague((int)gameMode + 1);
                }
                Platform.flurryEventWinLeagueCount((int)gameMode);

                // Scrolls the mode panel so the won mode is centred before the reward animation
                // starts from its badge.
                toCenter(gameMode);
                // Gem reward: 3 for the short season, 5 for the long season, 10 for the world cup
                // and 8 for any other mode. The same table is rebuilt below for the label, so the
                // two must change together.
                int reward = 8;
                if (gameMode == GameMode.SHORTSEASON)
                {
                    reward = 3;
                }
                if (gameMode == GameMode.LONGSEASON)
                {
                    reward = 5;
                }
                else if (gameMode == GameMode.WORLDCUP)
                {
                    reward = 10;
                }
                Instance<UICoinGroup>.instance.reward(reward, CoinType.GEM);
                // The reward animation starts at the won mode's cup-badge position, under the
                // dialog's parent transform.
                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.GEM, spriteCupCount[(int)gameMode].transform.localPosition, 5, dialog.transform.parent);
            }

            // The run is reset whether it was won or lost, so the next visit to this mode starts
            // at team selection.
            switch (gameMode)
            {
                case GameMode.SHORTSEASON:
                    reset_season(true);
                    break;

                case GameMode.LONGSEASON:
                    reset_season(false);
                    break;

                case GameMode.EASTCUP:
                    reset_playoffs(true);
                    break;
                case GameMode.WESTCUP:
                    reset_playoffs(false);
                    break;

                case GameMode.FINALS:
                    reset_finals();
                    break;

                case GameMode.WORLDCUP:
                    reset_worldcup();
                    break;
            }
            GameData.save();
            
            // show_choosemode runs init_choosemode, which hides LabelWinLeagueReward and redraws
            // cup counts, so the reward label has to be set up after this call.
            show_choosemode();
            if (isWin)
            {
                LabelWinLeagueReward.gameObject.SetActiveRecursively(true);
                int reward = 8;
                if (gameMode == GameMode.SHORTSEASON)
                {
                    reward = 3;
                }
                else if (gameMode == GameMode.LONGSEASON)
                {
                    reward = 5;
                }
                else if (gameMode == GameMode.WORLDCUP)
                {
                    reward = 10;
                }
                LabelWinLeagueReward.text = "+" + reward;
                // The label is moved under the won mode's cup badge. It rises 20 units over 1
                // second starting at 0.3 s, and fades out over 0.8 s starting at 0.7 s, so it is
                // gone by about 1.5 s.
                LabelWinLeagueReward.transform.parent = spriteCupCount[(int)gameMode].transform;
                LabelWinLeagueReward.transform.localPosition = new Vector3(20, 0, 0);
                TweenPosition tpos = LabelWinLeagueReward.GetComponent<TweenPosition>();
                tpos.enabled = true;
                tpos.from = new Vector3(20, 0, 0);
                tpos.to = new Vector3(20, 20, 0);
                tpos.delay = 0.3f;
                tpos.duration = 1;
                tpos.ResetToBeginning();
                tpos.PlayForward();

                TweenAlpha talpha = LabelWinLeagueReward.GetComponent<TweenAlpha>();
                talpha.delay = 0.7f;
                talpha.enabled = true;
                talpha.from = 1;
                talpha.to = 0;
                talpha.duration = 0.8f;
                talpha.ResetToBeginning();
                talpha.PlayForward();
            }
                        
        }
    }

    private void toCenter(GameMode mode)
    {
        // The panel offset that centres a mode is the negated position of its art in panel space.
        // On an axis the scroll view cannot move along, the current panel position is kept.
        // SpringPanel.Begin then eases the panel there with strength 50.
        Vector3 center = -panel_mode.cachedTransform.InverseTransformPoint(textureModes[(int)mode].transform.position);
        if (!scrollview_mode.canMoveHorizontally) center.x = panel_mode.cachedTransform.localPosition.x;
        if (!scrollview_mode.canMoveVertically) center.y = panel_mode.cachedTransform.localPosition.y;

        SpringPanel.Begin(panel_mode.cachedGameObject, center, 50);
    }

    private void changeLocation()
    {
        // Cup modes are tied to one conference, so their location never changes. For other modes
        // the label flips between the two values and the carousel reloads from the other team
        // list.
        if (gameMode == GameMode.WESTCUP || gameMode == GameMode.EASTCUP)
        {
            return;
        }
        if (labelLocation.text == Global.str_location[0])
        {
            labelLocation.text = Global.str_location[1];
        }
        else
        {
            labelLocation.text = Global.str_location[0];
        }

        initCards();
    }
}
