using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shared game rules the screens and the match call: movement, court areas, team data,
/// card packages, leagues and unlocks.
/// </summary>
public static class GameHelper
{
    public static List<int> indexHaveTeam_East = new List<int>();
    public static List<int> indexHaveTeam_West = new List<int>();
    public static int[] quickplay_para_level;

    /// <summary>
    /// Moves obj one frame towards target at speed; true once it is there.
    /// </summary>
    public static bool MoveTo(Component obj, Vector3 target, float speed, bool isLookAt = true)
    {
        Transform trans = obj.transform;
        Vector3 offset = target - trans.position;
        float step = speed * Time.deltaTime;
        if (isLookAt && (offset.x != 0 || offset.z != 0))
        {
            trans.LookAt(new Vector3(target.x, trans.position.y, target.z));
        }
        if (offset.magnitude <= step)
        {
            trans.position = target;
            return true;
        }
        trans.position += offset.normalized * step;
        return false;
    }

    public static bool IsOutside(Vector3 pos)
    {
        return Mathf.Abs(pos.x) > 8.3f || Mathf.Abs(pos.z) > 14.5f;
    }

    public static bool IsInThreePointArea(Vector3 pos, bool isLeft)
    {
        return Vector3.Distance(MathHelper.setY(pos, 0), isLeft ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground) > 6.75f;
    }

    public static void StandardBallPos(ref Vector3 pos)
    {
        // The floor and walls a little outside the court hold the ball.
        pos.x = Mathf.Clamp(pos.x, -10f, 10f);
        pos.y = Mathf.Max(pos.y, 0.12f);
        pos.z = Mathf.Clamp(pos.z, -16f, 16f);
        // The backboard, and the rim for a shot that misses, send the ball back towards the court; it
        // slows down on the floor.
        Ball ball = Instance<Ball>.instance;
        Vector3 v = ball.rigidbody.velocity;
        float z = Mathf.Abs(pos.z);
        if (v.z * pos.z > 0 && Mathf.Abs(pos.x) < 0.9f && pos.y > 2.7f && pos.y < 4.2f
            && (z > 12.95f && z < 13.3f || !ball.isWillScore && z > 12.6f && z <= 12.95f && pos.y < 3.3f))
        {
            v = new Vector3(v.x + Random.Range(-1f, 1f), v.y, -v.z * 0.6f);
        }
        if (pos.y <= 0.13f)
        {
            v = new Vector3(v.x * 0.95f, v.y, v.z * 0.95f);
        }
        ball.rigidbody.velocity = v;
    }

    public static int[] getData(string rate, int level, int indexInTeamData)
    {
        int[] data = new int[8];
        for (int i = 0; i < 8; i++)
        {
            data[i] = Mathf.Min(99, 80 - 10 * "SABCD".IndexOf(rate[0]) + (indexInTeamData * 7 + i * 3) % 9 - 4 + (level - 1) * 2);
        }
        return data;
    }

    public static int[] getIncreaseData(string rate, int level, int indexInTeamData)
    {
        int[] now = getData(rate, level, indexInTeamData);
        int[] before = getData(rate, level - 1, indexInTeamData);
        for (int i = 0; i < 8; i++)
        {
            now[i] -= before[i];
        }
        return now;
    }

    public static string getActionAnimationName(int index)
    {
        string[] names = { AnimationName.player_shoot_dunk_close_twohand, AnimationName.player_shoot_dunk_close_onehand,
            AnimationName.player_shoot_dunk_crossleg, AnimationName.player_shoot_dunk_turnaround, AnimationName.player_shoot_dunk_back,
            AnimationName.player_shoot_dunk_crossleg2, AnimationName.player_shoot_dunk_far_onehand, AnimationName.player_shoot_layup_back,
            AnimationName.player_shoot_layup_eurostep, AnimationName.player_shoot_layup_turnaround, AnimationName.player_shoot_layup_throw };
        return names[index];
    }

