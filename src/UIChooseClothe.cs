/*
 * Runs the pre-match kit selection screen. Awake builds two player models, one for the user's team
 * and one for the opponent, and dresses each with a clothe texture, hair prefab, skin and shirt
 * number taken from the selected team's entry at data_star - 1. Start fills the name, level and
 * rate labels and marks the 4Min option. handleClick then handles the match-length buttons, cycles
 * the user's clothe through owned entries, goes back, or spends one heart and loads the match
 * after 1.5 seconds. quarter_time and both clothe indices are static, so they keep their values
 * after this screen is destroyed.
 */
using UnityEngine;
using System;

public class UIChooseClothe : Instance<UIChooseClothe>
{
    #region variables declaration and getter/setter	
    public GameObject prefabPlayer;
    public GameObject[] prefabHair;

	public UISprite spriteMinTag;
	public UILabel label4Min;
	public UILabel label8Min;

	/// <summary>
	/// Awake and the 4Min button set this to 60, and the 8Min button sets it to 120.
	/// </summary>
	public static int quarter_time = 60;

    private Player player_User;
    private Player player_Com;

    public UILabel labelClotheName_User;
    public UILabel labelClotheName_Com;
    public UILabel labelName_User;
    public UILabel labelName_Com;
    public UILabel labelLevel_User;
    public UILabel labelLevel_Com;
    public UILabel labelRate_User;
    public UILabel labelRate_Com;

    public UITexture textureTutorialHand;

    /// <summary>
    /// Indexes both the "Clothe/clothe" + n textures and Global.str_clothe_name. handleClick keeps
    /// it within 0..17, and its value survives between visits to this screen.
    /// </summary>
    public static int indexOfClothe_User = 11;
    /// <summary>
    /// Awake recomputes this from the opponent team every time, so its initializer is only a
    /// starting value.
    /// </summary>
    public static int indexOfClothe_Com = 2;

    public Texture textureUserClothe;
    public Texture textureComClothe;

    public GameObject ojPlayerUser;
    public GameObject ojPlayerCom;

    public GameObject ojHairUser;
    public GameObject ojHairCom;

    public GameObject ojMiddle;
    #endregion

    #region inherit from monobehavior	
    void OnDestroy()
    {
        textureUserClothe = null;
        textureComClothe = null;

        player_User = null;
        player_Com = null;

        ojPlayerUser = null;
        ojPlayerCom = null;

        ojHairUser = null;
        ojHairCom = null;

        base.OnDestroy();
    }

