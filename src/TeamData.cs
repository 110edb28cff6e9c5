/// <summary>
/// One row of Resources/TeamData.txt. The player arrays hold the five players in PlayerType
/// order; data_star - 1 picks the team's star among them.
/// </summary>
public class TeamData
{
    /// <summary>
    /// The team's index, also the number of its logo.
    /// </summary>
    public int data_number;
    public string data_name;
    public string data_name_abbr;
    /// <summary>
    /// One of Global.str_location.
    /// </summary>
    public string data_location;
    /// <summary>
    /// S, A, B, C or D.
    /// </summary>
    public string data_rate;
    public int data_star;
    /// <summary>
    /// 1 offense, 2 control, 3 balance (CardType + 1).
    /// </summary>
    public int data_type;
    public int[] data_player_number;
    /// <summary>
    /// 0 is no hair, h is hair prefab h - 1.
    /// </summary>
    public int[] data_player_hair;
    public int[] data_player_skin;
}