    public static void DismissDialog(Component dialog)
    {
        dialog.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Ten cards: each rate D 40%, C 35%, B 20%, A 5%.
    /// </summary>
    public static int[] getCards_NormalPackage()
    {
        return getCards(new[] { getRateDTeam(), getRateCTeam(), getRateBTeam(), getRateATeam() }, new[] { 40, 35, 20, 5 });
    }

    /// <summary>
    /// Ten cards: each rate C 30%, B 40%, A 25%, S 5%.
    /// </summary>
    public static int[] getCards_AdvancePackage()
    {
        return getCards(new[] { getRateCTeam(), getRateBTeam(), getRateATeam(), getRateSTeam() }, new[] { 30, 40, 25, 5 });
    }

    static int[] getCards(int[][] rates, int[] percents)
    {
        int[] cards = new int[10];
        for (int i = 0; i < 10; i++)
        {
            int r = Random.Range(0, 100), k = 0;
            while (r >= percents[k])
            {
                r -= percents[k++];
            }
            cards[i] = rates[k][Random.Range(0, rates[k].Length)];
        }
        return cards;
    }

    /// <summary>
    /// The rate A team whose cards the daily bonus gives in the current week.
    /// </summary>
    public static int getDailyBonusTeamIndex()
    {
        return getRateATeam()[GameData.CurrentDay / 7];
    }

    /// <summary>
    /// True when cardsCount is more than the team's upgrades up to level 10 still need.
    /// </summary>
    public static bool isCardTooMuch(int cardsCount, int indexInTeamData)
    {
        return cardsCount > Global.card_upgrade_total.Skip(GameData.TeamLevel[indexInTeamData] - 1).Take(10 - GameData.TeamLevel[indexInTeamData]).Sum();
    }

    /// <summary>
    /// Quick play: each team's level as the opponent, the user's level give or take one.
    /// </summary>
    public static void setParaTeam_QuickPlay(int userLevel)
    {
        quickplay_para_level = new int[32];
        for (int i = 0; i < 32; i++)
        {
            quickplay_para_level[i] = Mathf.Clamp(userLevel + Random.Range(-1, 2), 1, 10);
        }
    }

    /// <summary>
    /// Lists the teams the user has by location, in team order.
    /// </summary>
    public static void resetUserHaveTeam()
    {
        indexHaveTeam_East.Clear();
        indexHaveTeam_West.Clear();
        for (int i = 0; i < 32; i++)
        {
            if (isUserHaveTeam(i))
            {
                (LoadData.teamDatas[i].data_location == Global.str_location[0] ? indexHaveTeam_East : indexHaveTeam_West).Add(i);
            }
        }
    }

    /// <summary>
    /// A team is the user's once it has a card or has gone up a level (which spends its cards).
    /// </summary>
    public static bool isUserHaveTeam(int indexInTeamData)
    {
        return GameData.CardsCount[indexInTeamData] > 0 || GameData.TeamLevel[indexInTeamData] > 1;
    }

    /// <summary>
    /// Seven other teams of the user's location (the S teams left out), in random order.
    /// </summary>
    public static int[] getParaTeam_ShortSeason(int userTeam)
    {
        return pick(Enumerable.Range(0, 30).Where(t => t != userTeam && LoadData.teamDatas[t].data_location == LoadData.teamDatas[userTeam].data_location));
    }

    /// <summary>
    /// Seven other teams of both locations (the S teams left out), in random order.
    /// </summary>
    public static int[] getParaTeam_LongSeason(int userTeam)
    {
        return pick(Enumerable.Range(0, 30).Where(t => t != userTeam));
    }

    /// <summary>
    /// The seven best rated other teams of the cup's location (the S teams left out), in random order.
    /// </summary>
    public static int[] getParaTeam_PlayOffs(bool isEast, int userTeam)
    {
        return pick(LoadData.teamDatas.Take(30).Where(t => t.data_number != userTeam && t.data_location == Global.str_location[isEast ? 0 : 1])
            .OrderBy(t => t.data_rate).Take(7).Select(t => t.data_number));
    }

    /// <summary>
    /// An S team, the other one when the user plays with one.
    /// </summary>
    public static int getParaTeam_Finals(int userTeam)
    {
        return userTeam == 30 ? 31 : 30;
    }

    /// <summary>
    /// Seven of the other teams that have a world cup kit (UIChooseClothe gives team i kit i - 14),
    /// in random order; the user's is the one chosen in UIChooseMode.
    /// </summary>
    public static int[] getParaTeam_WorldCup()
    {
        int userTeam = Instance<UIChooseMode>.instance.chooseTeam;
        return pick(Enumerable.Range(14, LoadData.teamDatas.Length - 14).Where(t => t != userTeam));
    }

    /// <summary>
    /// Seven of the teams, in random order.
    /// </summary>
    static int[] pick(IEnumerable<int> teams)
    {
        return teams.OrderBy(t => Random.value).Take(7).ToArray();
    }

    /// <summary>
    /// True when the first team wins. Its edge: 10 a rate step, 2 a level, and 5 for the type that
    /// beats the other's (offense beats control, control balance, balance offense); each point of
    /// edge adds 3% to an even chance, kept between 5% and 95%.
    /// </summary>
    public static bool SimulateNPCGameResult(string rate0, string rate1, int level0, int level1, CardType type0, CardType type1)
    {
        int edge = 10 * ("SABCD".IndexOf(rate1[0]) - "SABCD".IndexOf(rate0[0])) + 2 * (level0 - level1);
        edge += (int)type1 == ((int)type0 + 1) % 3 ? 5 : (int)type0 == ((int)type1 + 1) % 3 ? -5 : 0;
        return MathHelper.isInPercent(Mathf.Clamp(50 + 3 * edge, 5, 95));
    }

    public static int[] getRateSTeam()
    {
        return getRateTeam("S");
    }

    public static int[] getRateATeam()
    {
        return getRateTeam("A");
    }

    public static int[] getRateBTeam()
    {
        return getRateTeam("B");
    }

    public static int[] getRateCTeam()
    {
        return getRateTeam("C");
    }

    public static int[] getRateDTeam()
    {
        return getRateTeam("D");
    }

    static int[] getRateTeam(string rate)
    {
        return LoadData.teamDatas.Where(t => t.data_rate == rate).Select(t => t.data_number).ToArray();
    }

    public static int getMaxLevel_AllTeam()
    {
        return GameData.TeamLevel.Max();
    }

    /// <summary>
    /// True on the first call of a day other than the day of the last call (GameData.ShopDay,
    /// yyyyMMdd, saved with the offer it moved on).
    /// </summary>
    public static bool isNextDay_Shop()
    {
        string today = System.DateTime.Today.ToString("yyyyMMdd");
        if (GameData.ShopDay == today)
        {
            return false;
        }
        GameData.ShopDay = today;
        return true;
    }

    public static bool isWeekend_Shop()
    {
        return isWeekend(System.DateTime.Today);
    }

    public static bool isYestaodayWeekend_Shop()
    {
        return isWeekend(System.DateTime.Today.AddDays(-1));
    }

    static bool isWeekend(System.DateTime day)
    {
        return day.DayOfWeek == System.DayOfWeek.Saturday || day.DayOfWeek == System.DayOfWeek.Sunday;
    }

    /// <summary>
    /// Actions 0-3 come with the highest team level: 2, 3, 9 and 10.
    /// </summary>
    public static void checkUnlockAction()
    {
        for (int i = 0; i < 4; i++)
        {
            GameData.IsUnlockAction[i] |= getMaxLevel_AllTeam() >= (i < 2 ? i + 2 : i + 7);
        }
    }

    /// <summary>
    /// Kits 0-4 of the list come with the highest team level: 2, 4, 6, 8 and 10.
    /// </summary>
    public static void checkUnlockClothe()
    {
        for (int i = 0; i < 5; i++)
        {
            GameData.IsUnlockClothe[i] |= getMaxLevel_AllTeam() >= (i + 1) * 2;
        }
    }

    /// <summary>
    /// Balls 0-2 come with the highest team level: 1, 5 and 9.
    /// </summary>
    public static void checkUnlockBall()
    {
        for (int i = 0; i < 3; i++)
        {
            GameData.IsUnlockBall[i] |= getMaxLevel_AllTeam() >= (i - 1) * 4 + 5;
        }
    }

    /// <summary>
    /// One coach training: one or two picks (up to four with gems) of a stat other than pass (3)
    /// and physical (7), each adding 1-2 (1-3 with gems).
    /// </summary>
    public static int[] getCoachAdd(bool isGem)
    {
        int[] add = new int[8];
        int[] stats = { 0, 1, 2, 4, 5, 6 };
        for (int n = Random.Range(1, isGem ? 5 : 3); n > 0; n--)
        {
            add[stats[Random.Range(0, 6)]] += Random.Range(1, isGem ? 4 : 3);
        }
        return add;
    }
}