    void Awake()
    {
        base.Awake();

        // Team data must be loaded before LoadData.teamDatas is indexed below.
        LoadData.LoadDataInResource();
        // Reset on every visit so the match length agrees with the 4Min tag position that Start
        // sets.
        quarter_time = 60;

        // After the tutorial, a locked remembered clothe falls back to 0, which IsHaveClothe
        // always accepts. During the tutorial the stored index is kept even if it is locked.
        if (GameData.IsFinishTutorial && !IsHaveClothe(indexOfClothe_User))
        {
            indexOfClothe_User = 0;
        }

        // In WORLDCUP the clothe is the team index minus 14, so team 20 gets clothe 6. Other modes
        // use Global.clotheIndex for teams below 30, and otherwise pick 15, 16 or 17, because the
        // integer Random.Range excludes its upper bound.
        if (UIChooseMode.gameMode == GameMode.WORLDCUP)
        {
            indexOfClothe_Com = UIChooseTeam.indexInTeamData_Com - 14;
        }
        else if (UIChooseTeam.indexInTeamData_Com < 30)
        {
            indexOfClothe_Com = Global.clotheIndex[UIChooseTeam.indexInTeamData_Com];
        }
        else
        {
            indexOfClothe_Com = UnityEngine.Random.Range(15, 18);
        }

		TeamData data = LoadData.teamDatas[UIChooseTeam.indexInTeamData_User];
        ojPlayerUser = Instantiate(prefabPlayer) as GameObject;
        player_User = ojPlayerUser.GetComponent<Player>();
        
        player_User.heightType = HeightType.NORMAL;
        // "Unlit/Texture" draws the texture without scene lighting.
        player_User.getMaterial_Clothe().shader = Shader.Find("Unlit/Texture");
        textureUserClothe = Resources.Load("Clothe/clothe" + indexOfClothe_User, typeof(Texture)) as Texture;
        player_User.setClothe(textureUserClothe,indexOfClothe_User);

        
        // A hair value of 0 means no hair. A value n selects prefabHair[n - 1] and offset column n
        // - 1, so a value of 3 uses prefabHair[2].
        if (data.data_player_hair[data.data_star - 1] != 0)
        {
            ojHairUser = Instantiate(prefabHair[data.data_player_hair[data.data_star - 1] - 1]) as GameObject;
            player_User.setHair(ojHairUser.transform, Global.posHairOffest[(int)player_User.heightType][data.data_player_hair[data.data_star - 1] - 1]);
            ojHairUser.renderer.material.shader = Shader.Find("Unlit/Texture");
        }
		player_User.setSkin(data.data_player_skin[data.data_star - 1]);
		// The lookup for numberTextureIndex re-reads the same team entry as data, so both
		// arguments derive from the same shirt number.
		player_User.setNum(data.data_player_number[data.data_star - 1], LoadData.numberTextureIndex[LoadData.teamDatas[UIChooseTeam.indexInTeamData_User].data_player_number[LoadData.teamDatas[UIChooseTeam.indexInTeamData_User].data_star - 1]]);
        player_User.setEulerAngles(new Vector3(15f, 170, 0));
        player_User.heightType = HeightType.NORMAL;
        // Only x is scaled by MyScreen.factor. The user stands on the left at -1.9 and the
        // opponent on the right at 2.1.
        player_User.setPositon(new Vector3(-1.9f * MyScreen.factor, -1.02f, 8.6f));
        player_User.playAnimation(AnimationName.player_idle_hand, 1f, 0.8f);
		
		TeamData data_com = LoadData.teamDatas[UIChooseTeam.indexInTeamData_Com];

        ojPlayerCom = Instantiate(prefabPlayer) as GameObject;
        player_Com = ojPlayerCom.GetComponent<Player>();
        player_Com.heightType = HeightType.NORMAL;
        player_Com.getMaterial_Clothe().shader = Shader.Find("Unlit/Texture");

        textureComClothe = Resources.Load("Clothe/clothe" + indexOfClothe_Com, typeof(Texture)) as Texture;
        player_Com.setClothe(textureComClothe, indexOfClothe_Com);

        if (data_com.data_player_hair[data_com.data_star - 1] != 0)
        {
            ojHairCom = Instantiate(prefabHair[data_com.data_player_hair[data_com.data_star - 1] - 1]) as GameObject;
            player_Com.setHair(ojHairCom.transform, Global.posHairOffest[(int)player_User.heightType][data_com.data_player_hair[data_com.data_star - 1] - 1]);
            ojHairCom.renderer.material.shader = Shader.Find("Unlit/Texture");
        }
		player_Com.setSkin(data_com.data_player_skin[data_com.data_star - 1]);
		player_Com.setNum(data_com.data_player_number[data_com.data_star - 1], LoadData.numberTextureIndex[LoadData.teamDatas[UIChooseTeam.indexInTeamData_Com].data_player_number[LoadData.teamDatas[UIChooseTeam.indexInTeamData_Com].data_star - 1]]);
        player_Com.heightType = HeightType.NORMAL;

        player_Com.setEulerAngles(new Vector3(15f, 195f, 0));
        player_Com.setPositon(new Vector3(2.1f * MyScreen.factor, -1.02f, 8.53f));
        player_Com.playAnimation(AnimationName.player_idle_hand, 1f, 0.8f);
    }

