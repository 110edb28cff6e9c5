using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's constants: court geometry, speeds, prices and rewards, colours and texts.
/// The court runs along z: sidelines at x = +-8.3, baselines at z = +-14.5, the half-court line at
/// z = 0. "Left" is the basket at negative z, "Right" the one at positive z. Lengths are metres.
/// </summary>
public class Global
{
    #region court
    /// <summary>
    /// Rim centres.
    /// </summary>
    public static Vector3 posBallIn_Left_Basketry = new Vector3(0, 3.05f, -12.6f);
    public static Vector3 posBallIn_Right_Basketry = new Vector3(0, 3.05f, 12.6f);
    /// <summary>
    /// Where a bank shot meets the backboard (board face at z = +-13.0), ball centre 0.12 off it.
    /// </summary>
    public static Vector3 posBallIn_Left_Backboard = new Vector3(0, 3.35f, -12.88f);
    public static Vector3 posBallIn_Right_Backboard = new Vector3(0, 3.35f, 12.88f);
    /// <summary>
    /// The ground under the rims; the three-point line is 6.75 from them.
    /// </summary>
    public static Vector3 posBallIn_Left_Ground = new Vector3(0, 0, -12.6f);
    public static Vector3 posBallIn_Right_Ground = new Vector3(0, 0, 12.6f);
    /// <summary>
    /// Targets of missed shots: just past the rim on either side and in front.
    /// </summary>
    public static Vector3[] posBallOut_Left = { new Vector3(0.4f, 3.1f, -12.6f), new Vector3(-0.4f, 3.1f, -12.6f), new Vector3(0, 3.1f, -12.2f) };
    public static Vector3[] posBallOut_Right = { new Vector3(0.4f, 3.1f, 12.6f), new Vector3(-0.4f, 3.1f, 12.6f), new Vector3(0, 3.1f, 12.2f) };
    /// <summary>
    /// Throw-in spots behind the baselines.
    /// </summary>
    public static Vector3 posBaseLineLeft = new Vector3(2, 0, -15);
    public static Vector3 posBaseLineRight = new Vector3(2, 0, 15);
    /// <summary>
    /// x and width run along z, y and height across x.
    /// </summary>
    public static Rect rectCourt = new Rect(-14.5f, -8.3f, 29, 16.6f);
    public static Vector3 pos_JumpBall = Vector3.zero;
    /// <summary>
    /// Jump-ball spots by PlayerType of the team whose own basket is on that side.
    /// </summary>
    public static Vector3[] posJumpBall_Left = { new Vector3(0, 0, -4), new Vector3(4, 0, -3), new Vector3(-4, 0, -3), new Vector3(2.5f, 0, -1.5f), new Vector3(0, 0, -0.6f) };
    public static Vector3[] posJumpBall_Right = { new Vector3(0, 0, 4), new Vector3(-4, 0, 3), new Vector3(4, 0, 3), new Vector3(-2.5f, 0, 1.5f), new Vector3(0, 0, 0.6f) };
    /// <summary>
    /// Quarter-end spots by PlayerType, in a row at the near sideline, and where the row looks.
    /// </summary>
    public static Vector3[] posQuarterEnd_Left = { new Vector3(-7, 0, -2), new Vector3(-7, 0, -3.5f), new Vector3(-7, 0, -5), new Vector3(-7, 0, -6.5f), new Vector3(-7, 0, -8) };
    public static Vector3[] posQuarterEnd_Right = { new Vector3(-7, 0, 2), new Vector3(-7, 0, 3.5f), new Vector3(-7, 0, 5), new Vector3(-7, 0, 6.5f), new Vector3(-7, 0, 8) };
    public static Vector3 posQuarterEndLook_Left = new Vector3(-9, 0, -5);
    public static Vector3 posQuarterEndLook_Right = new Vector3(-9, 0, 5);
    /// <summary>
    /// The referee's free-throw spots at the far sideline; Left is taken when the ball is at z > 0.
    /// </summary>
    public static Vector3 pos_FreeThrow_Left_Referee = new Vector3(7.5f, 0, 7);
    public static Vector3 pos_FreeThrow_Right_Referee = new Vector3(7.5f, 0, -7);
    /// <summary>
    /// The camera looks along +x from the near side and pans between these; its left is +z.
    /// </summary>
    public static Vector3 cameraPos_Left = new Vector3(-15, 7, 6);
    public static Vector3 cameraPos_Right = new Vector3(-15, 7, -6);
    /// <summary>
    /// How far tall and short players sink or rise while dunking.
    /// </summary>
    public static float HeightOffest_Big = 0.15f;
    public static float HeightOffest_Small = 0.1f;
    /// <summary>
    /// Hair offsets on the head, by HeightType and hair prefab.
    /// </summary>
    public static Vector3[][] posHairOffest = { new Vector3[4], new Vector3[4], new Vector3[4] };
    #endregion

