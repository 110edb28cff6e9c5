/*
 * Runs the level-select scene as three panels that share one object: a scrolling map of 40 level
 * items, a quest panel for the selected level, and a four-card carousel for picking the user's
 * team. Only one panel is active at a time, tracked by currentWidget, and handleClick moves Next
 * and Back between them in the order map, quest, team. The static fields willShowWidgetType,
 * currentSelectLevel and isEndGame outlive a scene load, so Start reopens the last panel and the
 * quest panel can show a match result. Choosing a team fills static fields on UIChooseMode and
 * UIChooseTeam before loading scene 3.
 */
using System;
using UnityEngine;

public class UIChooseLevel : Instance<UIChooseLevel> {
    public UIWidget widgetChooseLevel, widgetLevelQuest, widgetChooseTeam;
    public UIWidget currentWidget;
   
    #region widget chooseLevel
    public UIScrollView scrollView;
    public Texture textureCompleteBg;

    /// <summary>
    /// Static, so it survives scene loads; each show_ method sets it, and Start uses it to reopen
    /// that panel.
    /// </summary>
    public static WidgetType_Level willShowWidgetType = WidgetType_Level.CHOOSELEVEL;
    /// <summary>
    /// Zero-based index into levelItems, LoadData.levelTeams, LoadData.levelDatas and
    /// Global.levelMode_TeamLevel; it must stay in 0..39.
    /// </summary>
    public static int currentSelectLevel;
    public GameObject ojLevelItem;
    public LevelItem[] levelItems;
    public UILabel labelStarCount;
    public UITexture textureClickBg;
    public Texture[] textureBgs;
    #endregion
    #region widget qustLevel
    public UILabel labelLevel;
    public UILabel[] labelQusets;
    public UISprite[] spriteStars;
    public UICard cardOpponent;
    /// <summary>
    /// Set to true elsewhere after a match; while true, the quest panel shows the win or lose
    /// texture and Next either advances or goes to team select.
    /// </summary>
    public static bool isEndGame = false;
    public UITexture textureWin, textureLose;
    public GameObject ojRightPart;
    #endregion
    #region widget chooseTeam
    public UITexture textureUpLine;
    public UILabel labelNext;
    public UITexture[] textureMiddleLines;
    public UICard[] cards_ChooseTeam;
    public UILabel labelLocation;
    /// <summary>
    /// Maps carousel slot to card: index[s] is the cards_ChooseTeam element now shown in slot s.
    /// Slot 0 is the front card, which is the team that gets played.
    /// </summary>
    int[] index = new int[4];
    /// <summary>
    /// Target position for each slot: slot 0 is the front, slot 1 is left, slot 2 is the center
    /// back and slot 3 is right.
    /// </summary>
    static Vector3[] pos_texture = {
                                    new Vector3(0, -35, 0),
                                    new Vector3(-200,0,0),
                                    new Vector3(0,0,0),
                                    new Vector3(200, 0,0)
                              };
    /// <summary>
    /// Slot 2 is the smallest and slot 0 the largest, so the front card stands out.
    /// </summary>
    static Vector3[] scale_texture = {	
                                        new Vector3(1.5f, 1.5f, 1.5f), 
                                        new Vector3(1.1f, 1.1f, 1.1f),
			                            new Vector3(0.7f, 0.7f, 0.7f),
                                        new Vector3(1.1f, 1.1f, 1.1f),
                                 };
    /// <summary>
    /// Slot 2 has zero alpha, so the card there is hidden. That is why it can be given a new team
    /// before it rotates into view.
    /// </summary>
    static Color[] color_texture = {	
                                        new Color(1f, 1f, 1f, 1f), 
                                        new Color(0.5f, 0.5f, 0.5f, 0.5f),
			                            new Color(0f, 0f, 0f, 0f),
                                        new Color(0.5f, 0.5f, 0.5f, 0.5f)
                                   };
    /// <summary>
    /// Tween duration used when the carousel rotates. initCards uses Time.fixedDeltaTime instead,
    /// so cards snap into place almost at once.
    /// </summary>
    static float changeLogoSpeed = 0.4f;
    #endregion

