/*
 * Runs one basketball match as a single court object. Awake loads resource data, builds the state
 * machine, binds both teams to the menu choices and builds the HUD and arena look; Start then
 * enters the opening state. Update advances the state machine each frame, and every do_ method
 * goes through changeState, which ignores a request for the state already active. Ball and player
 * events call OnShoot, OnGrabedRebound, OnBallIn and OnFreeThrowEnd to move possession and add
 * score, while time_updateGameTime runs the quarter clock and shot clock and raises a quarter end
 * or a violation. Two coroutines started from setCourtColor animate the scrolling advert texture
 * and, on high-tier phones, the crowd camera flashes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awake and OnDestroy here call the Instance&lt;Court&gt; base versions, and other code reaches
/// this court through Instance&lt;Court&gt;.instance.
/// </summary>
public class Court : Instance<Court>
{
    /// <summary>
    /// Created in Awake with this court as its owner, and advanced from Update with the frame's
    /// delta time.
    /// </summary>
    public StateMachine<Court>  stateMachine;
    public TeamUser             teamUser;
    public TeamComputer         teamComputer;
    /// <summary>
    /// Rate arrays built in OnLoadedData by GameHelper.getData from each team's data_rate, its
    /// level and its team index.
    /// </summary>
    public int[]                teamComData;
    public int[]                teamUserData;
    public Transform transLogo;
    public UILabel              lableTeamUserName;
    public UILabel              lableTeamComputerName;
    public UILabel              labelTeamUserScore;
    public UILabel              labelTeamComputerScore;
    public UILabel              labelQuarterTime;
    public UILabel              lableQuarterNum;
    public UILabel              lableOffenseTime;
    public UILabel              labelShootPerecnt;
    public UITexture textureTeamUserLogo;
    public UITexture textureTeamComLogo;

    public UITexture textureTeamUserLogo_Pause;
    public UITexture textureTeamComLogo_Pause;

    /// <summary>
    /// Team data index of whichever side is picked at random in ui_init to host; it selects the
    /// arena palette, the arena textures and the center-court logo.
    /// </summary>
    public int                  homeCourtIndex;
    /// <summary>
    /// Per-team tallies with eight slots, indexed by a PauseDataType cast to int, zeroed in ui_init
    /// and read by ui_getPauseData.
    /// </summary>
    public int[]                count_PauseData_User;
    public int[]                count_PauseData_Com;
    /// <summary>
    /// Denominators for the PASSES percentage in ui_getPauseData, kept apart from the eight-slot
    /// tallies.
    /// </summary>
    public int                  count_pauseData_PassTotal_User;
    public int                  count_pauseData_PassTotal_Com;

    
    public int                  quarter_time;       // length of one quarter
    /// <summary>
    /// Counts down in time_updateGameTime only while the playing state is active; at zero or below
    /// it triggers the quarter end.
    /// </summary>
    public float                quarter_timeRemaining;           // time remained for this quarter
    public int                  quarter_num;        // 1:first quarter     2:2nd quarter        3:3rd quarter       4:4th quarter
    /// <summary>
    /// Shown in the quarter label as "OT" plus this number once quarter_num goes past 4.
    /// </summary>
    public int                  OTCount;
    public FoulType             foulType;//out foul type
    public TeamType             foulTeamType;//out foul's team  
    /// <summary>
    /// Set together with posBaseLine by do_baseline before the baseline state is entered.
    /// </summary>
    public TeamType             teamType_WillOffense;
    public Vector3              posBaseLine;

    /// <summary>
    /// When nonzero and the ball's free-throw flag is set, OnBallIn scores a basket as a free throw
    /// and skips the possession handoff.
    /// </summary>
    public int count_FreeThrow;
    public int                  count_ReadyToJumpBall;
    public int                  count_ReadyToFreeThrow;
    /// <summary>
    /// Three effect slots that getFlashLight fills on first use and then keeps moving.
    /// </summary>
    public GameObject[]         particalFlashLight=new GameObject[3];

    public bool isUserGetJumpBall;
    public bool isShowedQuarterEnd;

    /// <summary>
    /// Static, so the result is still readable after this court is destroyed; reset in Start and
    /// set in do_over.
    /// </summary>
    public static bool isUserWin;

    public Material material_ground;
    public Material material_line;
    public Material material_threeseconds_out;
    public Material material_threeseconds_in;
    /// <summary>
    /// Its main texture's vertical offset is scrolled in steps by changeUv.
    /// </summary>
    public Material material_ad_changeuv;

    public Material material_basketry;
    public Material material_bench;
    public Material material_secondfloor;
    public Material material_billboard;

    public Texture                  userLogo;
    public Texture                  comLogo;
    public GameObject ojScene;
    public GameObject ojCommonScene;
    //文字教学变量
    public TutorialController tutorial;
    public GameObject ojTutorialCircleTip;

    public GameObject               ojPeople;

    public Material materialUserTeamPeople;
    public Material materialComTeamPeople;

    /// <summary>
    /// Both missions are configured from the level table in Start, but only in level mode.
    /// </summary>
    public Mission mission2=new Mission();
    public Mission mission3=new Mission();

    /// <summary>
    /// User score at the last resetQuarterTime call; resetQuarterTime compares the points gained
    /// since then against quarterScore_Max to keep the best single quarter.
    /// </summary>
    public int quarterScore;
    public int quarterScore_Max;

    /// <summary>
    /// Textures assigned to these shared materials at runtime are cleared, so the materials don't
    /// keep referring to them once the court is gone.
    /// </summary>
    void OnDestroy()
    {
        userLogo = null; 
        comLogo = null;
        material_basketry.mainTexture = null;
        material_bench.mainTexture = null;
        material_secondfloor.mainTexture = null;
        material_billboard.mainTexture = null;
        materialUserTeamPeople.mainTexture = null;
        materialComTeamPeople.mainTexture = null;

        if (ojTutorialCircleTip != null)
        {
            ojTutorialCircleTip = null;
        }
        if (particalFlashLight != null)
        {
            particalFlashLight = null;
        }

        ojScene = null;
        // The base teardown runs last, after the material cleanup above.
        base.OnDestroy();
    }

	void Awake()
    {
        base.Awake();
        // Must run first, because OnLoadedData indexes LoadData.teamDatas and Start indexes
        // LoadData.levelDatas.
        LoadData.LoadDataInResource();

        // Built before any state change, because Start's do_opening and every later do_ call go
        // through it.
        stateMachine = new StateMachine<Court>(this);

        // Team indices, levels and quarter length are set here before ui_init reads team names,
        // logo numbers and quarter_time.
        OnLoadedData();
        ui_init();
	}

    void Start()
    {
        // Enters the opening state and clears the static win flag left over from a previous match.
        do_opening();
        isUserWin = false;

        if (UIChooseMode.gameMode == GameMode.LEVELMODE)
        {
            // The row for the selected level feeds mission2 from columns 2 and 3 (type, then its
            // argument) and mission3 from columns 4 and 5.
            mission2.setMission((MissionType)LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 2], LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 3]);
            mission3.setMission((MissionType)LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 4], LoadData.levelDatas[UIChooseLevel.currentSelectLevel, 5]);

            quarterScore = 0;
        }
    }

    /// <summary>
    /// Endless coroutine, started only on HIGH phones. For each of the three slots it waits a
    /// random 0 to 0.8 seconds, instantiates the flash prefab the first time that slot is empty,
    /// then moves it to a new random stand position.
    /// </summary>
    private IEnumerator getFlashLight()
    {
        while (true)
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(Random.Range(0f, 0.8f));
                if (particalFlashLight[i] == null)
                {
                    particalFlashLight[i] = Instantiate(Resources.Load("Effect/partical_flashlight", typeof(GameObject))) as GameObject;
                }
                particalFlashLight[i].transform.position = getFlashLightPos();
            }
        }
    }

    private Vector3 getFlashLightPos()
    {
        // The int overload of Random.Range excludes 12, so 0 to 11 each hit a case and the default
        // is unreachable. Each case fixes x and height for one stand row and randomizes only z;
        // case 0, for example, gives x 13.56, y 2.6 and a z between 1.5 and 8.3.
        switch (Random.Range(0, 12))
        {
            case 0:
                return new Vector3(13.56f, 2.6f, Random.Range(1.5f, 8.3f));
            case 1:
                return new Vector3(13.56f, 2.6f, Random.Range(-1.5f, -8.3f));
            case 2:
                return new Vector3(13.56f, 2.6f, Random.Range(11.0f, 17f));
            case 3:
                return new Vector3(13.56f, 2.6f, Random.Range(-11.0f, -17f));
            case 4:
                return new Vector3(8.6f, 2.23f, Random.Range(-15f, -10f));
            case 5:
                return new Vector3(8.6f, 2.23f, Random.Range(15f, 10f));
            case 6:
                return new Vector3(8.6f, 2.23f, Random.Range(7.4f, 1.9f));
            case 7:
                return new Vector3(8.6f, 2.23f, Random.Range(-7.4f, -1.9f));
            case 8:
                return new Vector3(15.23f, 3.83f, Random.Range(-16.5f, -10.5f));
            case 9:
                return new Vector3(15.23f, 3.83f, Random.Range(16.5f, 10.5f));
            case 10:
                return new Vector3(15.23f, 3.83f, Random.Range(-7.7f, -3f));
            case 11:
                return new Vector3(15.23f, 3.83f, Random.Range(7.7f, 3f));
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Alternates two phases. In the waiting phase it sleeps 8 to 15 seconds, sets a target 0.1
    /// above the current offset and plays a whistle. In the scrolling phase it adds 0.001 per frame
    /// until the target is reached; from 0.3 to 0.4 that takes roughly 100 frames, and then it
    /// waits again.
    /// </summary>
    private IEnumerator changeUv()
    {
        bool isCount = true;
        // Since isCount starts true, this initial target is always recomputed before the scrolling
        // phase first reads it.
        float target = material_ad_changeuv.GetTextureOffset("_MainTex").y + 0.1f;
        while (true)
        {
            if (isCount)
            {
                yield return new WaitForSeconds(Random.Range(8f, 15f));
                isCount = false;
                target = material_ad_changeuv.GetTextureOffset("_MainTex").y + 0.1f;
                // The whistle sounds only in the playing state, so openings, fouls and breaks stay
                // quiet.
                if (isInState(CourtStatePlaying.getInstance()))
                {
                    Instance<AudioController>.instance.play(AudioType.Sound_audience_whistle);
                }
            }
            else
            {
                yield return 0;
                material_ad_changeuv.SetTextureOffset("_MainTex", new Vector2(0, material_ad_changeuv.GetTextureOffset("_MainTex").y + 0.001f));
                if (material_ad_changeuv.GetTextureOffset("_MainTex").y >= target)
                {
                    isCount = true;
                }
            }
        }
    }

	void Update()
    {
        // All per-frame court logic, clock updates included, runs from the current state's update.
        stateMachine.update(Time.deltaTime);
	}

    public void do_opening()
    {
        changeState(CourtStateOpening.getInstance());
    }

    public void do_jumpball()
    {
        changeState(CourtStateJumpBall.getInstance());
    }

    public void do_playing()
    {
        changeState(CourtStatePlaying.getInstance());
    }

    /// <summary>
    /// Ignored during an unfinished tutorial unless its step is the real game, and ignored outside
    /// the playing and quarter-end states, so a second foul can't interrupt a foul, free throw or
    /// baseline sequence.
    /// </summary>
    public void do_foul(FoulType _foulType,TeamType _foulTeamType)
    {
        if (!GameData.IsFinishTutorial && TutorialController.preTutorialType != TutorialType.Game_RealGame)
        {
            return;
        }
        if (!isInState(CourtStatePlaying.getInstance()) && !isInState(CourtStateQuarterEnd.getInstance()))
        {
            return;
        }

        // Type and team are stored before the state change, so they are in place when the foul
        // state is entered.
        foulType        = _foulType;
        foulTeamType    = _foulTeamType;
        changeState(CourtStateFoul.getInstance());

        // Only user fouls add to the achievement count, and only after a foul has actually been
        // accepted.
        if (_foulTeamType == TeamType.USER)//成就记录犯规
        {
            GameData.Achieve_Foul++;
        }
    }

    public void do_baseline(TeamType willOffenseTeam,Vector3 targetPos)
    {
        // Both values are written before changeState, so the baseline state already has them when
        // it is entered.
        teamType_WillOffense = willOffenseTeam;
        posBaseLine = targetPos;
        changeState(CourtStateBaseLine.getInstance());
    }

    public void do_freethrow()
    {
        changeState(CourtStateFreeThrow.getInstance());
    }

    public void do_quarter_end()
    {
        changeState(CourtStateQuarterEnd.getInstance());
    }

    public void do_over()
    {
        // Only a strictly higher user score is a win; a tie counts as a loss.
        if (teamUser.Score > teamComputer.Score)
        {
            isUserWin = true;
        }
        else
        {
            isUserWin = false;
        }
        changeState(CourtStateOver.getInstance());
    }

    public bool isInState(State<Court> state)
    {
        return stateMachine.isInState(state);
    }

    public void changeState(State<Court> state)
    {
        // The machine is asked to switch only when the target differs from the current state, so
        // repeated do_ calls don't restart the active state.
        if (!isInState(state))
        {
            stateMachine.changeState(state);
        }
    }

    public void OnLoadedData()
    {
        // Copies the menu choices onto the teams: team indices, clothing and quarter length. The
        // user's level comes from GameData.TeamLevel for that team, and the computer's from
        // UIChooseTeam.comLevel.
        teamUser.indexInTeamData = UIChooseTeam.indexInTeamData_User;
        teamComputer.indexInTeamData = UIChooseTeam.indexInTeamData_Com;

        teamUser.indexInClothe = UIChooseClothe.indexOfClothe_User;
        teamComputer.indexInClothe = UIChooseClothe.indexOfClothe_Com;

        quarter_time = UIChooseClothe.quarter_time;

        teamUser.OnLoadedData(GameData.TeamLevel[UIChooseTeam.indexInTeamData_User]);
        teamComputer.OnLoadedData(UIChooseTeam.comLevel);

        // Pairs player i of each team with player i of the other as its paraPlayer, in both
        // directions; this assumes five players per side.
        for (int i = 0; i < 5; i++)
        {
            teamUser.getPlayer(i).paraPlayer = teamComputer.getPlayer(i);
            teamComputer.getPlayer(i).paraPlayer = teamUser.getPlayer(i);
        }

        teamComData = GameHelper.getData(LoadData.teamDatas[UIChooseTeam.indexInTeamData_Com].data_rate, UIChooseTeam.comLevel, UIChooseTeam.indexInTeamData_Com);
        teamUserData = GameHelper.getData(LoadData.teamDatas[UIChooseTeam.indexInTeamData_User].data_rate, GameData.TeamLevel[UIChooseTeam.indexInTeamData_User], UIChooseTeam.indexInTeamData_User);
    }

    public void OnShoot(Player player)
    {
        // The defending team reacts to the shot before the shooting team does. If neither team is
        // on offense, neither handler runs.
        if (teamUser.getIsOffense())
        {
            teamComputer.OnParaShoot();
            teamUser.OnShoot(player);
        }
        else if (teamComputer.getIsOffense())
        {
            teamUser.OnParaShoot();
            teamComputer.OnShoot(player);
        }

        // After any shot, neither side holds possession until a rebound or another event assigns
        // it.
        setNoOffenseTeam();
    }

    public void OnGrabedRebound(Player player)
    {
        // The rebounder's team takes possession and its half-court flag is cleared, so the new
        // possession starts as not yet across half court. Any team type other than COMPUTER takes
        // the user branch.
        if (player.teamType == TeamType.COMPUTER)
        {
            teamComputer.setIsOffense(true);
            teamUser.setIsOffense(false);
            teamComputer.setIsCrossHalfCourt(false);

            teamComputer.OnGetBall(player);
            teamUser.OnParaGetBall();
        }
        else
        {
            teamUser.setIsOffense(true);
            teamComputer.setIsOffense(false);
            teamUser.setIsCrossHalfCourt(false);

            teamUser.OnGetBall(player);
            teamComputer.OnParaGetBall();
        }
    }

    public void OnBallIn(bool isUser,int score)
    {
        // The suffix follows the point count: 1 shows "1 PT" and 2 shows "2 PTS".
        Instance<UIGame>.instance.show_event(isUser, Instance<Ball>.instance.shoot_player.number, score + (score == 1 ? " PT" : " PTS"));
        // A free throw only adds points. A field goal also hands possession over through OnBallIn
        // and OnParaBallIn, but only while quarter time remains; a basket at zero still counts,
        // with no handoff.
        if ((Instance<Ball>.instance.isFreeThrow && count_FreeThrow != 0) || isInState(CourtStateFreeThrow.getInstance()))
        {
            if (isUser)
            {
                teamUser.Score += score;
            }
            else
            {
                teamComputer.Score += score;
            }
        }
        else
        {
            if (isUser)
            {
                teamUser.Score += score;
                if (quarter_timeRemaining > 0)
                {
                    teamUser.OnBallIn();
                    teamComputer.OnParaBallIn();
                }      
            }
            else
            {
                teamComputer.Score += score;
                if (quarter_timeRemaining > 0)
                {
                    teamUser.OnParaBallIn();
                    teamComputer.OnBallIn();
                }
            }
        }
        
                               
        ui_refreshScore();
        labelShootPerecnt.gameObject.SetActiveRecursively(true);
        labelShootPerecnt.text = "+" + score.ToString();
        // Maps the ball's screen position onto an 800×480 UI space centered on the origin. On a
        // 1600×960 screen, a ball at pixel (1200, 480) gives 1200/1600×800−400 = 200 and
        // 480/960×480−240 = 0.
        labelShootPerecnt.transform.localPosition = new Vector3(Instance<CameraController>.instance.cameraMain.WorldToScreenPoint(Instance<Ball>.instance.getPosition()).x / Screen.width * 800 - 400, Instance<CameraController>.instance.cameraMain.WorldToScreenPoint(Instance<Ball>.instance.getPosition()).y / Screen.height * 480 - 240, 0);
        TweenPosition tp = labelShootPerecnt.GetComponent<TweenPosition>(); tp.enabled = true;
        tp.from = Instance<Court>.instance.labelShootPerecnt.transform.localPosition;
        // The label rises 15 units over 1 second, while the alpha tween below starts after 0.7
        // seconds and fades it out over 0.5 seconds, so it vanishes just as the rise ends.
        tp.to = MathHelper.setOffestY(Instance<Court>.instance.labelShootPerecnt.transform.localPosition, 15);
        tp.duration = 1f;
        tp.ResetToBeginning();
        tp.PlayForward();

        TweenAlpha ta = labelShootPerecnt.GetComponent<TweenAlpha>();ta.delay = .7f;
        ta.enabled = true;
        ta.from = 1;
        ta.to = 0;
        ta.duration = .5f;
        ta.ResetToBeginning();
        ta.PlayForward();
    }

    public void OnFreeThrowEnd()
    {
        // The final free throw is handled like a shot, so possession is cleared the same way, and
        // then the user team leaves all-AI control.
        OnShoot(Instance<Ball>.instance.shoot_player);
        teamUser.setIsAllAI(false);
    }

    public void setNoOffenseTeam()
    {
        teamUser.setIsOffense(false);
        teamComputer.setIsOffense(false);
    }

    public void OnQuarterEnd()
    {
        do_quarter_end();
    }

    /// <summary>
    /// Quarters 1 to 4 take their label from Global.str_quarter[quarter_num − 1]; from 5 on, the
    /// label is "OT" plus OTCount and the clock is set to 60 seconds instead of quarter_time.
    /// </summary>
    public void resetQuarterTime()
    {
        quarter_timeRemaining = quarter_time;
        if (quarter_num < 5)
        {
            lableQuarterNum.text = Global.str_quarter[quarter_num - 1];
        }
        else
        {
            lableQuarterNum.text = "OT" + OTCount;
            quarter_timeRemaining = 60f;         //固定延长赛60S
        }
        labelQuarterTime.text = MathHelper.floatToClockFormat(quarter_timeRemaining);
        // The shot-clock label is reset to 15 and shown again, because time_updateGameTime hides
        // it when the quarter clock runs below the shot clock.
        lableOffenseTime.text = "15";
        lableOffenseTime.enabled = true;

        // If the user had 20 points at the last reset and now has 34, the quarter's 14 points
        // replace quarterScore_Max when they exceed it. The baseline then moves to 34.
        if (quarterScore_Max < (teamUser.Score - quarterScore))
        {
            quarterScore_Max = teamUser.Score - quarterScore;
        }
        quarterScore = teamUser.Score;
    }

    /// <summary>
    /// Loads each team's logo by its data number and animates both into place. It mirrors the logos
    /// on the pause screen, shows the starting clock, zeroes the stat tallies, picks a host team
    /// and trims scene objects by phone tier.
    /// </summary>
    public void ui_init()
    {
        lableTeamUserName.text = teamUser.data.data_name_abbr;
        lableTeamComputerName.text = teamComputer.data.data_name_abbr;

        userLogo = Resources.Load("Logo/" + this.teamUser.data.data_number, typeof(Texture)) as Texture;
        comLogo = Resources.Load("Logo/" + this.teamComputer.data.data_number, typeof(Texture)) as Texture;
        textureTeamUserLogo.mainTexture = userLogo;
        textureTeamComLogo.mainTexture = comLogo;
        textureTeamUserLogo.MakePixelPerfect();
        textureTeamComLogo.MakePixelPerfect();

        // Both logos wait 3 seconds before shrinking into the scoreboard.
        setAnimation(textureTeamUserLogo, 3f, true);
        setAnimation(textureTeamComLogo, 3f, false);

        textureTeamUserLogo_Pause.mainTexture = textureTeamUserLogo.mainTexture;
        textureTeamComLogo_Pause.mainTexture = textureTeamComLogo.mainTexture;
        textureTeamUserLogo_Pause.MakePixelPerfect();
        textureTeamComLogo_Pause.MakePixelPerfect();
        MathHelper.fitXPos(textureTeamUserLogo_Pause);
        MathHelper.fitXPos(textureTeamComLogo_Pause);

        quarter_timeRemaining = quarter_time;
        labelQuarterTime.text = MathHelper.floatToClockFormat(quarter_timeRemaining);

        count_PauseData_User = new int[8];
        count_PauseData_Com = new int[8];

        for (int i = 0; i < count_PauseData_Com.Length; i++)
        {
            count_PauseData_Com[i] = 0;
            count_PauseData_User[i] = 0;
        }

        labelShootPerecnt.gameObject.SetActiveRecursively(false);

        homeCourtIndex = 0;
        // The int overload returns 0 or 1, so each side hosts with even odds.
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            homeCourtIndex = UIChooseTeam.indexInTeamData_User;
        }
        else
        {
            homeCourtIndex = UIChooseTeam.indexInTeamData_Com;
        }

        // Loads the arena and applies the host team's colors and textures before the center-court
        // logo is set below.
        setCourtColor(homeCourtIndex);

        // LOW phones destroy both the center-court logo and the crowd. Other phones show the
        // host's logo at center court, and any phone that is not HIGH still drops the crowd, so
        // only HIGH phones keep it.
        if (MyScreen.phoneType == PhoneType.LOW)
        {
            transLogo.gameObject.SetActiveRecursively(false);
            Destroy(transLogo.gameObject);            

            ojPeople.SetActiveRecursively(false);
            Destroy(ojPeople);
        }
        else
        {
            if (homeCourtIndex == UIChooseTeam.indexInTeamData_User)
            {
                transLogo.renderer.material.mainTexture = textureTeamUserLogo.mainTexture;
                homeCourtIndex = UIChooseTeam.indexInTeamData_User;
            }
            else
            {
                transLogo.renderer.material.mainTexture = textureTeamComLogo.mainTexture;
                homeCourtIndex = UIChooseTeam.indexInTeamData_Com;
            }

            // Keeps the texture's aspect with the longer side at 0.4. A 200×100 logo gives a scale
            // of (0.4, 1, 0.2), and a 100×200 logo gives (0.2, 1, 0.4).
            if (transLogo.renderer.material.mainTexture.width > transLogo.renderer.material.mainTexture.height)
            {
                transLogo.localScale = new Vector3(.4f, 1, .4f * transLogo.renderer.material.mainTexture.height / transLogo.renderer.material.mainTexture.width);
            }
            else
            {
                transLogo.localScale = new Vector3(.4f * transLogo.renderer.material.mainTexture.width / transLogo.renderer.material.mainTexture.height, 1, .4f);
            }

            if (MyScreen.phoneType != PhoneType.HIGH)
            {
                ojPeople.SetActiveRecursively(false);
                Destroy(ojPeople);
            }
        }       
    }

    private void setCourtColor(int index)
    {
        if (MyScreen.phoneType == PhoneType.LOW)
        {
            // The scene prefab depends on phone tier, and it is parented under the common scene
            // before batching.
            ojScene =Instantiate(Resources.Load("Scene/simpleScene", typeof(GameObject))) as GameObject; 
        }
        else
        {
            ojScene = Instantiate(Resources.Load("Scene/normalScene", typeof(GameObject))) as GameObject; 
        }
        ojScene.transform.parent = ojCommonScene.transform;
        // Runs after the parenting above, so the newly loaded scene is included in the static
        // batch.
        StaticBatchingUtility.Combine(ojCommonScene);
            
        // World Cup mode always uses the green palette. Otherwise an index under 30 uses its own
        // palette entry. Index 30 or 31 draws each of the four colors separately from the first 30
        // entries, so they can come from different palettes. A higher index leaves the colors
        // unchanged.
        if (UIChooseMode.gameMode == GameMode.WORLDCUP)
        {
            material_line.color = Global.Green_LineColor;
            material_ground.color = Global.Green_GroundColor;
            material_threeseconds_in.color = Global.Green_ThreeSecondColor_in;
            material_threeseconds_out.color = Global.Green_ThreeSecondColor_Out;
        }
        else
        {
            if (index < 30)//不是无主
            {
                material_line.color = Global.LineColor[index];
                material_ground.color = Global.GroundColor[index];
                material_threeseconds_in.color = Global.ThreeSecondColor_In[index];
                material_threeseconds_out.color = Global.ThreeSecondColor_Out[index];
            }
            else
            {
                if (index < 32)//无主
                {
                    material_line.color = Global.LineColor[UnityEngine.Random.Range(0, 30)];
                    material_ground.color = Global.GroundColor[UnityEngine.Random.Range(0, 30)];
                    material_threeseconds_in.color = Global.ThreeSecondColor_In[UnityEngine.Random.Range(0, 30)];
                    material_threeseconds_out.color = Global.ThreeSecondColor_Out[UnityEngine.Random.Range(0, 30)];
                }
            }
        }

        // The first color group containing the index decides the basket, second-floor, billboard
        // and bench textures; LOW phones skip the bench texture. An index in none of the groups
        // leaves all four unchanged.
        if (MathHelper.isArrayHaveNum(Global.indexColor_RedBlue, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.RedBlue_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.RedBlue_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.RedBlue_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.RedBlue_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_BlackBlue, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.BlackBlue_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.BlackBlue_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.BlackBlue_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.BlackBlue_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_BlackRed, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.BlackRed_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.BlackRed_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.BlackRed_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.BlackRed_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_BlackYellow, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.BlackYellow_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.BlackYellow_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.BlackYellow_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.BlackYellow_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_YellowBlue, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.YellowBlue_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.YellowBlue_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.YellowBlue_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.YellowBlue_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_Green, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.Green_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.Green_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.Green_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.Green_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_Yellow, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.Yellow_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.Yellow_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.Yellow_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.Yellow_Bench_Index, typeof(Texture)) as Texture;
            }
        }
        else if (MathHelper.isArrayHaveNum(Global.indexColor_Brown, index))
        {
            material_basketry.mainTexture = Resources.Load("Scene/basketry" + Global.Brown_Basketry_Index, typeof(Texture)) as Texture;

            material_secondfloor.mainTexture = Resources.Load("Scene/secondfloor" + Global.Brown_SecondFloor_index, typeof(Texture)) as Texture;

            material_billboard.mainTexture = Resources.Load("Scene/billboard" + Global.Brown_Billboard_index, typeof(Texture)) as Texture;
            if (MyScreen.phoneType != PhoneType.LOW)
            {
                material_bench.mainTexture = Resources.Load("Scene/bench" + Global.Brown_Bench_Index, typeof(Texture)) as Texture;
            }
        }

        // The advert starts at a random offset of 0.0 to 0.9 in steps of 0.1 before changeUv
        // begins scrolling it.
        material_ad_changeuv.SetTextureOffset("_MainTex", new Vector2(0, UnityEngine.Random.Range(0, 10) * 0.1f));
        StartCoroutine(changeUv());

        if (MyScreen.phoneType == PhoneType.HIGH)
        {
            StartCoroutine(getFlashLight());
        }
    }

    /// <summary>
    /// After the delay, the logo shrinks from its texture's native size to 25×25 and slides from
    /// below the screen (y −220) up to y 4. The user logo moves from x −10 to 5 and the computer
    /// logo mirrors it. All three tweens share the delay and the 0.5-second duration, so they move
    /// as one.
    /// </summary>
    public void setAnimation(UITexture textureLogo, float delay, bool isUser)
    {
        TweenWidth tw = textureLogo.GetComponent<TweenWidth>(); tw.enabled = true;
        //因为旋转是UITexture是单位。所以使用操作mesh的tween:TweenWidth
        tw.from = textureLogo.mainTexture.width;
        tw.to = 25;
        tw.delay = delay;
        tw.duration = 0.5f;
        tw.ResetToBeginning();
        tw.PlayForward();

        TweenHeight th = textureLogo.GetComponent<TweenHeight>(); th.enabled = true;
        th.from = textureLogo.mainTexture.height;
        th.to = 25;
        th.delay = delay;
        th.duration = 0.5f;
        th.ResetToBeginning();
        th.PlayForward();

        TweenPosition tp = textureLogo.GetComponent<TweenPosition>(); tp.enabled = true;
        if (isUser)
        {
            tp.from = new Vector3(-10, -220, 0);
            tp.to = new Vector3(5, 4, 0);
        }
        else
        {
            tp.from = new Vector3(10, -220, 0);
            tp.to = new Vector3(-5, 4, 0);
        }
        tp.delay = delay;
        tp.duration = 0.5f;
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    public void ui_refreshScore()
    {
        labelTeamUserScore.text = teamUser.Score.ToString();
        labelTeamComputerScore.text = teamComputer.Score.ToString();
    }

    public string ui_getPauseData(PauseDataType pauseDataType,bool isUser)
    {
        // FIELDGOALS divides the made count by the SHOTS slot and truncates the percentage: 7 of
        // 12 gives 58.33 and shows "58%". PASSES divides by the separate pass total instead. A
        // zero denominator shows "0%", and every other type returns its raw count.
        if (pauseDataType == PauseDataType.FIELDGOALS)
        {
            if (isUser)
            {
                if (count_PauseData_User[(int)PauseDataType.SHOTS] == 0)
                {
                    return "0%";
                }
                return (int)((float)count_PauseData_User[(int)pauseDataType] / count_PauseData_User[(int)PauseDataType.SHOTS] * 100) + "%";
            }
            else
            {
                if (count_PauseData_Com[(int)PauseDataType.SHOTS] == 0)
                {
                    return "0%";
                }
                return (int)((float)count_PauseData_Com[(int)pauseDataType] / count_PauseData_Com[(int)PauseDataType.SHOTS] * 100) + "%";
            }
        }
        else if (pauseDataType == PauseDataType.PASSES)
        {
            if (isUser)
            {
                if (count_pauseData_PassTotal_User == 0)
                {
                    return "0%";
                }
                return (int)((float)count_PauseData_User[(int)pauseDataType] / count_pauseData_PassTotal_User * 100) + "%";
            }
            else
            {
                if (count_pauseData_PassTotal_Com == 0)
                {
                    return "0%";
                }
                return (int)((float)count_PauseData_Com[(int)pauseDataType] / count_pauseData_PassTotal_Com * 100) + "%";
            }
        }

        if (isUser)
        {
            return count_PauseData_User[(int)pauseDataType].ToString();
        }
        else
        {
            return count_PauseData_Com[(int)pauseDataType].ToString();
        }
    }

    /// <summary>
    /// Does nothing while a restart is pending, during an unfinished tutorial that is not on the
    /// real-game step, or outside the playing state, so both clocks freeze during fouls, free
    /// throws and breaks.
    /// </summary>
    public void time_updateGameTime()
    {
        if (Instance<Ball>.instance.isInvokeingRestartGame)
        {
            return;
        }

        if(!GameData.IsFinishTutorial && TutorialController.preTutorialType != TutorialType.Game_RealGame)
        {
            return;
        }

        if (!isInState(CourtStatePlaying.getInstance()))
        {
            return;
        }

        quarter_timeRemaining -= Time.deltaTime;
        labelQuarterTime.text = MathHelper.floatToClockFormat(quarter_timeRemaining);

        // Reaching zero ends the quarter and skips the shot clock for this frame. In the last 3
        // seconds, the countdown display starts once, guarded by isCountingDown.
        if (quarter_timeRemaining <= 0)
        {
            OnQuarterEnd();
            return;
        }
        else if (quarter_timeRemaining <= 3f)
        {
            if (!Instance<UIGame>.instance.isCountingDown)
            {
                Instance<UIGame>.instance.show_countdown();
            }
        }

        if (teamUser.getIsOffense())
        {
            teamUser.time_offense -= Time.deltaTime;
            // The shot clock can't outlast the quarter. With 10 seconds on it and 6 left in the
            // quarter, it drops to 6 and the label is hidden, because the quarter will end first.
            if (teamUser.time_offense > quarter_timeRemaining)
            {
                teamUser.time_offense = quarter_timeRemaining;
                lableOffenseTime.enabled = false;
            }

            // Above 3 seconds, whole seconds are shown by truncation (7.8 shows "7"); at 3 or
            // below, one decimal place is shown (2.44 shows "2.4").
            if (teamUser.time_offense > 3)
            {
                lableOffenseTime.text = ((int)teamUser.time_offense).ToString();
            }
            else
            {
                lableOffenseTime.text = teamUser.time_offense.ToString("#0.0");
            }

            // An expired shot clock shows a violation for the user's controlled player and goes
            // through do_foul with BACKCOURT against the user team.
            if (teamUser.time_offense <= 0)
            {
                Instance<UIGame>.instance.show_event(true, teamUser.player_control.number, "Shot Clock Violation");

                do_foul(FoulType.BACKCOURT, TeamType.USER);
            }
        }
        else if (teamComputer.getIsOffense())
        {
            teamComputer.time_offense -= Time.deltaTime;
            if (teamComputer.time_offense > quarter_timeRemaining)
            {
                teamComputer.time_offense = quarter_timeRemaining;
                lableOffenseTime.enabled = false;
            }

            if (teamComputer.time_offense > 3)
            {
                lableOffenseTime.text = ((int)teamComputer.time_offense).ToString();
            }
            else
            {
                lableOffenseTime.text = teamComputer.time_offense.ToString("#0.0");
            }

            if (teamComputer.time_offense <= 0)
            {
                // The event shows the computer's ball holder, or player 0 if nobody holds the
                // ball, before the same BACKCOURT foul is raised against the computer.
                if (teamComputer.IsAnyOneControlBall())
                {
                    Instance<UIGame>.instance.show_event(false, teamComputer.getPlayer_ControlBall().number, "Shot Clock Violation");
                }
                else
                {
                    Instance<UIGame>.instance.show_event(false, teamComputer.getPlayer(0).number, "Shot Clock Violation");
                }

                do_foul(FoulType.BACKCOURT, TeamType.COMPUTER);
            }
        }
    }

    /// <summary>
    /// Opens the game-over UI and hides all five players on both teams.
    /// </summary>
    public void showGameOver()
    {
        Instance<UIGame>.instance.show_gameover();
        for (int i = 0; i < 5; i++)
        {
            teamUser.getPlayer(i).hide();
            teamComputer.getPlayer(i).hide();
        }
    }
}