    #region speeds (metres per second)
    public static float NormalMoveSpeed_Player = 5;
    public static float NormalWalkSpeed_Player = 2;
    public static float MaxMoveSpeed_Referee = 5;
    public static float speed_ball_pass = 15;
    /// <summary>
    /// Share of the gap the camera closes per second.
    /// </summary>
    public static float MoveSpeed_Camera = 2;
    #endregion

    #region costs and rewards
    /// <summary>
    /// Time bonus coins, one entry per claim.
    /// </summary>
    public static int[] timeBonus = { 100, 150, 200, 300, 500 };
    /// <summary>
    /// Four weeks of seven days. Days 0 and 3 give coins, 1 and 5 gems, 2 normal packages,
    /// 4 cards of the day's team, 6 advance packages.
    /// </summary>
    public static int[][] dailyBonus =
    {
        new[] { 200, 2, 1, 300, 3, 3, 1 },
        new[] { 300, 3, 1, 400, 4, 4, 1 },
        new[] { 400, 4, 2, 500, 5, 5, 1 },
        new[] { 500, 5, 2, 600, 6, 6, 2 },
    };
    /// <summary>
    /// Coins for a card that is already full, by rate D, C, B, A; the advance package's [4] is the
    /// gems for a full S card.
    /// </summary>
    public static int[] packageReward_normal = { 50, 100, 150, 200 };
    public static int[] packageReward_Advance = { 100, 200, 300, 400, 5 };
    /// <summary>
    /// Cards and price (coins below level 8, gems from 8) to go up from level i + 1.
    /// </summary>
    public static int[] card_upgrade_total = { 2, 4, 6, 10, 15, 20, 30, 40, 50, 60 };
    public static int[] card_upgrade_cost = { 500, 1000, 2000, 3000, 5000, 8000, 12000, 20, 30, 40 };
    /// <summary>
    /// Other cards that stand for one card of a team, by UICard.getRate(): D, C, B, A, S.
    /// </summary>
    public static int[] combineCardRatio = { 2, 3, 4, 5, 10 };
    /// <summary>
    /// Price of each of the shop's ten cards: D, D, C, C, B, B, A, A in coins, S, S in gems.
    /// </summary>
    public static int[] card_today_cost = { 100, 100, 200, 200, 300, 300, 500, 500, 10, 10 };
    /// <summary>
    /// Prices of the team management items that are bought, from the first one on sale.
    /// </summary>
    public static int[] cost_teammanage_action = { 2000, 3000, 5000, 20, 30, 40, 50 };
    public static int[] cost_teammanage_clothe = { 1000, 2000, 3000, 4000, 5000, 20, 30, 40 };
    public static int[] cost_teammanage_ball = { 1000, 2000, 3000, 20, 30, 40 };
    /// <summary>
    /// Gems to open each league early (the first is always open).
    /// </summary>
    public static int[] cost_unlockMode = { 0, 20, 30, 40, 50, 60 };
    /// <summary>
    /// Coins for a match, by GameMode.
    /// </summary>
    public static int[] reward_gameResult_win = { 200, 250, 300, 300, 400, 500, 150, 200 };
    public static int[] reward_gameResult_lose = { 50, 60, 80, 80, 100, 120, 30, 50 };
    public static int[] reward_leaguereward = { 100, 150, 200, 200, 300, 400 };
    /// <summary>
    /// The shop's packs: coins and gems got, and their price in dollars.
    /// </summary>
    public static int[] shopreward_coin = { 1000, 2200, 6000, 13000, 28000, 75000 };
    public static int[] shopreward_gem = { 10, 22, 60, 130, 280, 750 };
    public static float[] shop_cost_iap = { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f };
    /// <summary>
    /// Gems for the 1, 6 and 12 hour unlimited-energy potions.
    /// </summary>
    public static int[] shopcost_physical = { 10, 40, 70 };
    /// <summary>
    /// Opponent team level of each of the 40 levels.
    /// </summary>
    public static int[] levelMode_TeamLevel = Enumerable.Range(0, 40).Select(i => 1 + i / 4).ToArray();
    #endregion