    void OnDestroy() {
        // Calls the Instance<T> base cleanup before dropping the level item references.
        base.OnDestroy();
        levelItems = null;
    }
    void Awake() {
        base.Awake();

        // The level data has to be loaded before any panel reads LoadData.levelTeams or
        // levelDatas.
        LoadData.LoadDataInResource();

        levelItems = new LevelItem[40];
        // The count of 40 is fixed here and in several loops below. Each item learns its own level
        // index, which the item uses by itself.
        for (int i = 0; i < 40; i++) {
            GameObject go = (GameObject)GameObject.Instantiate(ojLevelItem);
            go.transform.parent = scrollView.transform;
            levelItems[i] = go.GetComponent<LevelItem>();
            levelItems[i].indexOfLevel = i;
        }
    }
    // Use this for initialization
    void Start() {
        // currentWidget has not been set yet at this point, so the early-return guard in
        // show_chooseLevel and show_chooseTeam does not stop this first call.
        switch (willShowWidgetType) { 
            case WidgetType_Level.CHOOSELEVEL:
                show_chooseLevel();
                break;
            case WidgetType_Level.QUEST:
                show_levelQuese();
                break;
            case WidgetType_Level.CHOOSETEAM:
                show_chooseTeam();
                break;
        }

        Instance<AudioController>.instance.play(AudioType.Music_main);
        Platform.showFeatureView();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            handleBackEvent();
        }
	}
    void handleBackEvent() {
        // Escape does nothing until the tutorial is finished.
        if (!GameData.IsFinishTutorial) {
            return;
        }

        // If the coin dialog is open, Escape closes it as if No were pressed instead of leaving
        // the panel.
        if (Instance<UICoinGroup>.instance.isDialogShowing()) {
            Instance<UICoinGroup>.instance.ClickDiaolg_No();
        }
        else {
            handleClick(ButtonID.BTN_UICHOOSELEVEL_BACK);
        }
    }

    #region chooseLevel
    public void show_chooseLevel() {
        // Showing the map again while it is already open would re-select the default level, so the
        // call stops here.
        if (currentWidget == widgetChooseLevel) {
            return;
        }
        willShowWidgetType = WidgetType_Level.CHOOSELEVEL;
        currentWidget = widgetChooseLevel;
        widgetChooseLevel.gameObject.SetActiveRecursively(true);
        widgetLevelQuest.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        textureUpLine.gameObject.SetActiveRecursively(true);

        // Preselects the highest playable level that does not yet have three stars.
        onClickItem(getMaxLevelCanPlay_NotThreeStar());
        labelStarCount.text = "x " + getTotalStarCount();

        // The star total sets how many of the three middle-line textures are visible: none at 72
        // or more, one from 45, two from 21, and all three below 21. Each visible line takes one
        // 180-unit slot in the row.
        if (getTotalStarCount() >= 72) {
            textureMiddleLines[0].gameObject.SetActiveRecursively(false);
            textureMiddleLines[1].gameObject.SetActiveRecursively(false);
            textureMiddleLines[2].gameObject.SetActiveRecursively(false);
        }
        else if (getTotalStarCount() >= 45) {
            textureMiddleLines[0].gameObject.SetActiveRecursively(false);
            textureMiddleLines[1].gameObject.SetActiveRecursively(false);
            textureMiddleLines[2].gameObject.SetActiveRecursively(true);
            textureMiddleLines[2].transform.localPosition = new Vector3(5120, -15, 0);
        }
        else if (getTotalStarCount() >= 21) {
            textureMiddleLines[0].gameObject.SetActiveRecursively(false);
            textureMiddleLines[1].gameObject.SetActiveRecursively(true);
            textureMiddleLines[2].gameObject.SetActiveRecursively(true);

            textureMiddleLines[1].transform.localPosition = new Vector3(3320, -15, 0);
            textureMiddleLines[2].transform.localPosition = new Vector3(5300, -15, 0);
        }
        else { 
            textureMiddleLines[0].gameObject.SetActiveRecursively(true);
            textureMiddleLines[1].gameObject.SetActiveRecursively(true);
            textureMiddleLines[2].gameObject.SetActiveRecursively(true);

            textureMiddleLines[0].transform.localPosition = new Vector3(1520, -15, 0);
            textureMiddleLines[1].transform.localPosition = new Vector3(3500, -15, 0);
            textureMiddleLines[2].transform.localPosition = new Vector3(5480, -15, 0);
        }
        for (int i = 0; i < 40; i++) {
            if (getTotalStarCount() >= 72) {
                levelItems[i].transform.localPosition = new Vector3(-280 + 180 * i, -15, 0);
            }
            else if (getTotalStarCount() >= 45) {
                if (i < 30) {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * i, -15, 0);
                }
                else {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * (i + 1), -15, 0);
                }
            }
            else if (getTotalStarCount() >= 21) {
                if (i < 20) {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * i, -15, 0);
                }
                else if (i < 30) {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * (i + 1), -15, 0);
                }
                else {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * (i + 2), -15, 0);
                }
            }
            else {
                if (i < 10) {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * i, -15, 0);
                }
                else if (i < 20) {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * (i + 1), -15, 0);
                }
                else if (i < 30) {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * (i + 2), -15, 0);
                }
                else {
                    levelItems[i].transform.localPosition = new Vector3(-280 + 180 * (i + 3), -15, 0);
                }
            }
        }
    }
    /// <summary>
    /// Adds the stars reported by each of the 40 items. show_chooseLevel calls it once per
    /// comparison and once per loop pass.
    /// </summary>
    public int getTotalStarCount() { 
        int totalCount = 0;
        for (int i = 0; i < levelItems.Length; i++) { 
            totalCount += levelItems[i].getStarCount();
        }

        return totalCount;
    }
    /// <summary>
    /// The chosen item keeps full scale and the others shrink to (0.9, 0.8). The click background
    /// is re-parented under the chosen item and centered on it. index must be a valid level index.
    /// </summary>
    public void onClickItem(int index) { 
        for (int i = 0; i < levelItems.Length; i++) {
            if (i == index) {
                levelItems[i].transform.localScale = Vector3.one;
            }
            else { 
                levelItems[i].transform.localScale = new Vector3(0.9f, 0.8f, 1f);
            }
        }
        currentSelectLevel = index;
        textureClickBg.transform.parent = levelItems[currentSelectLevel].transform;
        textureClickBg.transform.localPosition = Vector3.zero;
        textureClickBg.MakePixelPerfect();
    }
    /// <summary>
    /// Scans from level 39 down to level 1. It returns the first level whose own first quest, or
    /// the previous level's first quest, is done, and which does not have exactly three stars.
    /// Example: if levels 0 and 1 have three stars, level 2 has two, and later levels report fewer
    /// than three and no first quest, then i=3 passes through level 2 and returns 3. Level 0 is the
    /// fallback when nothing matches.
    /// </summary>
    public int getMaxLevelCanPlay_NotThreeStar() { 
        for(int i = levelItems.Length-1; i > 0; i--){
            if(levelItems[i].isCompleteQuest_1st() ||levelItems[i-1].isCompleteQuest_1st()){
                if(levelItems[i].getStarCount() != 3){
                    return i;
                }
            }
        }
        return 0;
    }
    #endregion
    #region widget question
    public void show_levelQuese() { 
        // There is no early-return guard here, so handleClick can call this again after
        // currentSelectLevel++ to refresh the panel for the next level.
        willShowWidgetType = WidgetType_Level.QUEST;
        currentWidget = widgetLevelQuest;
        widgetLevelQuest.gameObject.SetActiveRecursively(true);
        widgetChooseLevel.gameObject.SetActiveRecursively(false);
        widgetChooseTeam.gameObject.SetActiveRecursively(false);
        textureUpLine.gameObject.SetActiveRecursively(true);

        labelLevel.text = "LEVEL " + (currentSelectLevel + 1);
        // The opponent card takes its team and level from the per-level tables, then refreshes and
        // re-runs OnEnable to redraw.
        cardOpponent.indexInTeamData = LoadData.levelTeams[currentSelectLevel];
        cardOpponent.changeLevel(Global.levelMode_TeamLevel[currentSelectLevel]);
        cardOpponent.refreshInfomation();
        cardOpponent.OnEnable();

        // Stars 2 and 3 can only light up when quest 1 is complete. Otherwise all three are gray,
        // whatever the later quests report.
        if (levelItems[currentSelectLevel].isCompleteQuest_1st()) {
            spriteStars[0].spriteName = "sprite_achievement_star";
            if (levelItems[currentSelectLevel].isCompleteQuest_2nd()) {
                spriteStars[1].spriteName = "sprite_achievement_star";
            }
            else {
                spriteStars[1].spriteName = "sprite_achievement_star_gray";
            }
            if (levelItems[currentSelectLevel].isCompleteQuest_3rd()) { 
                spriteStars[2].spriteName = "sprite_achievement_star";
            }
            else {
                spriteStars[2].spriteName = "sprite_achievement_star_gray";
            }
        }
        else {
            spriteStars[0].spriteName = "sprite_achievement_star_gray";
            spriteStars[1].spriteName = "sprite_achievement_star_gray";
            spriteStars[2].spriteName = "sprite_achievement_star_gray";
        }
        // Each row of levelDatas holds three quests as pairs of values in columns 0-1, 2-3 and
        // 4-5, and each pair is turned into text.
        labelQusets[0].text = Global.getLevelMode_StrMission(LoadData.levelDatas[currentSelectLevel,0],LoadData.levelDatas[currentSelectLevel,1]);
        labelQusets[1].text = Global.getLevelMode_StrMission(LoadData.levelDatas[currentSelectLevel,2],LoadData.levelDatas[currentSelectLevel,3]);
        labelQusets[2].text = Global.getLevelMode_StrMission(LoadData.levelDatas[currentSelectLevel,4],LoadData.levelDatas[currentSelectLevel,5]);



        // After a match, the label reads Next on a win and Retry on a loss.
        if (isEndGame) {
            if (Court.isUserWin) {
                textureWin.gameObject.SetActiveRecursively(true);
                textureLose.gameObject.SetActiveRecursively(false);
                labelNext.text = "Next";
            }
            else { 
                textureWin.gameObject.SetActiveRecursively(false);
                textureLose.gameObject.SetActiveRecursively(true);
                labelNext.text = "Retry";
            }
            // For the last level (index 39) the right part is hidden after a match.
            if (currentSelectLevel == 39) {
                ojRightPart.gameObject.SetActiveRecursively(false);
            }
            else {
                ojRightPart.gameObject.SetActiveRecursively(true);
            }
        }
        else {
            textureWin.gameObject.SetActiveRecursively(false);
            textureLose.gameObject.SetActiveRecursively(false);
            ojRightPart.gameObject.SetActiveRecursively(true);
            labelNext.text = "Next";
        }
    }

    #endregion

    #region chooseTeam

    public void show_chooseTeam() {
        // Stops a second call from rebuilding and snapping the carousel while it is already
        // showing.
        if (currentWidget == widgetChooseTeam)
        {
            return;
        }
        willShowWidgetType = WidgetType_Level.CHOOSETEAM;
        currentWidget = widgetChooseTeam;
        widgetChooseTeam.gameObject.SetActiveRecursively(true);
        widgetLevelQuest.gameObject.SetActiveRecursively(false);
        widgetChooseLevel.gameObject.SetActiveRecursively(false);
        textureUpLine.gameObject.SetActiveRecursively(false);

        initCards();
    }
    public void initCards() {
        // The team lists are rebuilt first. The code below reads element 0 and element Count-1, so
        // the list for the current location must not be empty.
        GameHelper.resetUserHaveTeam();

        // The team list used depends on which Global.str_location entry labelLocation shows: entry
        // 0 uses the East list and the other uses the West list.
        if (labelLocation.text == Global.str_location[0])
        {
            // The front card (slot 0) gets the first team, the left card the second (or the first
            // again if only one exists), and the right card the last team. Card 2 starts hidden in
            // slot 2 and gets no team here.
            cards_ChooseTeam[0].indexInTeamData = GameHelper.indexHaveTeam_East[0];
            if (GameHelper.indexHaveTeam_East.Count == 1)
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_East[0];
            else
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_East[1];
            cards_ChooseTeam[3].indexInTeamData = GameHelper.indexHaveTeam_East[GameHelper.indexHaveTeam_East.Count - 1];
        }
        else { 
            cards_ChooseTeam[0].indexInTeamData = GameHelper.indexHaveTeam_West[0];
            if (GameHelper.indexHaveTeam_West.Count == 1)
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_West[0];
            else 
                cards_ChooseTeam[1].indexInTeamData = GameHelper.indexHaveTeam_West[1];
            cards_ChooseTeam[3].indexInTeamData = GameHelper.indexHaveTeam_West[GameHelper.indexHaveTeam_West.Count - 1];
        }


        for (int i = 0; i < cards_ChooseTeam.Length; i++)
        {
            cards_ChooseTeam[i].refreshInfomation();
        }
        // Resetting to the identity mapping puts card i in slot i, so the cards filled above land
        // in front, left and right.
        for (int i = 0; i < 4; i++)
            index[i] = i;
        changeTeam(Time.fixedDeltaTime);
        for (int i = 0; i < cards_ChooseTeam.Length; i++)
            cards_ChooseTeam[i].OnUnFocus();
    }


    /// <summary>
    /// Rotates the carousel so the right card comes to the front. The hidden card in slot 2 first
    /// gets the team that comes before the right card in the list, wrapping to the last team. If
    /// the right card's team is not found, IndexOf gives -1, and the result -2 also wraps to the
    /// last team.
    /// </summary>
    public void towardLeft()
    {
        if (labelLocation.text == Global.str_location[0])
        {
            int myIndex = GameHelper.indexHaveTeam_East.IndexOf(cards_ChooseTeam[index[3]].indexInTeamData) - 1;
            if (myIndex < 0)
                myIndex = GameHelper.indexHaveTeam_East.Count - 1;
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_East[myIndex];
        }
        else {
            int myIndex = GameHelper.indexHaveTeam_West.IndexOf(cards_ChooseTeam[index[3]].indexInTeamData) - 1;
            if (myIndex < 0)
                myIndex = GameHelper.indexHaveTeam_West.Count - 1;
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_West[myIndex];
        }
        cards_ChooseTeam[index[2]].refreshInfomation();
        // Adding 3 mod 4 moves every card one slot on. Example: [0,1,2,3] becomes [3,0,1,2], so
        // the right card goes to the front, the front card goes left, the left card goes into
        // hiding, and the refilled card comes in on the right.
        for (int i = 0; i < index.Length; i++)
        {
            index[i] = (index[i] + 3) % 4;
        }
        changeTeam(changeLogoSpeed);
        Instance<AudioController>.instance.play(AudioType.Sound_changeModeOrTeam);
    }
    /// <summary>
    /// This mirrors towardLeft. The hidden card gets the team after the left card's team, wrapping
    /// to 0 at the end of the list; a team that is not found also yields 0.
    /// </summary>
    public void towardRight()
    {
        if (labelLocation.text == Global.str_location[0])
        {
            int myIndex = GameHelper.indexHaveTeam_East.IndexOf(cards_ChooseTeam[index[1]].indexInTeamData) + 1;
            if (myIndex == GameHelper.indexHaveTeam_East.Count)
                myIndex = 0;
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_East[myIndex];
        }
        else { 
            int myIndex = GameHelper.indexHaveTeam_West.IndexOf(cards_ChooseTeam[index[1]].indexInTeamData) + 1;
            if (myIndex == GameHelper.indexHaveTeam_West.Count)
                myIndex = 0;
            cards_ChooseTeam[index[2]].indexInTeamData = GameHelper.indexHaveTeam_West[myIndex];
        }
        cards_ChooseTeam[index[2]].refreshInfomation();
        // Adding 5 mod 4 is the same as adding 1. Example: [0,1,2,3] becomes [1,2,3,0], so the
        // left card comes to the front and the refilled card comes in on the left.
        for (int i = 0; i < index.Length; i++)
        {
            index[i] = (index[i] + 5) % 4;
        }
        changeTeam(changeLogoSpeed);
        Instance<AudioController>.instance.play(AudioType.Sound_changeModeOrTeam);
    }
    /// <summary>
    /// Sends the card that index maps to each slot toward that slot's position, scale and color.
    /// Each tween starts from the card's current values, so a rotation started mid-tween carries on
    /// from where the card is.
    /// </summary>
    void changeTeam(float speed)
    {
        for (int i = 0; i < 4; i++)
        {
            TweenPosition tp = cards_ChooseTeam[index[i]].GetComponent<TweenPosition>();
            tp.enabled = true;
            tp.from = cards_ChooseTeam[index[i]].transform.localPosition;
            tp.to = pos_texture[i];
            tp.method = UITweener.Method.EaseOut;
            tp.duration = speed;
            // ResetToBeginning before PlayForward restarts the tween, even if it has already
            // finished.
            tp.ResetToBeginning();
            tp.PlayForward();

            TweenScale ts = cards_ChooseTeam[index[i]].GetComponent<TweenScale>();
            ts.enabled = true;
            ts.from = cards_ChooseTeam[index[i]].transform.localScale;
            ts.to = scale_texture[i];
            ts.method = UITweener.Method.EaseOut;
            ts.duration = speed;
            ts.ResetToBeginning();
            ts.PlayForward();

            TweenColor tc = cards_ChooseTeam[index[i]].GetComponent<TweenColor>();
            tc.enabled = true;
            // The color tween starts from the UISprite's color, so each card needs a UISprite and
            // all three tween components.
            tc.from = cards_ChooseTeam[index[i]].GetComponent<UISprite>().color;
            tc.to = color_texture[i];
            tc.method = UITweener.Method.EaseOut;
            tc.duration = speed;
            tc.ResetToBeginning();
            tc.PlayForward();
        }
    }
    /// <summary>
    /// Switches between the two location entries and rebuilds the cards from the other team list.
    /// </summary>
    void changeLocation() {
        if (labelLocation.text == Global.str_location[0])
        {
            labelLocation.text = Global.str_location[1];
        }
        else {
            labelLocation.text = Global.str_location[0];
        }
        initCards();
    }
    /// <summary>
    /// Left and right input only rotates the carousel while the team panel is showing.
    /// </summary>
    public void ToLeft() {
        if (currentWidget == widgetChooseTeam) {
            towardLeft();
        }
    }
    public void ToRight() { 
        if (currentWidget == widgetChooseTeam) {
            towardRight();
        }
    }
    #endregion

    public void handleClick(ButtonID id) {
        switch (id) {
            case ButtonID.BTN_UICHOOSELEVEL_NEXT:
                if (currentWidget == widgetChooseLevel) {
                    show_levelQuese();
                }
                else if (currentWidget == widgetLevelQuest) {
                    // After a match, clearing isEndGame first makes the next visit show the plain
                    // quest panel. A win moves to the next level's quest. At level 39 nothing
                    // changes except that the flag is cleared. A loss goes to team select so the
                    // match can be replayed.
                    if (isEndGame) {
                        isEndGame = false;
                        if (Court.isUserWin)
                        {
                            if (currentSelectLevel < 39)
                            {
                                currentSelectLevel++;
                                show_levelQuese();
                            }
                        }
                        else {
                            show_chooseTeam();
                        }
                    }
                    else {
                        show_chooseTeam();
                    } 
                }
                else if(currentWidget == widgetChooseTeam){
                    // The next scene reads these static fields: the level mode, the computer's
                    // team and level from the per-level tables, and the user's team from the front
                    // card (slot 0).
                    UIChooseMode.gameMode = GameMode.LEVELMODE;
                    UIChooseTeam.indexInTeamData_Com = LoadData.levelTeams[currentSelectLevel];
                    UIChooseTeam.comLevel = Global.levelMode_TeamLevel[currentSelectLevel];
                    UIChooseTeam.indexInTeamData_User = cards_ChooseTeam[index[0]].indexInTeamData;

                    SceneController.loadNextScene(3);
                }
                break;
            case ButtonID.BTN_UICHOOSELEVEL_BACK:
                if (currentWidget == widgetChooseLevel) {
                    // Back from the map loads scene 1. From the other panels it steps back one
                    // panel.
                    SceneController.loadNextScene(1);
                }
                else if (currentWidget == widgetLevelQuest) {
                    show_chooseLevel();
                    if (isEndGame) { 
                        isEndGame = false;
                    }
                }
                else if (currentWidget == widgetChooseTeam) {
                    show_levelQuese();
                }
                break;
           
            // Both arrow buttons call the same toggle, because with two locations going left or
            // right gives the same result.
            case ButtonID.BTN_UICHOOSEMODE_SELECTTEAM_LEFF:
                changeLocation();
                break;
            case ButtonID.BTN_UICHOOSEMODE_SELECTTEAM_RIGHT:
                changeLocation();
                break;
            default:
                // Any other button id is logged as an error and otherwise ignored.
                LogUtils.Error("not find id: "+id);
                break;
        }
    }
}
