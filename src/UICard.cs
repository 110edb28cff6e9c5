using UnityEngine;

/// <summary>
/// A team card widget showing LoadData.teamDatas[indexInTeamData]: logo, name, rate, level and
/// the user's cards of the team against what its next upgrade needs.
/// </summary>
public class UICard : MonoBehaviour
{
    public int indexInTeamData;
    /// <summary>
    /// Set while the card is picked to stand in for other cards in a combine, with how many.
    /// </summary>
    public bool isCombine;
    public int combineSelectCount;
    public UITexture textureLogo;
    public UILabel labelName;
    public UILabel labelRate;
    public UILabel labelLevel;
    public UILabel labelCardCount;
    public UISprite spriteFocus;
    /// <summary>
    /// The level changeLevel set, shown instead of the user's own (a computer team's); 0 for none.
    /// </summary>
    private int level;

    /// <summary>
    /// A card shown again shows its team as it is now (a team management card after an upgrade).
    /// </summary>
    public void OnEnable()
    {
        refreshInfomation();
    }

    /// <summary>
    /// A card of the team management page opens its team's upgrade page; during a combine it adds
    /// one more of its cards, and the upgrade button shows once all the cards needed are picked.
    /// </summary>
    public void OnClick()
    {
        UITeamManage ui = UITeamManage.instance;
        if (!ui.isInCombineProgress)
        {
            ui.currentSelectTeamIndex = indexInTeamData;
            ui.showUpGrade();
        }
        else if (combineSelectCount < GameData.CardsCount[indexInTeamData] && ui.combineSelectCount < ui.combineNeedConut)
        {
            isCombine = true;
            combineSelectCount++;
            ui.labelCombineCount.text = ++ui.combineSelectCount + "/" + ui.combineNeedConut;
            ui.btnUpgrade.gameObject.SetActiveRecursively(ui.combineSelectCount == ui.combineNeedConut);
        }
    }

    public void OnUnFocus()
    {
        spriteFocus.gameObject.SetActiveRecursively(false);
    }

    public void refreshInfomation()
    {
        TeamData data = LoadData.teamDatas[indexInTeamData];
        textureLogo.mainTexture = Resources.Load("Logo/" + indexInTeamData, typeof(Texture)) as Texture;
        labelName.text = data.data_name;
        labelRate.text = data.data_rate;
        labelLevel.text = "LV." + (level > 0 ? level : GameData.TeamLevel[indexInTeamData]);
        refeshCardCount();
    }

    public void refeshCardCount()
    {
        labelCardCount.text = GameData.CardsCount[indexInTeamData] + "/" + Global.card_upgrade_total[GameData.TeamLevel[indexInTeamData] - 1];
    }

    public void changeLevel(int level)
    {
        this.level = level;
    }

    /// <summary>
    /// Rate class of the team, the index into Global.combineCardRatio.
    /// </summary>
    public int getRate()
    {
        return "DCBAS".IndexOf(LoadData.teamDatas[indexInTeamData].data_rate);
    }

    /// <summary>
    /// The card count shrinks back from large as the spent cards leave it.
    /// </summary>
    public void playReduceAnimation()
    {
        TweenScale ts = labelCardCount.GetComponent<TweenScale>();
        ts.from = Vector3.one * 2;
        ts.to = Vector3.one;
        ts.duration = 0.3f;
        ts.ResetToBeginning();
        ts.PlayForward();
    }
}
