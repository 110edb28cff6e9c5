/*
 * Runs a team-selection screen where the user and a computer opponent each browse team logos in a
 * five-slot carousel, filtered by a location index. Awake loads 32 logo textures, and ui_init and
 * the location buttons fill both carousels through setUserLogo and setComLogo. The left/right
 * methods move the carousel's centre slot, refill the neighbour slot and start tweens through
 * changingTexture. FixedUpdate's checkDepth re-stacks draw depth once the new centre logo
 * overtakes its neighbour, and then calls setTeamInfo to refresh the labels and the public static
 * selection fields.
 */
using UnityEngine;

public class UIChooseTeam : Instance<UIChooseTeam>
{
    /// <summary>
    /// Index of the selected team in the 32-entry team and logo tables. It is written by
    /// setUserLogo, setComLogo, the setIndexInTeamData methods and, as comLevel is, kept static on
    /// the class.
    /// </summary>
    public static int indexInTeamData_User = 7;
    public static int indexInTeamData_Com = 28;

    /// <summary>
    /// Target layout per carousel position. Position 0 is the centre at full size, positions 1 and
    /// 4 flank it at 0.6 scale, and positions 2 and 3 are the tiny back positions. Entry i is
    /// applied to slot (centre + i) % 5.
    /// </summary>
    static Vector3[] pos_texture = new Vector3[]{new Vector3(-20f, 3f, 0), new Vector3(-100f, 33f, 0), new Vector3(-50f, 33f, 0), new Vector3(10f, 33f, 0), new Vector3(60f, 33f, 0)};
    static Vector3[] scale_texture = new Vector3[]{new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.6f, 0.6f, 1.0f), new Vector3(0.2f, 0.2f, 1.0f), new Vector3(0.2f, 0.2f, 1.0f), new Vector3(0.6f, 0.6f, 1.0f)};
    /// <summary>
    /// A slot that changeTexture_* has just refilled is reset to entry 2 of the scale and colour
    /// arrays, so it starts from the small, dim back look before tweening forward.
    /// </summary>
    static Color[] color_texture = new Color[]{new Color(1, 1, 1, 1), new Color(0.5f, 0.5f, 0.5f, 0.5f), new Color(0.25f, 0.25f, 0.25f, 0.25f), new Color(0.25f, 0.25f, 0.25f, 0.25f), new Color(0.5f, 0.5f, 0.5f, 0.5f)};
    /// <summary>
    /// Tween duration in seconds for a user-driven rotation. Initial layouts pass
    /// Time.fixedDeltaTime instead, so the logos settle almost at once.
    /// </summary>
    static float changeLogoSpeed = 0.5f;

    /// <summary>
    /// Indexed by team number 0 to 31. The setIndexInTeamData methods compare references against
    /// this array to map a displayed texture back to a team index.
    /// </summary>
    Texture[] textureLogos;
    public UILabel labelUserLocation;
    public UILabel labelComLocation;
    public UILabel labelTeamName_User;
    public UILabel labelTeamName_Com;
    public UILabel labelTeamLevel_User;
    public UILabel labelTeamLevel_Com;
    public UILabel labelTeamRate_User;
    public UILabel labelTeamRate_Com;
    public UITexture[] textureTeamLogo_Com;
    public UITexture[] textureTeamLogo_User;
    int indexOfLocation_User;
    int indexOfLocation_Com;
    /// <summary>
    /// Which of the five UITexture slots is currently at the centre position. The rotate methods
    /// change it modulo the array length.
    /// </summary>
    int indexOfCurrentFiveTexture_User;
    int indexOfCurrentFiveTexture_Com;
    public static int comLevel = 1;
    /// <summary>
    /// Position of the centre computer logo in a 17-step ring: teams 0 to 14 of the location block,
    /// then logo 30 at 15, then logo 31 at 16. Logo 31 is also written as -1, which is its value
    /// right after setComLogo.
    /// </summary>
    int indexOfCurrentLocation_Com; 

    int preUserLevel;   

    public UITexture textureTutorialHand;
    

    void OnDestroy()
    {
        textureLogos = null;
        base.OnDestroy();
    }

    /// <summary>
    /// Team data is loaded before the logos, because Start and setTeamInfo read LoadData.teamDatas.
    /// A logo missing from Resources leaves a null entry, because of the "as" cast.
    /// </summary>
    void Awake()
    {
        base.Awake();
        LoadData.LoadDataInResource();
        textureLogos = new Texture[32];
        for (int i = 0; i < 32; i++)
            textureLogos[i] = Resources.Load("Logo/" + i, typeof(Texture)) as Texture;
    }

    void Start()
    {
        ui_init();
        // Both logo arrays need at least five entries, because every rotation uses modulo 5.
        for (int i = 0; i < 5; i++)
        {
            MathHelper.fitXPos(textureTeamLogo_User[i]);
            MathHelper.fitXPos(textureTeamLogo_Com[i]);
        }

        AudioController.instance.play(AudioType.Music_main);

        Platform.showFeatureView();
    }

    void FixedUpdate()
    {
        checkDepth(textureTeamLogo_User, indexOfCurrentFiveTexture_User, true);
        checkDepth(textureTeamLogo_Com, indexOfCurrentFiveTexture_Com, false);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){
            handleBackEvent();
        }
    }

    /// <summary>
    /// Escape does nothing until the tutorial is finished. Otherwise it closes an open coin dialog
    /// as a "No" answer, or behaves like the Back button.
    /// </summary>
    void handleBackEvent()
    {
        if (!GameData.IsFinishTutorial)
            return;

        if (UICoinGroup.instance.isDialogShowing())
            UICoinGroup.instance.ClickDiaolg_No();
        else
            handleClick(ButtonID.BTN_UICHOOSETEAM_BACK);
    }

    public void ui_init()
    {
        indexOfLocation_User = 0;
        indexOfLocation_Com = 1;
        labelComLocation.text = Global.str_location[indexOfLocation_Com];
        labelUserLocation.text = Global.str_location[indexOfLocation_User];
        preUserLevel = -1;

        // During the tutorial, the card count is written before GameHelper.resetUserHaveTeam
        // rebuilds the owned-team lists. When the tutorial is finished, the pointing hand is
        // hidden.
        if (!GameData.IsFinishTutorial)
        {
            GameData.CardsCount[7] = 1;
            Platform.flurryTutorial(9);
        }
        else
            textureTutorialHand.gameObject.SetActiveRecursively(false);

        GameHelper.resetUserHaveTeam();
        setUserLogo();
        setComLogo();
    }

    /// <summary>
    /// Requires a non-empty owned-team list for the current location. Position 0 gets the first
    /// team, position 1 gets the second (or the first again if it is the only one), and position 4
    /// gets the last team, so both neighbours wrap around the list. Slots 2 and 3 keep their old
    /// textures.
    /// </summary>
    void setUserLogo()
    {
        indexOfCurrentFiveTexture_User = 0;

        if (indexOfLocation_User == 0)
            indexInTeamData_User = GameHelper.indexHaveTeam_East[0];
        else
            indexInTeamData_User = GameHelper.indexHaveTeam_West[0];

        // This runs before the logos are assigned, because it only depends on
        // indexInTeamData_User, which was just set from entry 0 of the list.
        setTeamInfo(true);

        if (indexOfLocation_User == 0)
        {
            textureTeamLogo_User[0].mainTexture = textureLogos[GameHelper.indexHaveTeam_East[0]];
            textureTeamLogo_User[0].MakePixelPerfect();

            if (GameHelper.indexHaveTeam_East.Count == 1)
                textureTeamLogo_User[1].mainTexture = textureLogos[GameHelper.indexHaveTeam_East[0]];
            else
                textureTeamLogo_User[1].mainTexture = textureLogos[GameHelper.indexHaveTeam_East[1]];
            textureTeamLogo_User[1].MakePixelPerfect();

            textureTeamLogo_User[4].mainTexture = textureLogos[GameHelper.indexHaveTeam_East[GameHelper.indexHaveTeam_East.Count - 1]];
            textureTeamLogo_User[4].MakePixelPerfect();
        }
        else
        {
            textureTeamLogo_User[0].mainTexture = textureLogos[GameHelper.indexHaveTeam_West[0]];
            textureTeamLogo_User[0].MakePixelPerfect();

            if (GameHelper.indexHaveTeam_West.Count == 1)
                textureTeamLogo_User[1].mainTexture = textureLogos[GameHelper.indexHaveTeam_West[0]];
            else
                textureTeamLogo_User[1].mainTexture = textureLogos[GameHelper.indexHaveTeam_West[1]];
            textureTeamLogo_User[1].MakePixelPerfect();

            textureTeamLogo_User[4].mainTexture = textureLogos[GameHelper.indexHaveTeam_West[GameHelper.indexHaveTeam_West.Count - 1]];
            textureTeamLogo_User[4].MakePixelPerfect();
        }

        changingTexture(textureTeamLogo_User, indexOfCurrentFiveTexture_User, Time.fixedDeltaTime);
    }

    void setComLogo()
    {
        // Resets the ring to team 0 of the location block. indexInTeamData_Com is computed as 15
        // times the location, so the code assumes that location L's teams are entries 15*L to
        // 15*L+14.
        indexOfCurrentLocation_Com = 0;
        indexOfCurrentFiveTexture_Com = 0;
        indexInTeamData_Com = 15 * indexOfLocation_Com;
        setTeamInfo(false);

        int k = 0;
        // Slots 0 to 3 take the first four teams whose data_location matches the location. Slot 4
        // gets logo 31, which matches ring position -1 to the left of team 0.
        for (int i = 0; i < 32; i++)
        {
            if (k <= 4 && LoadData.teamDatas[i].data_location == Global.str_location[indexOfLocation_Com])
            {
                if (k < 4)
                {
                    textureTeamLogo_Com[k].mainTexture = textureLogos[i];
                    textureTeamLogo_Com[k].MakePixelPerfect();
                }
                else
                {
                    textureTeamLogo_Com[k].mainTexture = textureLogos[31];
                    textureTeamLogo_Com[k].MakePixelPerfect();
                }

                k++;

                if (k == 5)
                    break;
            }
        }

        // In the tutorial, four left steps move the ring counter from 0 to -1, then 15, 14 and 13.
        // With the default location 1, the centre lands on team 13 + 15 = 28, the same as the
        // field's initial value. Each step also plays the change sound.
        if (!GameData.IsFinishTutorial)
        {
            UIChooseTeam.instance.changeLogoTowardLeft(TeamType.COMPUTER);
            UIChooseTeam.instance.changeLogoTowardLeft(TeamType.COMPUTER);
            UIChooseTeam.instance.changeLogoTowardLeft(TeamType.COMPUTER);
            UIChooseTeam.instance.changeLogoTowardLeft(TeamType.COMPUTER);
        }

        changingTexture(textureTeamLogo_Com, indexOfCurrentFiveTexture_Com, Time.fixedDeltaTime);
    }

    /// <summary>
    /// For the computer side, the neighbour is refilled from the ring counter, so the order of
    /// these calls does not matter. For the user side, setIndexInTeamData_User must run before
    /// changeTexture_User, because changeTexture_User looks up the new centre team in the owned
    /// list.
    /// </summary>
    public void changeLogoTowardLeft(TeamType teamType)
    {
        if(teamType == TeamType.COMPUTER) {
            indexOfCurrentFiveTexture_Com = indexOfCurrentFiveTexture_Com - 1 < 0 ? textureTeamLogo_Com.Length - 1 : indexOfCurrentFiveTexture_Com - 1;
            changeTexture_Com(true);
            setIndexInTeamData_Com();

            changingTexture(textureTeamLogo_Com, indexOfCurrentFiveTexture_Com, changeLogoSpeed);
        }
        else {
            indexOfCurrentFiveTexture_User = indexOfCurrentFiveTexture_User - 1 < 0 ? textureTeamLogo_User.Length - 1 : indexOfCurrentFiveTexture_User - 1;
            setIndexInTeamData_User();
            changeTexture_User(true);

            changingTexture(textureTeamLogo_User, indexOfCurrentFiveTexture_User, changeLogoSpeed);
        }

        AudioController.instance.play(AudioType.Sound_changeModeOrTeam);
    }

    public void changeLogoTowardRight(TeamType teamType)
    {
        if (teamType == TeamType.COMPUTER)
        {
            indexOfCurrentFiveTexture_Com = indexOfCurrentFiveTexture_Com + 1 >= textureTeamLogo_Com.Length ? 0 : indexOfCurrentFiveTexture_Com + 1;
            changeTexture_Com(false);
            setIndexInTeamData_Com();

            changingTexture(textureTeamLogo_Com, indexOfCurrentFiveTexture_Com, changeLogoSpeed);
        }
        else
        {
            indexOfCurrentFiveTexture_User = indexOfCurrentFiveTexture_User + 1 >= textureTeamLogo_User.Length ? 0 : indexOfCurrentFiveTexture_User + 1;
            setIndexInTeamData_User();
            changeTexture_User(false);

            changingTexture(textureTeamLogo_User, indexOfCurrentFiveTexture_User, changeLogoSpeed);
        }

        AudioController.instance.play(AudioType.Sound_changeModeOrTeam);
    }

    /// <summary>
    /// Finds the first team whose logo is the texture now at the centre. If nothing matches, the
    /// previous value is kept.
    /// </summary>
    void setIndexInTeamData_User()
    {
        for (int i = 0; i < 32; i++)
        {
            if (textureTeamLogo_User[indexOfCurrentFiveTexture_User].mainTexture == textureLogos[i])
            {
                indexInTeamData_User = i;
                return;
            }
        }
    }

    void setIndexInTeamData_Com()
    {
        for (int i = 0; i < 32; i++)
        {
            if (textureTeamLogo_Com[indexOfCurrentFiveTexture_Com].mainTexture == textureLogos[i])
            {
                indexInTeamData_Com = i;
                return;
            }
        }
    }

    /// <summary>
    /// Refills the neighbour slot on the side being moved toward: position 4 for a left step, with
    /// the previous owned team, and position 1 for a right step, with the next one. Both wrap
    /// around. For example, with East list [3, 7, 9] and centre team 3, a left step gives index -1,
    /// which wraps to 2, so the slot shows team 9. If the centre team is not in the list, IndexOf
    /// returns -1, so a left step takes the last entry and a right step takes entry 0.
    /// </summary>
    void changeTexture_User(bool isTowardLeft)
    {
        if (isTowardLeft)
        {
            if (indexOfLocation_User == 0)
            {
                int index = GameHelper.indexHaveTeam_East.IndexOf(indexInTeamData_User) - 1;
                if (index < 0)
                    index = GameHelper.indexHaveTeam_East.Count - 1;

                textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 4) % 5].mainTexture = textureLogos[GameHelper.indexHaveTeam_East[index]];
            }
            else
            {
                int index = GameHelper.indexHaveTeam_West.IndexOf(indexInTeamData_User) - 1;
                if (index < 0)
                    index = GameHelper.indexHaveTeam_West.Count - 1;

                textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 4) % 5].mainTexture = textureLogos[GameHelper.indexHaveTeam_West[index]];
            }
            textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 4) % 5].MakePixelPerfect();
            textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 4) % 5].transform.localScale = scale_texture[2];
            textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 4) % 5].color = color_texture[2];
        }
        else
        {
            if (indexOfLocation_User == 0)
            {
                int index = GameHelper.indexHaveTeam_East.IndexOf(indexInTeamData_User) + 1;
                if (index == GameHelper.indexHaveTeam_East.Count)
                    index = 0;

                textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 1) % 5].mainTexture = textureLogos[GameHelper.indexHaveTeam_East[index]];
            }
            else
            {
                int index = GameHelper.indexHaveTeam_West.IndexOf(indexInTeamData_User) + 1;
                if (index == GameHelper.indexHaveTeam_West.Count)
                    index = 0;

                textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 1) % 5].mainTexture = textureLogos[GameHelper.indexHaveTeam_West[index]];
            }
            textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 1) % 5].MakePixelPerfect();
            textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 1) % 5].transform.localScale = scale_texture[2];
            textureTeamLogo_User[(indexOfCurrentFiveTexture_User + 1) % 5].color = color_texture[2];
        }
    }

    /// <summary>
    /// The counter still holds the old centre's ring position, while the slot index is already the
    /// new one. A left step fills the new centre's left neighbour at old position minus 2; a right
    /// step fills the right neighbour at old position plus 2. The special cases map positions 15
    /// and 16 (-1) to logos 30 and 31, and re-base the counter when it crosses the ring ends.
    /// </summary>
    void changeTexture_Com(bool isTowardLeft)
    {
        if (isTowardLeft)
        {
            if(indexOfCurrentLocation_Com == 1)
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].mainTexture = textureLogos[31];
            else if(indexOfCurrentLocation_Com == 0)
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].mainTexture = textureLogos[30];
            else if(indexOfCurrentLocation_Com == -1){
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].mainTexture = textureLogos[14 + indexOfLocation_Com * 15];
                // Set to 16 so that the decrement below leaves 15, the position of logo 30.
                indexOfCurrentLocation_Com = 16;
            }
            else {
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].mainTexture = textureLogos[(indexOfCurrentLocation_Com - 2) + indexOfLocation_Com * 15];
            }

            indexOfCurrentLocation_Com -- ;

            textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].MakePixelPerfect();
            textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].transform.localScale = scale_texture[2];
            textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 4) % 5].color = color_texture[2];
        }
        else
        {
            if(indexOfCurrentLocation_Com == 13)
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].mainTexture = textureLogos[30];
            else if(indexOfCurrentLocation_Com == 14)
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].mainTexture = textureLogos[31];
            else if(indexOfCurrentLocation_Com == 15){
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].mainTexture = textureLogos[(indexOfLocation_Com) * 15];
                // Set to -2 so that the increment below leaves -1, the position of logo 31.
                indexOfCurrentLocation_Com = -2;
            }
            else {
                textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].mainTexture = textureLogos[(indexOfCurrentLocation_Com + 2) + indexOfLocation_Com * 15];
            }
            indexOfCurrentLocation_Com ++ ;
            
            textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].MakePixelPerfect();
            textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].transform.localScale = scale_texture[2];
            textureTeamLogo_Com[(indexOfCurrentFiveTexture_Com + 1) % 5].color = color_texture[2];
        }
    }

    /// <summary>
    /// For example, with index 2, slot 2 moves to the centre, slot 3 to position 1, slot 4 to
    /// position 2, slot 0 to position 3 and slot 1 to position 4. Every slot's GameObject must
    /// carry TweenPosition, TweenScale and TweenColor components.
    /// </summary>
    public void changingTexture(UITexture[] texture, int index, float speed)
    {
        for (int i = 0; i < 5; i ++)
        {
            // start change position
            TweenPosition tweenPosition = texture[(index + i) % 5].gameObject.GetComponent<TweenPosition>();
            tweenPosition.enabled = true;
            // The tween starts from the current transform rather than the old target, so a
            // rotation started mid-animation continues from where the logo is.
            tweenPosition.from = texture[(index + i) % 5].transform.localPosition;
            tweenPosition.to = pos_texture[i];
            tweenPosition.method = UITweener.Method.EaseOut;
            tweenPosition.duration = speed;
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();

            // start change scale
            TweenScale tweenScale = texture[(index + i) % 5].gameObject.GetComponent<TweenScale>();
            tweenScale.enabled = true;
            tweenScale.from = texture[(index + i) % 5].transform.localScale;
            tweenScale.to = scale_texture[i];
            tweenScale.method = UITweener.Method.EaseOut;
            tweenScale.duration = speed;
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();

            // start change color
            TweenColor tweenColor = texture[(index + i) % 5].gameObject.GetComponent<TweenColor>();
            tweenColor.enabled = true;
            tweenColor.from = texture[(index + i) % 5].color;
            tweenColor.to = color_texture[i];
            tweenColor.method = UITweener.Method.EaseOut;
            tweenColor.duration = speed;
            tweenColor.ResetToBeginning();
            tweenColor.PlayForward();
        }
    }

    /// <summary>
    /// Fires when the centre slot is closer to the centre x than its position-1 neighbour. The
    /// depth test stops it from repeating every FixedUpdate: after re-stacking, the centre at depth
    /// 50 outranks both neighbours at 49 until the centre index changes. So the labels switch when
    /// the logo overtakes its neighbour, not when the tween ends.
    /// </summary>
    void checkDepth(UITexture[] texture, int index, bool isUser)
    {
        if (Mathf.Abs(texture[index].transform.localPosition.x - pos_texture[0].x) < Mathf.Abs(texture[(index + 1) % 5].transform.localPosition.x - pos_texture[0].x))
        {
            if ((texture[index].depth < texture[(index + 1) % 5].depth) || (texture[index].depth < texture[(index + 4) % 5].depth))
            {
                texture[index].depth = 50;
                texture[(index + 1) % 5].depth = 49;
                texture[(index + 2) % 5].depth = 48;
                texture[(index + 3) % 5].depth = 48;
                texture[(index + 4) % 5].depth = 49;

                setTeamInfo(isUser);
            }
        }
    }

    /// <summary>
    /// The quick-play parameters are recomputed only when the user team's level differs from the
    /// cached one. ui_init sets the cache to -1, so the first call always applies them.
    /// </summary>
    void setTeamInfo(bool isUser)
    {
        if (GameData.TeamLevel[indexInTeamData_User] != preUserLevel)
        {
            GameHelper.setParaTeam_QuickPlay(GameData.TeamLevel[indexInTeamData_User]);
            preUserLevel = GameData.TeamLevel[indexInTeamData_User];
        }

        if (isUser)
        {
            labelTeamName_User.text = LoadData.teamDatas[indexInTeamData_User].data_name.ToUpper();
            labelTeamLevel_User.text = GameData.TeamLevel[indexInTeamData_User].ToString();
            labelTeamRate_User.text = LoadData.teamDatas[indexInTeamData_User].data_rate;
        }
        else
        {
            labelTeamName_Com.text = LoadData.teamDatas[indexInTeamData_Com].data_name.ToUpper();
            labelTeamRate_Com.text = LoadData.teamDatas[indexInTeamData_Com].data_rate;
        }

        // The computer level is read after the parameters are set for the user's level, and on
        // both branches. This means changing the user team can also change the computer level
        // shown.
        labelTeamLevel_Com.text = GameHelper.quickplay_para_level[indexInTeamData_Com].ToString();
        comLevel = GameHelper.quickplay_para_level[indexInTeamData_Com];
    }

    public void handleClick(ButtonID id)
    {
        // Until the tutorial is finished, only the Next button is handled.
        if ((GameData.IsFinishTutorial != true) && (id != ButtonID.BTN_UICHOOSETEAM_NEXT))
            return;

        switch (id)
        {
            case ButtonID.BTN_UICHOOSETEAM_BACK:
                SceneController.loadNextScene(1);
                break;

            case ButtonID.BTN_UICHOOSETEAM_NEXT:
                UIChooseMode.gameMode = GameMode.QUICKPLAY;

                SceneController.loadNextScene(3);
                break;

            // Location buttons cycle through Global.str_location, wrapping at both ends. They
            // rebuild that side's carousel, which also resets its centre slot to 0.
            case ButtonID.BTN_UICHOOSETEAM_COM_NEXT_LOCATION:
                indexOfLocation_Com = indexOfLocation_Com + 1 >= Global.str_location.Length ? 0 : indexOfLocation_Com + 1;
                labelComLocation.text = Global.str_location[indexOfLocation_Com];
                setComLogo();
                break;
            case ButtonID.BTN_UICHOOSETEAM_COM_PRE_LOCATION:
                indexOfLocation_Com = indexOfLocation_Com - 1 < 0 ? Global.str_location.Length - 1 : indexOfLocation_Com - 1;
                labelComLocation.text = Global.str_location[indexOfLocation_Com];
                setComLogo();
                break;

            case ButtonID.BTN_UICHOOSETEAM_USER_NEXT_LOCATION:
                indexOfLocation_User = indexOfLocation_User + 1 >= Global.str_location.Length ? 0 : indexOfLocation_User + 1;
                labelUserLocation.text = Global.str_location[indexOfLocation_User];
                setUserLogo();
                break;
            case ButtonID.BTN_UICHOOSETEAM_USER_PRE_LOCATION:
                indexOfLocation_User = indexOfLocation_User - 1 < 0 ? Global.str_location.Length - 1 : indexOfLocation_User - 1;
                labelUserLocation.text = Global.str_location[indexOfLocation_User];
                setUserLogo();
                break;
        
            default:
                LogUtils.Error("not find id: " + id);
                break;
        }
    }
}