    void Start()
    {
		// An x of -39 puts the tag under the 4Min label. The 8Min button moves it to +39 and swaps
		// the two label colours.
		this.spriteMinTag.transform.localPosition = new Vector3(-39, -15, 0);
		this.label4Min.color = Color.black;
		this.label8Min.color = Color.white;


        // The opponent's level comes from UIChooseTeam.comLevel, while the user's level is read
        // from GameData.TeamLevel.
        this.labelLevel_Com.text = UIChooseTeam.comLevel.ToString();

        this.labelRate_Com.text = LoadData.teamDatas[UIChooseTeam.indexInTeamData_Com].data_rate;
        this.labelName_Com.text = LoadData.teamDatas[UIChooseTeam.indexInTeamData_Com].data_name.ToUpper();

        this.labelLevel_User.text = GameData.TeamLevel[UIChooseTeam.indexInTeamData_User].ToString();
        this.labelRate_User.text = LoadData.teamDatas[UIChooseTeam.indexInTeamData_User].data_rate;
        this.labelName_User.text = LoadData.teamDatas[UIChooseTeam.indexInTeamData_User].data_name.ToUpper();

        this.setClotheName();

        Instance<AudioController>.instance.play(AudioType.Music_main);
		
		Platform.showFeatureView();

        // The tutorial hand is shown only while the tutorial is unfinished.
        if (GameData.IsFinishTutorial)
        {
            this.textureTutorialHand.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Platform.flurryTutorial(10);
        }

        // LEVELMODE hides ojMiddle, and every other mode shows it.
        if (UIChooseMode.gameMode == GameMode.LEVELMODE)
        {
            this.ojMiddle.gameObject.SetActiveRecursively(false);
            
            return;
        }
        else
        {
            this.ojMiddle.gameObject.SetActiveRecursively(true);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.handleBackEvent();
        }
    }
    #endregion
	