    #region arena
    /// <summary>
    /// Kit of each home team 0-29.
    /// </summary>
    public static int[] clotheIndex = Enumerable.Range(0, 30).Select(i => i % 15).ToArray();
    /// <summary>
    /// Court colours of home teams 0-29.
    /// </summary>
    public static Color[] LineColor = Enumerable.Repeat(Color.white, 30).ToArray();
    public static Color[] GroundColor = Enumerable.Repeat(new Color(0.8f, 0.6f, 0.4f), 30).ToArray();
    public static Color[] ThreeSecondColor_In = Enumerable.Range(0, 30).Select(i => new Color(i % 3 * 0.4f, i / 3 % 3 * 0.4f, i / 9 % 3 * 0.4f)).ToArray();
    public static Color[] ThreeSecondColor_Out = Enumerable.Repeat(new Color(0.7f, 0.5f, 0.3f), 30).ToArray();
    public static Color Green_LineColor = Color.white;
    public static Color Green_GroundColor = new Color(0.2f, 0.5f, 0.3f);
    public static Color Green_ThreeSecondColor_in = new Color(0.1f, 0.4f, 0.2f);
    public static Color Green_ThreeSecondColor_Out = new Color(0.2f, 0.5f, 0.3f);
    /// <summary>
    /// Home teams by arena colours, and the textures (Scene/basketryN ...) of each colour.
    /// </summary>
    public static int[] indexColor_RedBlue = { 0, 1, 2, 3 };
    public static int[] indexColor_BlackBlue = { 4, 5, 6, 7 };
    public static int[] indexColor_BlackRed = { 8, 9, 10, 11 };
    public static int[] indexColor_BlackYellow = { 12, 13, 14, 15 };
    public static int[] indexColor_YellowBlue = { 16, 17, 18, 19 };
    public static int[] indexColor_Green = { 20, 21, 22, 23 };
    public static int[] indexColor_Yellow = { 24, 25, 26, 27 };
    public static int[] indexColor_Brown = { 28, 29, 30, 31 };
    public static int RedBlue_Basketry_Index = 1, RedBlue_SecondFloor_index = 1, RedBlue_Billboard_index = 1, RedBlue_Bench_Index = 1;
    public static int BlackBlue_Basketry_Index = 2, BlackBlue_SecondFloor_index = 2, BlackBlue_Billboard_index = 2, BlackBlue_Bench_Index = 2;
    public static int BlackRed_Basketry_Index = 3, BlackRed_SecondFloor_index = 3, BlackRed_Billboard_index = 3, BlackRed_Bench_Index = 3;
    public static int BlackYellow_Basketry_Index = 4, BlackYellow_SecondFloor_index = 4, BlackYellow_Billboard_index = 4, BlackYellow_Bench_Index = 4;
    public static int YellowBlue_Basketry_Index = 5, YellowBlue_SecondFloor_index = 5, YellowBlue_Billboard_index = 5, YellowBlue_Bench_Index = 5;
    public static int Green_Basketry_Index = 6, Green_SecondFloor_index = 6, Green_Billboard_index = 6, Green_Bench_Index = 6;
    public static int Yellow_Basketry_Index = 7, Yellow_SecondFloor_index = 7, Yellow_Billboard_index = 7, Yellow_Bench_Index = 7;
    public static int Brown_Basketry_Index = 8, Brown_SecondFloor_index = 8, Brown_Billboard_index = 8, Brown_Bench_Index = 8;
    #endregion

    #region texts
    public static StringBuilder stringBuilder = new StringBuilder();
    public static string[] str_location = { "EAST", "WEST" };
    public static string[] str_playerType = { "PG", "SG", "SF", "PF", "C" };
    public static string[] str_quarter = { "1ST", "2ND", "3RD", "4TH" };
    public static string[] str_quarter_fullname = { "1ST QUARTER", "2ND QUARTER", "3RD QUARTER", "4TH QUARTER" };
    public static string[] str_clothe_name =
    {
        "CLASSIC WHITE", "CLASSIC RED", "CLASSIC BLUE", "CLASSIC BLACK", "CLASSIC GOLD", "NAVY STRIPE",
        "CRIMSON STRIPE", "FOREST", "SUNSET", "ICE", "STEEL", "ROYAL", "NEON", "CAMO", "RETRO",
        "ALL-STAR EAST", "ALL-STAR WEST", "ALL-STAR GOLD",
    };
    /// <summary>
    /// The leagues by GameMode 0-5.
    /// </summary>
    public static string[] str_leagueName = { "SHORT SEASON", "LONG SEASON", "EAST CUP", "WEST CUP", "FINALS", "WORLD CUP" };
    public static string str_dialog_resetSeason = "Do you want to reset the ";
    /// <summary>
    /// Unlock offers for leagues 1-5.
    /// </summary>
    public static string[] str_dialog_costToUnlock =
    {
        "Win the SHORT SEASON to open the LONG SEASON, or open it now.",
        "Win the LONG SEASON to open the EAST CUP, or open it now.",
        "Win the EAST CUP to open the WEST CUP, or open it now.",
        "Win the WEST CUP to open the FINALS, or open it now.",
        "Win the FINALS to open the WORLD CUP, or open it now.",
    };
    public static string[] str_dialog_league_win = str_leagueName.Select(s => "You won the " + s + "!").ToArray();
    public static string[] str_dialog_league_lose = str_leagueName.Select(s => "You are out of the " + s + ". Try again!").ToArray();

    /// <summary>
    /// A level quest as text, from its MissionType and value.
    /// </summary>
    public static string getLevelMode_StrMission(int missionType, int value)
    {
        switch ((MissionType)missionType)
        {
            case MissionType.SCORE: return "Score " + value + " points";
            case MissionType.DUNK: return "Make " + value + " dunks";
            case MissionType.THREE: return "Make " + value + " three-pointers";
            case MissionType.PASS: return "Make " + value + " passes";
            case MissionType.STEAL: return "Make " + value + " steals";
            case MissionType.BLOCK: return "Make " + value + " blocks";
            case MissionType.GREATSCORE: return "Win by " + value + " points or more";
            default: return "Score " + value + " points in a quarter";
        }
    }
    #endregion
}
