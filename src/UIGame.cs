/*
 * Runs the in-match interface of a basketball game. One of five panels (playing, pause, quarter
 * end, game over, reward) is current at a time, and each show_ method switches panels and adjusts
 * Time.timeScale, music and platform views. The Court singleton supplies scores, team names, logos
 * and per-type stat counts, which fill labels, tweened banners, the 3-2-1 countdown and the
 * change-of-ends animation. At game over the final stats become saved achievement totals, a
 * bracket update for the current mode, and coin and gem rewards. Button presses and keys all go
 * through handleClick, which respects lock flags set by the countdown and tutorial steps;
 * OutUIGame saves and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Other code reaches this panel through Instance&lt;UIGame&gt;.instance, and the tutorial-hand
/// methods below use that path on themselves. Every panel, label and tween field must be wired in
/// the scene, because no method here checks them for null before use.
/// </summary>
public class UIGame : Instance<UIGame>
{

    /// <summary>
    /// The five panels swapped by the show_ methods. Each method turns on its own panel and turns
    /// off the ones that could have been visible before it.
    /// </summary>
    public UIWidget widgetPause;
    public UIWidget widgetPlaying;
    public UIWidget widgetGameOver;
    public UIWidget widgetReward;
    public UIWidget widgetQuarterEnd;
    /// <summary>
    /// widgetBg is only ever switched on, by show_gameover, and never switched off in this class.
    /// </summary>
    public UIWidget widgetBg;
    /// <summary>
    /// Shown by show_pause and hidden by show_gameover and show_reward, which leave only the
    /// right-hand footer button labelled Next.
    /// </summary>
    public GameObject ojLeftBtn;

    /// <summary>
    /// Indexed by panel: 0 for pause, 1 for game over and 2 for reward, so at least three textures
    /// are needed.
    /// </summary>
    public Texture[] textureTitles;
    public UITexture textureTitle;

    public UILabel labelName_User_Event;
    public UILabel labelName_Com_Event;

    public UILabel labelEvent_User;
    public UILabel labelEvent_Com;

    public UILabel labelNum_User;
    public UILabel labelNum_Com;

    public UITexture textureLogo_User_Event;
    public UITexture textureLogo_Com_Event;

    public UISprite spriteCountDown;
    /// <summary>
    /// Set by show_countdown and cleared only at the end of jumpball. While it is true,
    /// show_countdown returns at once and show_playing leaves the countdown sprite visible.
    /// </summary>
    public bool isCountingDown;

    public MyJoystick joystick;

    public UILabel labelTutorial;
    public UISprite spriteTutorialBg;
    public UITexture spriteTutorialHand;

    /// <summary>
    /// The score labels above the pause panel's Data and State tabs. init_gameover hides the Data
    /// pair because the game-over panel has its own score labels.
    /// </summary>
    public UILabel labeScoreUser_Data;
    public UILabel labeScoreCom_Data;
    public UILabel labeScoreUser_State;
    public UILabel labeScoreCom_State;
    /// <summary>
    /// One label for each PauseDataType value from 0 to 7. init_pause and init_gameover fill
    /// indexes 0..7, so both arrays need at least eight entries.
    /// </summary>
    public UILabel[] labelDataUser;
    public UILabel[] labelDataCom;
    public UILabel labelBtnNext;
    public UILabel labelBtnBack;
    public UILabel labelQuarter;
    public UILabel labelTime;
    /// <summary>
    /// Three stars and three quest texts for level mode, filled by the Quest tab case in
    /// handleClick.
    /// </summary>
    public UISprite[] spriteQuestStars;
    public UILabel[] labelQuest;
    public GameObject ojQuest;
    public GameObject ojData;
    public GameObject ojState;

    public UIButton btnState;
    public UIButton btnData;
    public UIButton btnQuest;
    public UILabel labelData;
    public UILabel labelState;
    public UILabel labelBtnQuest;

    public UILabel labelQuarter_QuarterEnd;
    public UILabel labelName_User_QuarterEnd;
    public UILabel labelName_Com_QuarterEnd;
    public UILabel labelScore_User_QuarterEnd;
    public UILabel labelScore_Com_QuarterEnd;
    public UITexture textureLogo_User_QuarterEnd;
    public UITexture textureLogo_Com_QuarterEnd;
    public UISprite spriteStar_QuarterEnd;
    public UISprite spriteLeftLine;
    public UISprite spriteRightLine;
    public UISprite spriteChangeEnds;

    public UICard card_user;
    public UICard card_com;
    public UITexture textureTitleBg;
    public UILabel labeScoreUser_GameOver;
    public UILabel labeScoreCom_GameOver;
    public UISprite spriteWinOrLose;

    /// <summary>
    /// Reward rows. init_reward hides seven of them and then fills them from the top, one row per
    /// reward earned, so each array needs seven entries.
    /// </summary>
    public UILabel[] labelAchievement;
    public UILabel[] labelStatus;
    public UILabel[] labelCount;
    public UILabel labelRewardGem;

    public UIDialog dialog;

    /// <summary>
    /// The panel now on screen. Every show_ method returns early when its panel is already current,
    /// and Update and handleClick branch on it. It stays null at start unless set in the scene, so
    /// Start's show_playing runs in full.
    /// </summary>
    public UIWidget currentWidget;

    /// <summary>
    /// Counts pause, quarter-end and game-over screens shown this match. A full-screen ad is
    /// requested on every even count: the first pause makes it 1 (no ad), and a following quarter
    /// end makes it 2 (ad if ready).
    /// </summary>
    int countOfFullSceen = 0;
    /// <summary>
    /// Becomes true the first time show_pause runs. show_gameover reads it to decide whether to
    /// switch the pause panel on and off once.
    /// </summary>
    bool isShowedPause = false;

    /// <summary>
    /// True while the S key is held on non-Android platforms. It is set even when the shoot lock
    /// blocks the click itself.
    /// </summary>
    public bool isPressingShoot = false;

    /// <summary>
    /// Input gates checked by handleClick for pause, shoot and pass. isLockJoystick is written
    /// alongside the others but is not read in this class.
    /// </summary>
    public bool isLockPauseBtn = false;
    public bool isLockShootBtn = false;
    public bool isLockPassBtn = false;
    public bool isLockJoystick = false;

    /// <summary>
    /// Switches to the playing panel first and then resets the per-match counters. Start runs once
    /// per instance, so these counters cover the whole match.
    /// </summary>
    void Start()
    {
        show_playing();
        isCountingDown = false;
        countOfFullSceen = 0;
        isShowedPause = false;
    }

    public void show_pause()
    {
        if (currentWidget == widgetPause)
        {
            return;
        }

        // Saves before any state changes, so data is written each time the pause panel opens,
        // whatever the player chooses next.
        GameData.save();

        currentWidget = widgetPause;
        // A time scale of 0 also stalls every WaitForSeconds coroutine here, such as the countdown
        // steps and the event-banner hide. They wait until show_playing sets the scale back to 1.
        Time.timeScale = 0;

        widgetPause.gameObject.SetActiveRecursively(true);
        widgetPlaying.gameObject.SetActiveRecursively(false);

        ojLeftBtn.gameObject.SetActiveRecursively(true);
        // The shared footer labels read Resume and Quit here. show_gameover and show_reward rename
        // the same right-hand label to Next.
        labelBtnNext.text = "Resume";
        labelBtnBack.text = "Quit";

        textureTitle.mainTexture = textureTitles[0];
        // Sizes the title widget to the chosen texture's own width and height, so each title keeps
        // its native pixel size.
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        init_pause();

        //前面播放暂停播放音乐,后面音效停止
        Instance<AudioController>.instance.play(AudioType.Music_ui);
        Instance<AudioController>.instance.stop(AudioType.Sound_audience_playing);

        // The feature view appears only in a real match, meaning the tutorial is finished or the
        // current tutorial step is the real-game step. show_gameover, show_event and init_reward
        // use the same test.
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            Platform.showFeatureView();
        }

        // The counter is shared with show_quaterend and show_gameover, so ads alternate across all
        // three screens rather than per screen.
        countOfFullSceen++;
        if (countOfFullSceen % 2 == 0 && Platform.isFullScreenReady())
        {
            Platform.showFullScreen(false);
        }

        isShowedPause = true;
    }

    /// <summary>
    /// Reached from the game-over panel's Next button and from EndTutorial. It swaps the game-over
    /// panel for the reward list and starts init_reward, which credits coins and gems and reveals
    /// the rows over time.
    /// </summary>
    public void show_reward()
    {
        if (currentWidget == widgetReward)
        {
            return;
        }

        currentWidget = widgetReward;
        labelBtnNext.text = "Next";

        widgetReward.gameObject.SetActiveRecursively(true);
        widgetGameOver.gameObject.SetActiveRecursively(false);

        // ojData is hidden because init_gameover moved it and showed it as the game-over stat
        // table.
        ojData.SetActiveRecursively(false);

        ojLeftBtn.gameObject.SetActiveRecursively(false);

        textureTitle.mainTexture = textureTitles[2];
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        // The coroutine waits on scaled time. Neither show_gameover nor this method changes
        // Time.timeScale, so the rows appear at whatever scale the match left.
        StartCoroutine(init_reward());

        //前面播放暂停播放音乐,后面音效停止
        Instance<AudioController>.instance.play(AudioType.Music_ui);
        Instance<AudioController>.instance.stop(AudioType.Sound_audience_playing);

        dialog.gameObject.SetActiveRecursively(false);

        Platform.closeFeatureView();
    }

    /// <summary>
    /// Called from Start and when resuming from pause. It restores time scale 1, hides every other
    /// panel, and refreshes the event banners from the court's current team names and logos.
    /// </summary>
    public void show_playing()
    {
        if (currentWidget == widgetPlaying)
        {
            return;
        }

        currentWidget = widgetPlaying;

        Time.timeScale = 1;

        widgetPlaying.gameObject.SetActiveRecursively(true);
        widgetPause.gameObject.SetActiveRecursively(false);
        widgetQuarterEnd.gameObject.SetActiveRecursively(false);
        widgetReward.gameObject.SetActiveRecursively(false);

        // The court's shot-percentage label is hidden on every return to play.
        Instance<Court>.instance.labelShootPerecnt.gameObject.SetActiveRecursively(false);

        // Both event banners start hidden. show_event turns on one side at a time.
        textureLogo_User_Event.transform.parent.gameObject.SetActiveRecursively(false);
        textureLogo_Com_Event.transform.parent.gameObject.SetActiveRecursively(false);

        labelName_Com_Event.text = Instance<Court>.instance.lableTeamComputerName.text;
        labelName_User_Event.text = Instance<Court>.instance.lableTeamUserName.text;
        textureLogo_User_Event.mainTexture = Instance<Court>.instance.textureTeamUserLogo.mainTexture;
        textureLogo_Com_Event.mainTexture = Instance<Court>.instance.textureTeamComLogo.mainTexture;
        textureLogo_User_Event.MakePixelPerfect();
        textureLogo_Com_Event.MakePixelPerfect();
        // MakePixelPerfect resets each logo to its texture's native size, and the 0.3 scale
        // applied afterwards shrinks logos of any source size by the same factor.
        textureLogo_User_Event.transform.localScale = Vector3.one * 0.3f;
        textureLogo_Com_Event.transform.localScale = Vector3.one * 0.3f;

        // If a countdown is running, for example when the player pauses during 3-2-1 and resumes,
        // the digit stays on screen.
        if (!isCountingDown)
        {
            spriteCountDown.gameObject.SetActiveRecursively(false);
        }

        // Tutorial hints are cleared each time play resumes. The tutorial show methods below turn
        // them back on when a step needs them.
        labelTutorial.gameObject.SetActiveRecursively(false);
        spriteTutorialHand.gameObject.SetActiveRecursively(false);

        spriteTutorialBg.gameObject.SetActiveRecursively(false);

        Instance<AudioController>.instance.stop(AudioType.Music_ui);
        Instance<AudioController>.instance.play(AudioType.Sound_audience_playing);

        Platform.closeFeatureView();
    }

    /// <summary>
    /// Shows the between-quarters banner without touching Time.timeScale. init_quarterend starts
    /// its tweens, and the shared counter decides whether a full-screen ad appears.
    /// </summary>
    public void show_quaterend()
    {
        if (currentWidget == widgetQuarterEnd)
        {
            return;
        }

        currentWidget = widgetQuarterEnd;

        widgetPlaying.gameObject.SetActiveRecursively(false);
        widgetQuarterEnd.gameObject.SetActiveRecursively(true);

        init_quarterend();

        countOfFullSceen++;
        if (countOfFullSceen % 2 == 0 && Platform.isFullScreenReady())
        {
            Platform.showFullScreen(false);
        }

        Instance<AudioController>.instance.play(AudioType.Music_ui);
        Instance<AudioController>.instance.stop(AudioType.Sound_audience_playing);
    }

    /// <summary>
    /// The current-widget check lets this run once per match. It builds the result panel and
    /// records the match in saved data: bracket progress, achievement totals and analytics events.
    /// </summary>
    public void show_gameover()
    {
        if (currentWidget == widgetGameOver)
        {
            return;
        }

        currentWidget = widgetGameOver;

        // When pause was never opened this match, its panel is switched on and straight off again.
        // This way every component under it has been activated once before the game-over panel is
        // built.
        if (!isShowedPause)
        {
            widgetPause.gameObject.SetActiveRecursively(true);
            widgetPause.gameObject.SetActiveRecursively(false);
        }

        widgetPlaying.gameObject.SetActiveRecursively(false);
        widgetQuarterEnd.gameObject.SetActiveRecursively(false);
        widgetBg.gameObject.SetActiveRecursively(true);
        widgetGameOver.gameObject.SetActiveRecursively(true);

        ojLeftBtn.gameObject.SetActiveRecursively(false);
        labelBtnNext.text = "Next";

        textureTitle.mainTexture = textureTitles[1];
        textureTitle.SetDimensions(textureTitle.mainTexture.width, textureTitle.mainTexture.height);

        // init_gameover fills the labels before handleGameOverLogic updates the saved bracket from
        // Court.isUserWin.
        init_gameover();

        handleGameOverLogic();

        Instance<AudioController>.instance.play(AudioType.Music_ui);

        // The win or lose jingle plays on top of the UI music started just before it.
        if (Court.isUserWin)
        {
            Instance<AudioController>.instance.play(AudioType.Sound_win);
        }
        else
        {
            Instance<AudioController>.instance.play(AudioType.Sound_lose);
        }

        Instance<AudioController>.instance.stop(AudioType.Sound_audience_playing);

        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            Platform.showFeatureView();
        }

        countOfFullSceen++;
        if (countOfFullSceen % 2 == 0 && Platform.isFullScreenReady())
        {
            Platform.showFullScreen(false);
        }

        // These lifetime achievement totals are added once a match, past the early return above.
        if (Court.isUserWin)
        {
            GameData.Achieve_Win++;
        }
        GameData.Achieve_Score += Instance<Court>.instance.teamUser.Score;
        GameData.Achieve_3Point += Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.THREEPOINTS];
        GameData.Achieve_Dunk += Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.SLAMDUNKS];
        GameData.Achieve_Pass += Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.PASSES];
        GameData.Achieve_Steal += Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.STEALS];
        GameData.Achieve_Block += Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.BLOCKS];

        // Analytics by mode, where the result code is 0 for a win and 1 for a loss. Every mode
        // other than quick play and level mode is reported as a league game together with its enum
        // value; level mode reports the selected level index.
        if (UIChooseMode.gameMode == GameMode.QUICKPLAY)
        {
            Platform.flurryEventQuickPlayResult(Court.isUserWin ? 0 : 1);
        }
        else if (UIChooseMode.gameMode != GameMode.LEVELMODE)
        {
            Platform.flurryEventLeaguePlayResult(Court.isUserWin ? 0 : 1);
            Platform.flurryEventPlayLeagueCount((int)UIChooseMode.gameMode);
        }
        else
        {
            if (Court.isUserWin)
            {
                Platform.flurryLevel_Win(UIChooseLevel.currentSelectLevel);
            }
            else
            {
                Platform.flurryLevel_Lose(UIChooseLevel.currentSelectLevel);
            }
        }
    }

    /// <summary>
    /// Slides a banner for a scoring event in from the user's (left) or the computer's (right) edge
    /// and schedules its slide-out. It is ignored unless the playing panel is current and the match
    /// is a real one, so tutorials and other panels show no banners.
    /// </summary>
    public void show_event(bool isUsers, int num, string strEvent)
    {
        if (currentWidget != widgetPlaying || !GameData.IsFinishTutorial && TutorialController.preTutorialType != TutorialType.Game_RealGame)
        {
            return;
        }

        if (isUsers)
        {
            textureLogo_User_Event.transform.parent.gameObject.SetActiveRecursively(true);
            labelNum_User.text = num.ToString();
            labelEvent_User.text = strEvent;


            // The tween sits on the logo's parent, which holds the logo, number and event text, so
            // the whole banner moves together.
            TweenPosition action1 = textureLogo_User_Event.transform.parent.GetComponent<TweenPosition>();
            action1.enabled = true;
            // x is scaled by MyScreen.factor. With factor 1 the user banner moves from x -500 to
            // -308 at y 90 over 0.3 s, and the computer banner mirrors this from +500 to +308.
            action1.from.Set(-500 * MyScreen.factor, 90, 0);
            action1.to.Set(-308 * MyScreen.factor, 90, 0);
            action1.duration = 0.3f;
            action1.ResetToBeginning();
            action1.PlayForward();
            // Clearing the finish callbacks after starting removes any hideEvent left from an
            // earlier slide-out, so the end of the slide-in does not hide the banner.
            action1.onFinished.Clear();

            // Each call starts its own hide coroutine. A coroutine still pending from an earlier
            // event on the same side runs its slide-out on its own schedule.
            StartCoroutine(play_hide_event(textureLogo_User_Event, -308, -500));
        }
        else
        {
            textureLogo_Com_Event.transform.parent.gameObject.SetActiveRecursively(true);
            labelNum_Com.text = num.ToString();
            labelEvent_Com.text = strEvent;

            TweenPosition action1 = textureLogo_Com_Event.transform.parent.GetComponent<TweenPosition>();
            action1.enabled = true;
            action1.from.Set(500 * MyScreen.factor, 90, 0);
            action1.to.Set(308 * MyScreen.factor, 90, 0);
            action1.duration = 0.3f;
            action1.ResetToBeginning();
            action1.PlayForward();
            action1.onFinished.Clear();

            StartCoroutine(play_hide_event(textureLogo_Com_Event, 308, 500));
        }
    }

    /// <summary>
    /// Waits 3 seconds of scaled time, which is longer in real time if the game is paused. It then
    /// tweens the banner's parent from fromX to toX, both multiplied by MyScreen.factor, and calls
    /// hideEvent when that tween ends.
    /// </summary>
    IEnumerator play_hide_event(UITexture texture, float fromX, float toX)
    {
        yield return new WaitForSeconds(3);

        TweenPosition action1 = texture.transform.parent.GetComponent<TweenPosition>();
        action1.enabled = true;
        action1.from.Set(fromX * MyScreen.factor, 90, 0);
        action1.to.Set(toX * MyScreen.factor, 90, 0);
        action1.duration = 0.3f;
        action1.ResetToBeginning();
        action1.PlayForward();
        action1.SetOnFinished(new EventDelegate.Callback(hideEvent));
    }

    /// <summary>
    /// Hides both banners whichever side finished, so a slide-out on one side also removes the
    /// other banner if it is still showing.
    /// </summary>
    void hideEvent()
    {
        textureLogo_Com_Event.transform.parent.gameObject.SetActiveRecursively(false);
        textureLogo_User_Event.transform.parent.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Starts the 3-2-1 countdown by showing "3" with a 0.5 s fade-in and a beep. The two
    /// coroutines that follow show "2" and "1", and the last fade's finish callback is jumpball. A
    /// second call while the countdown runs is ignored.
    /// </summary>
    public void show_countdown()
    {
        if (isCountingDown)
        {
            return;
        }

        isCountingDown = true;

        spriteCountDown.gameObject.SetActiveRecursively(true);
        spriteCountDown.spriteName = "sprite_game_count3";
        // Re-applying pixel-perfect after changing spriteName resizes the widget to the new
        // digit's sprite.
        spriteCountDown.MakePixelPerfect();

        TweenAlpha action1 = spriteCountDown.GetComponent<TweenAlpha>();
        action1.enabled = true;
        action1.from = 0;
        action1.to = 1;
        action1.duration = 0.5f;
        action1.ResetToBeginning();
        action1.PlayForward();
        // Clears any jumpball callback left on this tween by an earlier countdown, so only the "1"
        // step triggers the tip-off.
        action1.onFinished.Clear();

        StartCoroutine(changeCountDownSpriteTo2());

        Instance<AudioController>.instance.play(AudioType.Sound_countdown);
    }

    /// <summary>
    /// Shows "2" after one second of scaled time. The digit is then held back frame by frame until
    /// the court is in the playing or jump-ball state, so the countdown stalls in any other court
    /// state.
    /// </summary>
    IEnumerator changeCountDownSpriteTo2()
    {
        yield return new WaitForSeconds(1);

        while (!Instance<Court>.instance.isInState(CourtStatePlaying.getInstance()) &&
               !Instance<Court>.instance.isInState(CourtStateJumpBall.getInstance()))
        {
            // Yielding 0 resumes on the next frame, re-checking the court state each frame.
            yield return 0;
        }

        spriteCountDown.spriteName = "sprite_game_count2";
        spriteCountDown.MakePixelPerfect();

        TweenAlpha action1 = spriteCountDown.GetComponent<TweenAlpha>();
        action1.enabled = true;
        action1.from = 0;
        action1.to = 1;
        action1.duration = 0.5f;
        action1.ResetToBeginning();
        action1.PlayForward();
        action1.onFinished.Clear();

        StartCoroutine(changeCountDownSpriteTo1());

        Instance<AudioController>.instance.play(AudioType.Sound_countdown);
    }

    /// <summary>
    /// Shows "1" with the same wait and court-state gate as the "2" step, then hands off to
    /// jumpball.
    /// </summary>
    IEnumerator changeCountDownSpriteTo1()
    {
        yield return new WaitForSeconds(1);

        while (!Instance<Court>.instance.isInState(CourtStatePlaying.getInstance()) &&
               !Instance<Court>.instance.isInState(CourtStateJumpBall.getInstance()))
        {
            yield return 0;
        }

        spriteCountDown.spriteName = "sprite_game_count1";
        spriteCountDown.MakePixelPerfect();

        TweenAlpha action1 = spriteCountDown.GetComponent<TweenAlpha>();
        action1.enabled = true;
        action1.from = 0;
        action1.to = 1;
        action1.duration = 0.5f;
        action1.ResetToBeginning();
        action1.PlayForward();
        Instance<AudioController>.instance.play(AudioType.Sound_countdown);
        action1.onFinished.Clear();
        // jumpball runs when this fade ends, about 0.5 s after "1" appears.
        action1.SetOnFinished(new EventDelegate.Callback(jumpball));


    }

    /// <summary>
    /// Ends the countdown by hiding the digit. Only if the court is still in the jump-ball state
    /// does it start the tip-off on the referee, both teams and the ball, put the court into play
    /// and set the input locks.
    /// </summary>
    void jumpball()
    {
        spriteCountDown.gameObject.SetActiveRecursively(false);

        // Outside the jump-ball state the method stops here, so the locks, isCountingDown and the
        // tutorial stay as they were.
        if (!Instance<Court>.instance.isInState(CourtStateJumpBall.getInstance()))
        {
            return;
        }

        //开始jump ball
        Instance<Referee>.instance.do_jumpball();

        Instance<Court>.instance.teamUser.OnJumpBall();
        Instance<Court>.instance.teamComputer.OnJumpBall();

        Instance<Ball>.instance.do_jumpball();

        Instance<Court>.instance.do_playing();

        // After tip-off, pause and shoot are usable while pass and the joystick stay locked.
        isLockPauseBtn = false;
        isLockPassBtn = true;
        isLockShootBtn = false;
        isLockJoystick = true;

        isCountingDown = false;

        // Asks the court's tutorial object for the jump-ball step once the ball is in play and the
        // locks are set.
        Instance<Court>.instance.tutorial.do_tutorial(TutorialType.Game_JumpBall);
    }

    /// <summary>
    /// Fills the game-over panel with the final scores, the eight-row stat table for each team,
    /// both team cards, and a win or lose badge with a colored or gray title background.
    /// </summary>
    void init_gameover()
    {
        labeScoreUser_GameOver.text = Instance<Court>.instance.teamUser.Score.ToString();
        labeScoreCom_GameOver.text = Instance<Court>.instance.teamComputer.Score.ToString();
        for(int i = 0; i < 8; i ++)
        {
            // PauseDataType is cast from 0..7, so the enum needs those eight values in display
            // order.
            labelDataUser[i].text = Instance<Court>.instance.ui_getPauseData((PauseDataType)i, true);
            labelDataCom[i].text = Instance<Court>.instance.ui_getPauseData((PauseDataType)i, false);
        }
        ojData.SetActiveRecursively(true);
        ojState.SetActiveRecursively(false);
        // The stat table is shared with the pause panel. Here it is shown alone at y -50, with the
        // tab buttons and the pause score labels hidden; init_pause moves it back to the origin.
        ojData.transform.localPosition = MathHelper.setY(ojData.transform.localPosition, -50f);
        btnState.gameObject.SetActiveRecursively(false);
        btnData.gameObject.SetActiveRecursively(false);
        labeScoreUser_Data.gameObject.SetActiveRecursively(false);
        labeScoreCom_Data.gameObject.SetActiveRecursively(false);

        card_user.indexInTeamData = UIChooseTeam.indexInTeamData_User;
        card_user.refreshInfomation();

        card_com.indexInTeamData = UIChooseTeam.indexInTeamData_Com;
        // The opponent's card gets the level chosen on the team screen before it refreshes. The
        // user's card only has its team index set.
        card_com.changeLevel(UIChooseTeam.comLevel);
        card_com.refreshInfomation();

        if (Court.isUserWin)
        {
            // Shader.Find loads a shader by name and returns null if none is found. The gray
            // variant marks a loss on the title background.
            textureTitleBg.shader = Shader.Find("Unlit/Transparent Colored");
            spriteWinOrLose.spriteName = "sprite_gameover_win";
            spriteWinOrLose.MakePixelPerfect();
        }
        else
        {
            textureTitleBg.shader = Shader.Find("Unlit/Transparent Gray");
            spriteWinOrLose.spriteName = "sprite_gameover_lose";
            spriteWinOrLose.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Prepares the pause panel from the court's live state: scores on both tabs, the quarter
    /// caption, the clock text, both stat columns, and the tab layout for the current mode.
    /// </summary>
    void init_pause()
    {
        labeScoreUser_Data.text = Instance<Court>.instance.teamUser.Score.ToString();
        labeScoreCom_Data.text = Instance<Court>.instance.teamComputer.Score.ToString();
        labeScoreUser_State.text = Instance<Court>.instance.teamUser.Score.ToString();
        labeScoreCom_State.text = Instance<Court>.instance.teamComputer.Score.ToString();
        // quarter_num counts from 1. Values 1 to 4 index str_quarter_fullname at 0 to 3, so it
        // must be at least 1 here. From 5 upward the caption is "OT" plus OTCount; for example,
        // OTCount 2 gives "OT2".
        if (Instance<Court>.instance.quarter_num < 5)
        {
            labelQuarter.text = Global.str_quarter_fullname[Instance<Court>.instance.quarter_num - 1];
        }
        else
        {
            labelQuarter.text = "OT" + Instance<Court>.instance.OTCount;
        }
        labelTime.text = Instance<Court>.instance.labelQuarterTime.text;

        for (int i = 0; i < 8; i++)
        {
            labelDataUser[i].text = Instance<Court>.instance.ui_getPauseData((PauseDataType)i, true);
            labelDataCom[i].text = Instance<Court>.instance.ui_getPauseData((PauseDataType)i, false);
        }

        // The panel opens on the State tab each time, with the data table reset to the origin and
        // hidden and the quest list hidden. The selected tab uses sprite btn1 with black text, and
        // the others btn2 with white text.
        ojData.transform.localPosition = Vector3.zero;
        ojData.SetActiveRecursively(false);
        ojQuest.gameObject.SetActiveRecursively(false);
        ojState.SetActiveRecursively(true);
        btnState.normalSprite = "sprite_teammanage_btn1";
        btnData.normalSprite = "sprite_teammanage_btn2";
        btnQuest.normalSprite = "sprite_teammanage_btn2";
        labelData.color = Color.white;
        labelState.color = Color.black;
        labelBtnQuest.color = Color.white;
        labelData.color = Color.white;
        labelState.color = Color.black;

        // The Quest tab appears only in level mode. Two tabs sit at x -90 and 90, three at -150, 0
        // and 150. Each new x is written onto btnState's current position, so all tabs share its y
        // and z.
        if (UIChooseMode.gameMode != GameMode.LEVELMODE)
        {
            btnQuest.gameObject.SetActiveRecursively(false);
            btnState.transform.localPosition = MathHelper.setX(btnState.transform.localPosition, -90f);
            btnData.transform.localPosition = MathHelper.setX(btnState.transform.localPosition, 90f);
        }
        else
        {
            btnQuest.gameObject.SetActiveRecursively(true);
            btnState.transform.localPosition = MathHelper.setX(btnState.transform.localPosition, -150f);
            btnData.transform.localPosition = MathHelper.setX(btnState.transform.localPosition, 0f);
            btnQuest.transform.localPosition = MathHelper.setX(btnState.transform.localPosition, 150f);
        }
    }

    /// <summary>
    /// Fills the quarter-end banner with both teams' names, logos at 0.6 scale, scores and the
    /// quarter caption. It then starts its entry tweens and, at quarter_num 3, the change-of-ends
    /// animation.
    /// </summary>
    void init_quarterend()
    {
        labelName_Com_QuarterEnd.text = Instance<Court>.instance.lableTeamComputerName.text;
        labelName_User_QuarterEnd.text = Instance<Court>.instance.lableTeamUserName.text;
        textureLogo_User_QuarterEnd.mainTexture = Instance<Court>.instance.textureTeamUserLogo.mainTexture;
        textureLogo_Com_QuarterEnd.mainTexture = Instance<Court>.instance.textureTeamComLogo.mainTexture;
        textureLogo_User_QuarterEnd.MakePixelPerfect();
        textureLogo_Com_QuarterEnd.MakePixelPerfect();
        textureLogo_User_QuarterEnd.transform.localScale = Vector3.one * 0.6f;
        textureLogo_Com_QuarterEnd.transform.localScale = Vector3.one * 0.6f;
        labelScore_User_QuarterEnd.text = Instance<Court>.instance.teamUser.Score.ToString();
        labelScore_Com_QuarterEnd.text = Instance<Court>.instance.teamComputer.Score.ToString();

        labelQuarter_QuarterEnd.text = Instance<Court>.instance.lableQuarterNum.text;

        // The two lines slide in from ±618 to ±187 (times MyScreen.factor) over 0.6 s. The caption
        // block drops from y 290 to 0 in 0.4 s, and the star grows from 1 to 1.2 after a 0.6 s
        // delay, with its x scale also multiplied by the factor.
        TweenPosition action_so1 = spriteLeftLine.GetComponent<TweenPosition>();
        action_so1.enabled = true;
        action_so1.from = new Vector3(-618 * MyScreen.factor, 0, 0);
        action_so1.to = new Vector3(-187 * MyScreen.factor, 0, 0);
        action_so1.duration = 0.6f;
        action_so1.ResetToBeginning();
        action_so1.PlayForward();

        TweenPosition action_so2 = spriteRightLine.GetComponent<TweenPosition>();
        action_so2.enabled = true;
        action_so2.from = new Vector3(618 * MyScreen.factor, 0, 0);
        action_so2.to = new Vector3(187 * MyScreen.factor, 0, 0);
        action_so2.duration = 0.6f;
        action_so2.ResetToBeginning();
        action_so2.PlayForward();

        TweenPosition action_so3 = labelQuarter_QuarterEnd.transform.parent.GetComponent<TweenPosition>();
        action_so3.enabled = true;
        action_so3.from = new Vector3(0, 290, 0);
        action_so3.to = new Vector3(0, 0, 0);
        action_so3.duration = 0.4f;
        action_so3.ResetToBeginning();
        action_so3.PlayForward();

        TweenScale action_so4 = spriteStar_QuarterEnd.GetComponent<TweenScale>();
        action_so4.enabled = true;
        action_so4.from = new Vector3(1 * MyScreen.factor, 1, 1);
        action_so4.to = new Vector3(1.2f * MyScreen.factor, 1.2f, 1.2f);
        action_so4.delay = 0.6f;
        action_so4.duration = 0.5f;
        action_so4.ResetToBeginning();
        action_so4.PlayForward();

        // When quarter_num is 3, each team's score, logo and name swap sides and the change-ends
        // sign is shown. For every other quarter the sign is hidden.
        if(Instance<Court>.instance.quarter_num == 3)
        {
            StartCoroutine(play_ChangeOffenseDirection());

            spriteChangeEnds.gameObject.SetActiveRecursively(true);
        }
        else
        {
            spriteChangeEnds.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Swaps the score, logo and name of the two teams across the quarter-end panel in three 0.5 s
    /// tween steps. The rows first separate vertically, then cross by reparenting, and finally
    /// settle into the opposite slots.
    /// </summary>
    IEnumerator play_ChangeOffenseDirection()
    {
        // The 0.7 s wait lets the 0.6 s line tweens from init_quarterend finish first.
        yield return new WaitForSeconds(0.7f);

        // Local positions are captured before anything moves, relative to each item's original
        // parent. The casts drop z, which becomes 0 again when the value is passed on as a
        // Vector3.
        Vector2 pos_right1 = (Vector2)labelScore_Com_QuarterEnd.transform.localPosition;
        Vector2 pos_right2 = (Vector2)textureLogo_Com_QuarterEnd.transform.localPosition;
        Vector2 pos_right3 = (Vector2)labelName_Com_QuarterEnd.transform.localPosition;

        Vector2 pos_left1 = (Vector2)labelScore_User_QuarterEnd.transform.localPosition;
        Vector2 pos_left2 = (Vector2)textureLogo_User_QuarterEnd.transform.localPosition;
        Vector2 pos_left3 = (Vector2)labelName_User_QuarterEnd.transform.localPosition;

        // Computer items move to their slot shifted by 100 through MathHelper.setOffestY, and user
        // items by -100, so the two rows separate vertically before crossing.
        ChangeOffenseDirection(labelScore_Com_QuarterEnd.gameObject, MathHelper.setOffestY(pos_right1, 100f));
        ChangeOffenseDirection(textureLogo_Com_QuarterEnd.gameObject, MathHelper.setOffestY(pos_right2, 100f));
        ChangeOffenseDirection(labelName_Com_QuarterEnd.gameObject, MathHelper.setOffestY(pos_right3, 100f));

        ChangeOffenseDirection(labelScore_User_QuarterEnd.gameObject, MathHelper.setOffestY(pos_left1, -100f));
        ChangeOffenseDirection(textureLogo_User_QuarterEnd.gameObject, MathHelper.setOffestY(pos_left2, -100f));
        ChangeOffenseDirection(labelName_User_QuarterEnd.gameObject, MathHelper.setOffestY(pos_left3, -100f));


        yield return new WaitForSeconds(0.5f);

        // The parents are read from the score labels. This assumes each team's score, logo and
        // name share one parent.
        Transform transParentLeft = labelScore_User_QuarterEnd.transform.parent;
        Transform transParentRight = labelScore_Com_QuarterEnd.transform.parent;

        // Setting Transform.parent keeps world position. After the swap, the stored local
        // positions, taken under the other parent, place each item in the opposite team's slot.
        labelScore_Com_QuarterEnd.transform.parent = transParentLeft;
        textureLogo_Com_QuarterEnd.transform.parent = transParentLeft;
        labelName_Com_QuarterEnd.transform.parent = transParentLeft;

        labelScore_User_QuarterEnd.transform.parent = transParentRight;
        textureLogo_User_QuarterEnd.transform.parent = transParentRight;
        labelName_User_QuarterEnd.transform.parent = transParentRight;

        ChangeOffenseDirection(labelScore_Com_QuarterEnd.gameObject, MathHelper.setOffestY(pos_left1, 100f));
        ChangeOffenseDirection(textureLogo_Com_QuarterEnd.gameObject, MathHelper.setOffestY(pos_left2, 100f));
        ChangeOffenseDirection(labelName_Com_QuarterEnd.gameObject, MathHelper.setOffestY(pos_left3, 100f));

        ChangeOffenseDirection(labelScore_User_QuarterEnd.gameObject, MathHelper.setOffestY(pos_right1, -100f));
        ChangeOffenseDirection(textureLogo_User_QuarterEnd.gameObject, MathHelper.setOffestY(pos_right2, -100f));
        ChangeOffenseDirection(labelName_User_QuarterEnd.gameObject, MathHelper.setOffestY(pos_right3, -100f));

        // The final step removes the ±100 offset, leaving each team exactly where the other one
        // started.
        yield return new WaitForSeconds(0.5f);

        ChangeOffenseDirection(labelScore_Com_QuarterEnd.gameObject, pos_left1);
        ChangeOffenseDirection(textureLogo_Com_QuarterEnd.gameObject, pos_left2);
        ChangeOffenseDirection(labelName_Com_QuarterEnd.gameObject, pos_left3);

        ChangeOffenseDirection(labelScore_User_QuarterEnd.gameObject, pos_right1);
        ChangeOffenseDirection(textureLogo_User_QuarterEnd.gameObject, pos_right2);
        ChangeOffenseDirection(labelName_User_QuarterEnd.gameObject, pos_right3);
    }

    /// <summary>
    /// Reuses the object's single TweenPosition to move it from wherever it now is to the target in
    /// 0.5 s. Calling this again before the tween ends restarts the tween from the current
    /// position.
    /// </summary>
    void ChangeOffenseDirection(GameObject oj, Vector3 targetPos)
    {
        TweenPosition action = oj.GetComponent<TweenPosition>();
        action.enabled = true;
        action.from = oj.transform.localPosition;
        action.to = targetPos;
        action.duration = 0.5f;
        action.ResetToBeginning();
        action.PlayForward();
    }

    /// <summary>
    /// Shows the reward list and credits the match's coins and gems. Every credit is made before
    /// the first wait; the rows then appear one at a time, 0.8 s apart, each with a coin animation
    /// for an amount already credited.
    /// </summary>
    IEnumerator init_reward()
    {
        // There are at most seven rows: result, dunks, threes, steals, blocks, winning margin and
        // league reward.
        for (int i = 0; i < 7; i++)
        {
            labelAchievement[i].gameObject.SetActiveRecursively(false);
            labelStatus[i].gameObject.SetActiveRecursively(false);
            labelCount[i].gameObject.SetActiveRecursively(false);
        }

        int reachCount = 0;

        // Row 0 is always the game result. In a real match, coins come from reward_gameResult_win
        // or reward_gameResult_lose indexed by the GameMode value, plus 2 gems for a win and 1 for
        // a loss.
        labelAchievement[reachCount].text = "Game Result";
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            labelStatus[reachCount].text = Court.isUserWin ? "Win" : "Lose";
            if (Court.isUserWin)
            {
                labelCount[reachCount].text = Global.reward_gameResult_win[(int)UIChooseMode.gameMode].ToString();

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition,
                    Global.reward_gameResult_win[(int)UIChooseMode.gameMode], labelCount[reachCount].transform.parent);
                Instance<UICoinGroup>.instance.reward(Global.reward_gameResult_win[(int)UIChooseMode.gameMode], CoinType.COIN);

                labelRewardGem.text = "2";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.GEM, labelRewardGem.transform.localPosition,
                    2, labelRewardGem.transform.parent);
                Instance<UICoinGroup>.instance.reward(2, CoinType.GEM);
            }
            else
            {
                labelCount[reachCount].text = Global.reward_gameResult_lose[(int)UIChooseMode.gameMode].ToString();

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition,
                    Global.reward_gameResult_lose[(int)UIChooseMode.gameMode], labelCount[reachCount].transform.parent);
                Instance<UICoinGroup>.instance.reward(Global.reward_gameResult_lose[(int)UIChooseMode.gameMode], CoinType.COIN);

                labelRewardGem.text = "1";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.GEM, labelRewardGem.transform.localPosition,
                     1, labelRewardGem.transform.parent);
                Instance<UICoinGroup>.instance.reward(1, CoinType.GEM);
            }
        }
        else
        {
            // A tutorial match pays a fixed 300 coins and 1 gem in place of the per-mode result
            // reward.
            labelStatus[reachCount].text = "TUTORIAL";
            labelCount[reachCount].text = "300";

            Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition,
                300, labelCount[reachCount].transform.parent);
            Instance<UICoinGroup>.instance.reward(300, CoinType.COIN);

            labelRewardGem.text = "1";

            Instance<UICoinGroup>.instance.rewardAnimation(CoinType.GEM, labelRewardGem.transform.localPosition,
                 1, labelRewardGem.transform.parent);
            Instance<UICoinGroup>.instance.reward(1, CoinType.GEM);
        }

        labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
        labelStatus[reachCount].gameObject.SetActiveRecursively(true);
        labelCount[reachCount].gameObject.SetActiveRecursively(true);
        reachCount++;

        // int.Parse needs the court's stat text to be a plain integer. Any other text throws and
        // ends the coroutine before the later credits and rows.
        int dunks = int.Parse(Instance<Court>.instance.ui_getPauseData(PauseDataType.SLAMDUNKS, true));

        // Dunk tiers pay 30 coins for 5 to 9 dunks and 50 for 10 or more, never both; for example,
        // 7 dunks gives 30 and 12 gives 50.
        if (dunks >= 5)
        {
            if (dunks >= 10)
            {
                Instance<UICoinGroup>.instance.reward(50, CoinType.COIN);
            }
            else
            {
                Instance<UICoinGroup>.instance.reward(30, CoinType.COIN);
            }
        }

        // Three-pointers pay 50 coins for 5 to 9 and 80 for 10 or more.
        int point3 = int.Parse(Instance<Court>.instance.ui_getPauseData(PauseDataType.THREEPOINTS, true));

        if (point3 >= 5)
        {
            if (point3 >= 10)
            {
                Instance<UICoinGroup>.instance.reward(80, CoinType.COIN);
            }
            else
            {
                Instance<UICoinGroup>.instance.reward(50, CoinType.COIN);
            }
        }

        int steals = int.Parse(Instance<Court>.instance.ui_getPauseData(PauseDataType.STEALS, true));

        // Steals use the dunk tiers in a real match. A tutorial match credits a flat 50 here
        // whatever the count.
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            if (steals >= 5)
            {
                if (steals >= 10)
                {
                    Instance<UICoinGroup>.instance.reward(50, CoinType.COIN);
                }
                else
                {
                    Instance<UICoinGroup>.instance.reward(30, CoinType.COIN);
                }
            }
        }
        else
        {
            Instance<UICoinGroup>.instance.reward(50, CoinType.COIN);
        }

        int blocks = int.Parse(Instance<Court>.instance.ui_getPauseData(PauseDataType.BLOCKS, true));

        // Blocks use the three-pointer tiers in a real match. A tutorial match again credits a
        // flat 50.
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            if (blocks >= 5)
            {
                if (blocks >= 10)
                {
                    Instance<UICoinGroup>.instance.reward(80, CoinType.COIN);
                }
                else
                {
                    Instance<UICoinGroup>.instance.reward(50, CoinType.COIN);
                }
            }
        }
        else
        {
            Instance<UICoinGroup>.instance.reward(50, CoinType.COIN);
        }

        // A margin of 10 or more, for example 98 to 88, pays 80 coins. A loss never qualifies
        // because the difference is then negative.
        if (Instance<Court>.instance.teamUser.Score - Instance<Court>.instance.teamComputer.Score >= 10)
        {
            Instance<UICoinGroup>.instance.reward(80, CoinType.COIN);
        }

        // League modes add reward_leaguereward for their GameMode value, and a quick-play tutorial
        // adds 1000. Level mode adds nothing here.
        if (UIChooseMode.gameMode != GameMode.QUICKPLAY)
        {
            if (UIChooseMode.gameMode != GameMode.LEVELMODE)
            {
                Instance<UICoinGroup>.instance.reward(Global.reward_leaguereward[(int)UIChooseMode.gameMode], CoinType.COIN);
            }
        }
        else
        {
            if (!GameData.IsFinishTutorial && TutorialController.preTutorialType != TutorialType.Game_RealGame)
            {
                Instance<UICoinGroup>.instance.reward(1000, CoinType.COIN);
            }
        }

        // From here on nothing more is credited; the rows below only display what was already
        // paid.
        yield return new WaitForSeconds(0.8f);

        // Rows are written at reachCount, which always points at the next free row. A win with 6
        // dunks and 12 threes fills row 1 with Dunks "6/5" 30 and row 2 with 3 Points "12/10" 80.
        if (dunks >= 5)
        {
            labelAchievement[reachCount].text = "Dunks";
            if (dunks >= 10)
            {
                // The status shows the count over the tier reached, so 12 dunks reads "12/10".
                labelStatus[reachCount].text = dunks + "/10";
                labelCount[reachCount].text = "50";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 50, labelCount[reachCount].transform.parent);
            }
            else
            {
                labelStatus[reachCount].text = dunks + "/5";
                labelCount[reachCount].text = "30";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 30, labelCount[reachCount].transform.parent);
            }

            labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
            labelStatus[reachCount].gameObject.SetActiveRecursively(true);
            labelCount[reachCount].gameObject.SetActiveRecursively(true);
            reachCount++;
            yield return new WaitForSeconds(0.8f);
        }

        if (point3 >= 5)
        {
            labelAchievement[reachCount].text = "3 Points";
            if (point3 >= 10)
            {
                labelStatus[reachCount].text = point3 + "/10";
                labelCount[reachCount].text = "80";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 80, labelCount[reachCount].transform.parent);
            }
            else
            {
                labelStatus[reachCount].text = point3 + "/5";
                labelCount[reachCount].text = "50";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 50, labelCount[reachCount].transform.parent);
            }

            labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
            labelStatus[reachCount].gameObject.SetActiveRecursively(true);
            labelCount[reachCount].gameObject.SetActiveRecursively(true);
            reachCount++;
            yield return new WaitForSeconds(0.8f);
        }

        // The steals row appears in a real match only at 5 or more steals. A tutorial match always
        // shows a tutorial steals row instead.
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            if (steals >= 5)
            {
                labelAchievement[reachCount].text = "Steals";
                if (steals >= 10)
                {
                    labelStatus[reachCount].text = steals + "/10";
                    labelCount[reachCount].text = "50";

                    Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 50, labelCount[reachCount].transform.parent);
                }
                else
                {
                    labelStatus[reachCount].text = steals + "/5";
                    labelCount[reachCount].text = "30";

                    Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 30, labelCount[reachCount].transform.parent);
                }

                labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
                labelStatus[reachCount].gameObject.SetActiveRecursively(true);
                labelCount[reachCount].gameObject.SetActiveRecursively(true);
                reachCount++;
                yield return new WaitForSeconds(0.8f);
            }
        }
        else
        {
            labelAchievement[reachCount].text = "Steals";
            labelStatus[reachCount].text = "1/1";
            labelCount[reachCount].text = "100";

            Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 100, labelCount[reachCount].transform.parent);

            labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
            labelStatus[reachCount].gameObject.SetActiveRecursively(true);
            labelCount[reachCount].gameObject.SetActiveRecursively(true);
            reachCount++;
            yield return new WaitForSeconds(0.8f);
        }

        // The blocks row appears only in a real match at 5 or more blocks.
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            if (blocks >= 5)
            {
                labelAchievement[reachCount].text = "Blocks";
                if (blocks >= 10)
                {
                    labelStatus[reachCount].text = blocks + "/10";
                    labelCount[reachCount].text = "80";

                    Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 80, labelCount[reachCount].transform.parent);
                }
                else
                {
                    labelStatus[reachCount].text = blocks + "/5";
                    labelCount[reachCount].text = "50";

                    Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 50, labelCount[reachCount].transform.parent);
                }

                labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
                labelStatus[reachCount].gameObject.SetActiveRecursively(true);
                labelCount[reachCount].gameObject.SetActiveRecursively(true);
                reachCount++;
                yield return new WaitForSeconds(0.8f);
            }
        }

        // Repeats the margin test used for the credit above, so the row appears exactly when the
        // 80 coins were paid.
        if (Instance<Court>.instance.teamUser.Score - Instance<Court>.instance.teamComputer.Score >= 10)
        {
            labelAchievement[reachCount].text = "Great Score";
            labelStatus[reachCount].text = "Achieve";
            labelCount[reachCount].text = "80";

            Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 80, labelCount[reachCount].transform.parent);

            labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
            labelStatus[reachCount].gameObject.SetActiveRecursively(true);
            labelCount[reachCount].gameObject.SetActiveRecursively(true);
            reachCount++;
            yield return new WaitForSeconds(0.8f);
        }

        // The last row is not followed by a wait.
        if (UIChooseMode.gameMode != GameMode.QUICKPLAY)
        {
            if (UIChooseMode.gameMode != GameMode.LEVELMODE)
            {
                labelAchievement[reachCount].text = "League Reward";
                labelStatus[reachCount].text = "";
                labelCount[reachCount].text = Global.reward_leaguereward[(int)UIChooseMode.gameMode].ToString();

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition,
                     Global.reward_leaguereward[(int)UIChooseMode.gameMode], labelCount[reachCount].transform.parent);

                labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
                labelStatus[reachCount].gameObject.SetActiveRecursively(true);
                labelCount[reachCount].gameObject.SetActiveRecursively(true);
                reachCount++;
            }
        }
        else
        {
            if (!GameData.IsFinishTutorial && TutorialController.preTutorialType != TutorialType.Game_RealGame)
            {
                labelAchievement[reachCount].text = "League Reward";
                labelStatus[reachCount].text = "TUTORIAL";
                labelCount[reachCount].text = "1000";

                Instance<UICoinGroup>.instance.rewardAnimation(CoinType.COIN, labelCount[reachCount].transform.localPosition, 1000, labelCount[reachCount].transform.parent);

                labelAchievement[reachCount].gameObject.SetActiveRecursively(true);
                labelStatus[reachCount].gameObject.SetActiveRecursively(true);
                labelCount[reachCount].gameObject.SetActiveRecursively(true);
                reachCount++;
            }
        }
    }

    /// <summary>
    /// Records this match in the saved tournament state for the current mode. Knockout and
    /// long-season brackets need 1 win per round, the east and west cups 2, and the world cup 3.
    /// Finals only count series wins, index 0 for the user and 1 for the opponent; quick play and
    /// level mode change nothing here.
    /// </summary>
    private void handleGameOverLogic()
    {
        if (UIChooseMode.gameMode == GameMode.QUICKPLAY)
        {

        }
        else if (UIChooseMode.gameMode == GameMode.KNOCK_OUT)
        {
            handleGameOver_PlayOffs(ref GameData.PlayOffsResult_KnockJ, GameData.PlayOffsTeam_KnockJ, GameData.PlayOffsLevel_KnockJ, GameData.UserIndexInPlayOffs_KnockJ, 1);
        }
        else if (UIChooseMode.gameMode == GameMode.LONGSEASON)
        {
            handleGameOver_PlayOffs(ref GameData.PlayOffsResult_KnockS, GameData.PlayOffsTeam_KnockS, GameData.PlayOffsLevel_KnockS, GameData.UserIndexInPlayOffs_KnockS, 1);
        }
        else if (UIChooseMode.gameMode == GameMode.EASTCUP)
        {
            handleGameOver_PlayOffs(ref GameData.PlayOffsResult_East, GameData.PlayOffsTeam_East, GameData.PlayOffsLevel_East, GameData.UserIndexInPlayOffs_East, 2);
        }
        else if (UIChooseMode.gameMode == GameMode.WESTCUP)
        {
            handleGameOver_PlayOffs(ref GameData.PlayOffsResult_West, GameData.PlayOffsTeam_West, GameData.PlayOffsLevel_West, GameData.UserIndexInPlayOffs_West, 2);
        }
        else if (UIChooseMode.gameMode == GameMode.FINALS)
        {
            if (Court.isUserWin)
            {
                GameData.FinalsTeam_Result[0] ++;
            }
            else
            {
                GameData.FinalsTeam_Result[1] ++;
            }
        }
        else if (UIChooseMode.gameMode == GameMode.WORLDCUP)
        {
            handleGameOver_PlayOffs(ref GameData.WorldCupResult, GameData.WorldCupTeam, GameData.WorldCupLevel, GameData.UserIndexInWorldCup, 3);
        }
    }

    /// <summary>
    /// Advances a bracket stored as parallel arrays, where slot i holds team[i], level[i] and
    /// result[i], its total wins. Slots 2k and 2k+1 meet first, then each block of four, then the
    /// two blocks, with winCount wins needed per round. The user's game is applied, then the other
    /// series are simulated to keep pace.
    /// </summary>
    private void handleGameOver_PlayOffs(ref int[] result, int[] team, int[] level, int UserIndex, int winCount)
    {
        // The user's current opponent is found from the user's win total. It stays 0 if no slot
        // matches.
        int LooseIndex = 0;
        // In the first round the opponent is the paired slot: UserIndex 5 faces 4, and 4 faces 5.
        if (result[UserIndex] < winCount)
        {
            //第一轮
            if (UserIndex % 2 == 0)
            {
                LooseIndex = UserIndex + 1;
            }
            else
            {
                LooseIndex = UserIndex - 1;
            }
        }
        else if (result[UserIndex] >= winCount && result[UserIndex] < winCount * 2)
        {
            //第二轮
            for (int i = 0; i < level.Length; i++)
            {
                // In round two the opponent is the first other slot in the same block of four that
                // has won round one. With winCount 2, UserIndex 1 and results [0,2,1,2], slot 3 is
                // chosen.
                if (i / 4 == UserIndex / 4 && result[i] >= winCount && i != UserIndex)
                {
                    LooseIndex = i;
                    break;
                }
            }
        }
        else if (result[UserIndex] >= winCount * 2)
        {
            // In the final the opponent is the first slot in the other block with at least twice
            // winCount wins.
            for (int i = 0; i < level.Length; i++)
            {
                if (i / 4 != UserIndex / 4 && result[i] >= winCount * 2)
                {
                    LooseIndex = i;
                    break;
                }
            }
        }

        // The win goes to the user's slot or to the opponent's slot, which changes how the
        // branches below classify the bracket.
        if(Court.isUserWin)
        {
            result[UserIndex]++;
        }
        else
        {
            result[LooseIndex]++;
        }

        // Both teams are still short of winCount, so the first-round series goes on. Every other
        // unfinished first-round pair plays exactly one simulated game, keeping all series level
        // game by game. A true result from SimulateNPCGameResult is a win for the even slot.
        if (result[UserIndex] < winCount && result[LooseIndex] < winCount)
        {
            for (int i = 0; i < level.Length / 2; i++)
            {
                if (i != UserIndex / 2)
                {
                    int team0 = team[i * 2];
                    int team1 = team[i * 2 + 1];
                    if (result[i * 2] < winCount && result[i * 2 + 1] < winCount)
                    {
                        // data_type is stored one higher than the CardType value it is cast to.
                        if (GameHelper.SimulateNPCGameResult(LoadData.teamDatas[team0].data_rate, LoadData.teamDatas[team1].data_rate,
                           level[i * 2], level[i * 2 + 1], (CardType)(LoadData.teamDatas[team0].data_type - 1), (CardType)(LoadData.teamDatas[team1].data_type - 1)))
                        {
                            result[i * 2]++;
                        }
                        else
                        {
                            result[i * 2 + 1]++;
                        }
                    }
                }
            }
        }
        else if (result[UserIndex] == winCount && result[LooseIndex] < winCount)
        {
            // The user has just won round one. Every other first-round series is simulated to its
            // end, so the round-two pairings are settled before the next match.
            for (int i = 0; i < level.Length / 2; i++)
            {
                if (i != UserIndex / 2)
                {
                    int team0 = team[i * 2];
                    int team1 = team[i * 2 + 1];
                    // Loops until one side of the pair reaches winCount wins.
                    while (result[i * 2] < winCount && result[i * 2 + 1] < winCount)
                    {
                        if (GameHelper.SimulateNPCGameResult(LoadData.teamDatas[team0].data_rate, LoadData.teamDatas[team1].data_rate,
                              level[i * 2], level[i * 2 + 1], (CardType)(LoadData.teamDatas[team0].data_type - 1), (CardType)(LoadData.teamDatas[team1].data_type - 1)))
                        {
                            result[i * 2]++;
                        }
                        else
                        {
                            result[i * 2 + 1]++;
                        }
                    }
                }
            }

        }

        else if (level.Length == 8 &&
                 result[UserIndex] >= winCount && result[UserIndex] < winCount * 2 &&
                 result[LooseIndex] >= winCount && result[LooseIndex] < winCount * 2)
        {
            // For 8-slot brackets with both teams in round two, the other block's semifinal plays
            // one simulated game. Its teams are the first and last slots in that block with at
            // least winCount wins; for example, results 1,0,0,1 in slots 4 to 7 pick slots 4 and 7
            // when winCount is 1.
            for (int i = 0; i < 8; i++)
            {
                if (i / 4 != UserIndex / 4)
                {
                    int team0 = 0, team1 = 0;
                    int indexTeam0 = 0, indexTeam1 = 0;
                    for (int j = 0; j < 4; j++)
                    {
                        if (result[i / 4 * 4 + j] >= winCount)
                        {
                            team0 = team[i / 4 * 4 + j];
                            indexTeam0 = i / 4 * 4 + j;
                            break;
                        }
                    }
                    for (int j = 3; j >= 0; j--)
                    {
                        if (result[i / 4 * 4 + j] >= winCount)
                        {
                            team1 = team[i / 4 * 4 + j];
                            indexTeam1 = i / 4 * 4 + j;
                            break;
                        }
                    }
                    if (result[indexTeam0] < winCount * 2 && result[indexTeam1] < winCount * 2)
                    {
                        if (GameHelper.SimulateNPCGameResult(LoadData.teamDatas[team0].data_rate, LoadData.teamDatas[team1].data_rate,
                               level[indexTeam0], level[indexTeam1], (CardType)(LoadData.teamDatas[team0].data_type - 1), (CardType)(LoadData.teamDatas[team1].data_type - 1)))
                        {
                            result[indexTeam0]++;
                        }
                        else
                        {
                            result[indexTeam1]++;
                        }
                    }

                    // Only the first slot of the other block is needed, since the pair is found
                    // from the whole block.
                    break;
                }
            }
        }
        else if (level.Length == 8 && result[UserIndex] == winCount * 2 && result[LooseIndex] < winCount * 2)
        {
            // The user has just won round two. The other block's semifinal is simulated to its end
            // so the final's opponent is settled.
            for (int i = 0; i < 8; i++)
            {
                if (i / 4 != UserIndex / 4)
                {
                    int team0 = 0, team1 = 0;
                    int indexTeam0 = 0, indexTeam1 = 0;
                    for (int j = 0; j < 4; j++)
                    {
                        if (result[i / 4 * 4 + j] >= winCount)
                        {
                            team0 = team[i / 4 * 4 + j];
                            indexTeam0 = i / 4 * 4 + j;
                            break;
                        }
                    }
                    for (int j = 3; j >= 0; j--)
                    {
                        if (result[i / 4 * 4 + j] >= winCount)
                        {
                            team1 = team[i / 4 * 4 + j];
                            indexTeam1 = i / 4 * 4 + j;
                            break;
                        }
                    }

                    while (result[indexTeam0] < winCount * 2 && result[indexTeam1] < winCount * 2)
                    {
                        if (GameHelper.SimulateNPCGameResult(LoadData.teamDatas[team0].data_rate, LoadData.teamDatas[team1].data_rate,
                       level[indexTeam0], level[indexTeam1], (CardType)(LoadData.teamDatas[team0].data_type - 1), (CardType)(LoadData.teamDatas[team1].data_type - 1)))
                        {
                            result[indexTeam0]++;
                        }
                        else
                        {
                            result[indexTeam1]++;
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Checks keyboard input each frame. Desktop test keys come first, then Escape acts as back,
    /// handled by the first match among the open dialog and the current panel.
    /// </summary>
    void Update()
    {
        handleInWindows();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (dialog.gameObject.active)
            {
                dialog.close();
            }
            else if (currentWidget == widgetReward)
            {
                // On the reward panel, Escape only answers no to an open coin-group dialog and
                // otherwise does nothing.
                if (Instance<UICoinGroup>.instance.isDialogShowing())
                {
                    Instance<UICoinGroup>.instance.ClickDiaolg_No();
                }
            }
            else if (currentWidget == widgetPlaying)
            {
                // Goes through handleClick so the pause lock still applies.
                handleClick(ButtonID.BTN_UIGAME_PAUSE);
            }
            else if (currentWidget == widgetPause)
            {
                // On the pause panel, Escape first closes a full-screen ad that is showing and
                // otherwise resumes play.
                if (Platform.isFullScreenShowing())
                {
                    Platform.closeFullScreen();
                }
                else
                {
                    handleClick(ButtonID.BTN_UIGAME_RESUME);
                }
            }
            else if (currentWidget == widgetGameOver)
            {
                // On the game-over and quarter-end panels, Escape only closes a full-screen ad and
                // never advances the panel.
                if (Platform.isFullScreenShowing())
                {
                    Platform.closeFullScreen();
                }
            }
            else if (currentWidget == widgetQuarterEnd)
            {
                if (Platform.isFullScreenShowing())
                {
                    Platform.closeFullScreen();
                }
            }
        }
    }

    void handleInWindows()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                handleClick(ButtonID.BTN_UIGAME_SHOOT);
                isPressingShoot = true;
            }
            if (Input.GetKeyUp(KeyCode.S))
            {
                isPressingShoot = false;
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                handleClick(ButtonID.BTN_UIGAME_PASS);
            }
        }
    }

    /// <summary>
    /// The single entry point for game-panel buttons and the rate dialog. Ids not handled here are
    /// logged as errors.
    /// </summary>
    public void handleClick(ButtonID id)
    {
        switch (id)
        {
            case ButtonID.BTN_UIGAME_PASS:
                //被锁住不作处理
                if (isLockPassBtn)
                {
                    break;
                }
                //教学处理
                if (TutorialController.preTutorialType == TutorialType.Game_Pass)
                {
                    // In the pass tutorial step, a pass sets time scale back to 1, locks every
                    // input and hides the hint before the pass goes through.
                    Time.timeScale = 1f;

                    isLockPauseBtn = true;
                    isLockPassBtn = true;
                    isLockShootBtn = true;
                    isLockJoystick = true;


                    hideTutorialHand();
                    hideTutorialLabel();
                }
                Instance<Court>.instance.teamUser.onClickPass();
                break;

            case ButtonID.BTN_UIGAME_SHOOT:
                //被锁住不作处理
                if (isLockShootBtn)
                {
                    break;
                }
                //教学处理
                if (TutorialController.preTutorialType == TutorialType.Game_JumpBall)
                {
                    // During the jump-ball, pass, shoot and lay-up tutorial steps, a shot sets
                    // time scale to 1 and locks every input before it goes through. Only the pass
                    // step leaves the hand and label showing.
                    Time.timeScale = 1f;

                    isLockPauseBtn = true;
                    isLockPassBtn = true;
                    isLockShootBtn = true;
                    isLockJoystick = true;


                    hideTutorialHand();
                    hideTutorialLabel();
                }
                else if (TutorialController.preTutorialType == TutorialType.Game_Pass)
                {
                    Time.timeScale = 1f;

                    isLockPauseBtn = true;
                    isLockPassBtn = true;
                    isLockShootBtn = true;
                    isLockJoystick = true;

                }
                else if (TutorialController.preTutorialType == TutorialType.Game_Shoot)
                {
                    Time.timeScale = 1f;

                    isLockPauseBtn = true;
                    isLockPassBtn = true;
                    isLockShootBtn = true;
                    isLockJoystick = true;

                    hideTutorialHand();
                    hideTutorialLabel();
                }
                else if (TutorialController.preTutorialType == TutorialType.Game_LayUp)
                {
                    Time.timeScale = 1f;

                    isLockPauseBtn = true;
                    isLockPassBtn = true;
                    isLockShootBtn = true;
                    isLockJoystick = true;


                    // The lay-up step zeroes the user team's three lay-up and dunk percentage
                    // fields before the shot. It also schedules EndTutorial 3 s later through
                    // Invoke, which counts scaled time.
                    Instance<Court>.instance.teamUser.percent_shootlayup_shoot = 0;
                    Instance<Court>.instance.teamUser.percent_shootdunklayup_shoot = 0;
                    Instance<Court>.instance.teamUser.percent_shootdunk_shoot = 0;

                    hideTutorialHand();
                    hideTutorialLabel();

                    Invoke("EndTutorial", 3f);
                }

                Instance<Court>.instance.teamUser.onClickShoot();
                break;

            case ButtonID.BTN_UIGAME_PAUSE:
                if (isLockPauseBtn)
                {
                    break;
                }
                show_pause();
                break;

            // RESUME is the right-hand button: Resume on pause, Next on game over to open the
            // reward list, and Next on the reward list to leave the match. On any other panel it
            // does nothing.
            case ButtonID.BTN_UIGAME_RESUME:
                if (currentWidget == widgetPause)
                {
                    show_playing();
                }
                else if (currentWidget == widgetGameOver)
                {
                    show_reward();
                }
                else if (currentWidget == widgetReward)
                {
                    OutUIGame(false);
                }
                break;

            case ButtonID.BTN_UIGAME_QUIT:
                // Quit works only from pause. It leaves with isPuaseOut true, so no level stars
                // are recorded.
                if (currentWidget == widgetPause)
                {
                    OutUIGame(true);
                }
                break;


            // The three pause tabs show one content group each. The pressed tab gets sprite btn1
            // with black text, and the others btn2 with white text.
            case ButtonID.BTN_UIGAME_PAUSE_DATA:
                ojData.SetActiveRecursively(true);
                ojState.SetActiveRecursively(false);
                ojQuest.SetActiveRecursively(false);
                btnData.normalSprite = "sprite_teammanage_btn1";
                btnState.normalSprite = "sprite_teammanage_btn2";
                btnQuest.normalSprite = "sprite_teammanage_btn2";
                labelState.color = Color.white;
                labelBtnQuest.color = Color.white;
                labelData.color = Color.black;
                break;

            case ButtonID.BTN_UIGAME_PAUSE_STATE:
                ojData.SetActiveRecursively(false);
                ojState.SetActiveRecursively(true);
                ojQuest.SetActiveRecursively(false);
                btnState.normalSprite = "sprite_teammanage_btn1";
                btnData.normalSprite = "sprite_teammanage_btn2";
                btnQuest.normalSprite = "sprite_teammanage_btn2";
                labelData.color = Color.white;
                labelState.color = Color.black;
                labelBtnQuest.color = Color.white;
                break;

            case ButtonID.BTN_UIGAME_PAUSE_QUEST:
                ojData.SetActiveRecursively(false);
                ojState.SetActiveRecursively(false);
                ojQuest.SetActiveRecursively(true);
                btnQuest.normalSprite = "sprite_teammanage_btn1";
                btnState.normalSprite = "sprite_teammanage_btn2";
                btnData.normalSprite = "sprite_teammanage_btn2";
                labelBtnQuest.color = Color.black;
                labelData.color = Color.white;
                labelState.color = Color.white;
                // Star 0 stays gray during the match. Stars 1 and 2 light up when mission2 and
                // mission3 are already met by the current stats.
                spriteQuestStars[0].spriteName = "sprite_achievement_star_gray";
                if (isFinishMission(Instance<Court>.instance.mission2))
                {
                    spriteQuestStars[1].spriteName = "sprite_achievement_star";
                }
                else
                {
                    spriteQuestStars[1].spriteName = "sprite_achievement_star_gray";
                }
                if (isFinishMission(Instance<Court>.instance.mission3))
                {
                    spriteQuestStars[2].spriteName = "sprite_achievement_star";
                }
                else
                {
                    spriteQuestStars[2].spriteName = "sprite_achievement_star_gray";
                }

                // Each quest text is built from one pair of columns in the selected level's row:
                // 0–1, 2–3 and 4–5.
                labelQuest[0].text = Global.getLevelMode_StrMission(LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 0], LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 1]);
                labelQuest[1].text = Global.getLevelMode_StrMission(LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 2], LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 3]);
                labelQuest[2].text = Global.getLevelMode_StrMission(LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 4], LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 5]);
                break;

            // Yes closes the rate dialog and opens rating. No closes it and carries on leaving the
            // match.
            case ButtonID.BTN_DIALOG_YES:
                dialog.close();
                Platform.rate();
                break;
            case ButtonID.BTN_DIALOG_NO:
                dialog.close();
                OutUIGame(false);
                break;

            default:
                LogUtils.Error("not find id: " + id);
                break;
        }
    }

    /// <summary>
    /// Leaves the match. Before the tutorial is finished, the first call instead shows the rate
    /// dialog, marks it shown and returns without saving or loading; that dialog's No button calls
    /// back here with isPuaseOut false. Otherwise level stars are recorded, the next scene is
    /// requested and the data is saved.
    /// </summary>
    void OutUIGame(bool isPuaseOut)
    {
        Platform.closeFeatureView();

        if (!GameData.IsFinishTutorial && !Platform.IsShowedRate())
        {
            Platform.setShowedRate();

            dialog.show();
            dialog.setContent("Would you like to rate us 5 stars?");
            dialog.setTitle("RATE US");
            dialog.showYesNo();
            dialog.hideBtnClose();
            Platform.flurryTutorial(8);
            return;
        }
        else
        {
            if (UIChooseMode.gameMode != GameMode.QUICKPLAY)
            {
                if (UIChooseMode.gameMode == GameMode.LEVELMODE)
                {
                    UIChooseLevel.willShowWidgetType = WidgetType_Level.QUEST;

                    // Quitting from pause sets isEndGame false and grants no stars.
                    if (isPuaseOut)
                    {
                        UIChooseLevel.isEndGame = false;
                    }
                    else
                    {
                        UIChooseLevel.isEndGame = true;
                        // Stars only ever turn on: index 0 for the win, 1 and 2 for mission2 and
                        // mission3. A loss leaves earlier stars as they were.
                        if (Court.isUserWin)
                        {
                            GameData.LevelStars[UIChooseLevel.currentSelectLevel, 0] = true;
                            if (isFinishMission(Instance<Court>.instance.mission2))
                            {
                                GameData.LevelStars[UIChooseLevel.currentSelectLevel, 1] = true;
                            }
                            if (isFinishMission(Instance<Court>.instance.mission3))
                            {
                                GameData.LevelStars[UIChooseLevel.currentSelectLevel, 2] = true;
                            }
                        }
                    }
                    // Level mode loads scene 8 with the quest widget queued. Other non-quick modes
                    // load scene 5, and quick play loads 1 before the tutorial is finished or 2
                    // after.
                    SceneController.loadNextScene(8);
                }
                else
                {
                    SceneController.loadNextScene(5);
                }

            }
            else
            {
                if (!GameData.IsFinishTutorial)
                {
                    SceneController.loadNextScene(1);
                }
                else
                {
                    SceneController.loadNextScene(2);
                }
            }
        }

        // Saves the stars and any other changes once a scene has been chosen. The rate-dialog
        // return above skips this.
        GameData.save();
    }



    /// <summary>
    /// Invoked 3 s after the lay-up tutorial shot. It ends the match on the court and cancels the
    /// court's pending showGameOver invoke so game over does not run twice. It then calls
    /// show_gameover and show_reward back to back, so stats and achievements are recorded while the
    /// reward list appears at once.
    /// </summary>
    void EndTutorial()
    {
        Instance<Court>.instance.do_over();
        Instance<Court>.instance.CancelInvoke("showGameOver");
        show_gameover();
        show_reward();
    }

    /// <summary>
    /// Picks the user stat that matches the mission type and asks the mission whether it is met.
    /// The stats are score, dunks, threes, passes, steals, blocks, the score margin (negative when
    /// behind) and the best quarter score. Any other type returns false.
    /// </summary>
    private bool isFinishMission(Mission mission)
    {
        switch (mission.missionType)
        {
            case MissionType.SCORE:
                if (mission.IsFinishMission(Instance<Court>.instance.teamUser.Score))
                {
                    return true;
                }
                break;

            case MissionType.DUNK:
                if (mission.IsFinishMission(Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.SLAMDUNKS]))
                {
                    return true;
                }
                break;

            case MissionType.THREE:
                if (mission.IsFinishMission(Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.THREEPOINTS]))
                {
                    return true;
                }
                break;

            case MissionType.PASS:
                if (mission.IsFinishMission(Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.PASSES]))
                {
                    return true;
                }
                break;

            case MissionType.STEAL:
                if (mission.IsFinishMission(Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.STEALS]))
                {
                    return true;
                }
                break;

            case MissionType.BLOCK:
                if (mission.IsFinishMission(Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.BLOCKS]))
                {
                    return true;
                }
                break;

            case MissionType.GREATSCORE:
                if (mission.IsFinishMission(Instance<Court>.instance.teamUser.Score - Instance<Court>.instance.teamComputer.Score))
                {
                    return true;
                }
                break;

            case MissionType.QUARTERSCORE:
                if (mission.IsFinishMission(Instance<Court>.instance.quarterScore_Max))
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Places the hint hand at a design position and then passes it to MathHelper.fitXPos. The drag
    /// hint animates position, while the two click hints animate scale at their button positions.
    /// </summary>
    public void showTutorialHandDragJoystick()
    {
        spriteTutorialHand.transform.localPosition = new Vector3(-240, -170);
        Instance<UIGame>.instance.spriteTutorialHand.gameObject.SetActiveRecursively(true);
        Instance<UIGame>.instance.spriteTutorialHand.GetComponent<TweenPosition>().enabled = true;
        Instance<UIGame>.instance.spriteTutorialHand.GetComponent<TweenScale>().enabled = false;
        MathHelper.fitXPos(spriteTutorialHand);
    }

    public void showTutorialHandClickShoot()
    {
        spriteTutorialHand.transform.localPosition = new Vector3(345, -130);
        Instance<UIGame>.instance.spriteTutorialHand.gameObject.SetActiveRecursively(true);
        Instance<UIGame>.instance.spriteTutorialHand.GetComponent<TweenPosition>().enabled = false;
        Instance<UIGame>.instance.spriteTutorialHand.GetComponent<TweenScale>().enabled = true;
        MathHelper.fitXPos(spriteTutorialHand);
    }

    public void showTutorialHandClickPass()
    {
        spriteTutorialHand.transform.localPosition = new Vector3(280, -210);
        Instance<UIGame>.instance.spriteTutorialHand.gameObject.SetActiveRecursively(true);
        Instance<UIGame>.instance.spriteTutorialHand.GetComponent<TweenPosition>().enabled = false;
        Instance<UIGame>.instance.spriteTutorialHand.GetComponent<TweenScale>().enabled = true;
        MathHelper.fitXPos(spriteTutorialHand);
    }

    /// <summary>
    /// Hides only the hand. hideTutorialLabel clears the text and its background separately.
    /// </summary>
    public void hideTutorialHand()
    {
        spriteTutorialHand.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the hint text on its background. show_playing and the tutorial branches of handleClick
    /// hide both again.
    /// </summary>
    public void showTutorialLabel(string strTutorial)
    {
        labelTutorial.gameObject.SetActiveRecursively(true);
        labelTutorial.text = strTutorial;
        spriteTutorialBg.gameObject.SetActiveRecursively(true);
    }

    public void hideTutorialLabel()
    {
        labelTutorial.gameObject.SetActiveRecursively(false);
        spriteTutorialBg.gameObject.SetActiveRecursively(false);
    }
}