    #region popupboard common function
    /// <summary>
    /// Escape does nothing during the tutorial. If a coin dialog is open, Escape answers No to it
    /// instead of leaving the screen.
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
        }
        else
        {
            this.handleClick(ButtonID.BTN_UICHOOSECLOTHE_BACK);
        }
    }
    #endregion

    #region onclick handler
    public void handleClick(ButtonID id)
    {
        // Once startGame is scheduled, every click is ignored. This stops a second heart from
        // being spent or a back navigation racing the match load.
        if (IsInvoking("startGame") == true)
        {
            return;
        }

        // During the tutorial only the NEXT button gets through.
        if (false == GameData.IsFinishTutorial)
        {
            if (id != ButtonID.BTN_UICHOOSECLOTHE_NEXT)
            {
                return;
            }
        }

        switch (id)
        {
            case ButtonID.BTN_UICHOOSECLOTHE_4MIN:
                {
					this.spriteMinTag.transform.localPosition = new Vector3(-39, -15, 0);
					this.label4Min.color = Color.black;
					this.label8Min.color = Color.white;
					
					quarter_time = 60;
                }
                break;
            case ButtonID.BTN_UICHOOSECLOTHE_8MIN:
                {
					this.spriteMinTag.transform.localPosition = new Vector3(39, -15, 0);
					this.label4Min.color = Color.white;
					this.label8Min.color = Color.black;
                    // set time
                    quarter_time = 120;
                }
                break;
            case ButtonID.BTN_UICHOOSECLOTHE_USER_NEXT_CLOTHE:
                {
                    // Steps forward and wraps from 17 to 0, then skips locked entries. The loop
                    // always ends because 0..4 are always owned. For example, starting at 4 with 5
                    // and 6 locked and 7 unlocked, it stops at 7.
                    indexOfClothe_User = indexOfClothe_User + 1 > 17 ? 0 : indexOfClothe_User + 1;
                    
                    while (IsHaveClothe(indexOfClothe_User) == false)
                    {
                        indexOfClothe_User = indexOfClothe_User + 1 > 17 ? 0 : indexOfClothe_User + 1;
                    }
                        
                    textureUserClothe = Resources.Load("Clothe/clothe" + indexOfClothe_User, typeof(Texture)) as Texture;
                    player_User.setClothe(textureUserClothe, indexOfClothe_User);

                    this.setClotheName();
                }
                break;
            case ButtonID.BTN_UICHOOSECLOTHE_USER_PRE_CLOTHE:
                {
                    // Steps backward and wraps from 0 to 17, then moves down to the first owned
                    // index. At worst it reaches 4.
                    indexOfClothe_User = indexOfClothe_User - 1 < 0 ? 17 : indexOfClothe_User - 1;
                    
                    while (IsHaveClothe(indexOfClothe_User) == false)
                    {
                        indexOfClothe_User = indexOfClothe_User - 1 < 0 ? 17 : indexOfClothe_User - 1;
                    }

                    textureUserClothe = Resources.Load("Clothe/clothe" + indexOfClothe_User, typeof(Texture)) as Texture;
                    player_User.setClothe(textureUserClothe, indexOfClothe_User);

                    this.setClotheName();
                }
                break;
            case ButtonID.BTN_UICHOOSECLOTHE_BACK:
                {
                    // Each mode returns to a different scene index. LEVELMODE also asks
                    // UIChooseLevel to show its QUEST widget.
                    if (UIChooseMode.gameMode == GameMode.QUICKPLAY)
                    {
                        SceneController.loadNextScene(2);
                    }
                    else if (UIChooseMode.gameMode == GameMode.LEVELMODE)
                    {
                        UIChooseLevel.willShowWidgetType = WidgetType_Level.QUEST;
                        SceneController.loadNextScene(8);
                    }
                    else
                    {
                        SceneController.loadNextScene(5);
                    }
                }
                break;
            case ButtonID.BTN_UICHOOSECLOTHE_NEXT:
                {
                    // When cost succeeds, the heart animation plays and the scene change is
                    // scheduled. When it fails, ClickPlusBtn_Physical is called and no match
                    // starts.
                    if (Instance<UICoinGroup>.instance.cost(1, CoinType.HEART))
                    {
                        Instance<UICoinGroup>.instance.costHeartAniamtion();
                        Invoke("startGame", 1.5f);
                    }
                    else
                    {
                        Instance<UICoinGroup>.instance.ClickPlusBtn_Physical();
                    }

                    // This tutorial bookkeeping runs whether or not the heart was spent.
                    if (GameData.IsFinishTutorial == false)
                    {
                        Platform.setEnterRealGame();

                        this.textureTutorialHand.gameObject.SetActiveRecursively(false);

                        Platform.flurryTutorial(11);
                    }

					// The per-mode Flurry start event also fires whether or not the heart was
					// spent.
					if (UIChooseMode.gameMode == GameMode.QUICKPLAY)
					{
						Platform.flurryEventQuickPlayStart();
					}
					else if (UIChooseMode.gameMode == GameMode.LEVELMODE)
					{
						Platform.flurryLevel_Enter(UIChooseLevel.currentSelectLevel);
					}
					else
					{
						Platform.flurryEventLeaguePlayStart((int)UIChooseMode.gameMode);
					}
				}
                break;
            default:
                {
                    // Any other id is only logged.
                    LogUtils.Error("not find id: " + id);
                }
                break;
        }
    }
    #endregion
	
    #region method	
    /// <summary>
    /// Called only by name through Invoke, and handleClick's IsInvoking check depends on this exact
    /// name.
    /// </summary>
    void startGame()
    {
        SceneController.loadNextScene(4);
    }

    /// <summary>
    /// Indices 0..4 are always owned. Higher indices read IsUnlockClothe[index - 5], so index 17
    /// checks entry 12.
    /// </summary>
    bool IsHaveClothe(int index)
    {
        if (index < 5)
        {
            return true;
        }
        else
        {
            return GameData.IsUnlockClothe[index - 5];
        }
    }

    /// <summary>
    /// Reads both static indices, so it must run again after either one changes.
    /// </summary>
    void setClotheName()
    {
        labelClotheName_User.text = Global.str_clothe_name[indexOfClothe_User];
        labelClotheName_Com.text = Global.str_clothe_name[indexOfClothe_Com];
    }
    #endregion	
}
