using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's tables, read once from the text files in Resources (TeamData, LevelData,
/// NumberTextureIndex). Lines starting with # are comments.
/// </summary>
public class LoadData
{
    /// <summary>
    /// The 32 teams: 0-14 east, 15-29 west, then the two S teams 30 and 31.
    /// </summary>
    public static TeamData[] teamDatas;
    /// <summary>
    /// Per level, the three quests: columns 2q and 2q + 1 hold quest q's MissionType and value.
    /// </summary>
    public static int[,] levelDatas;
    /// <summary>
    /// Per level, the opponent's team index.
    /// </summary>
    public static int[] levelTeams;
    /// <summary>
    /// Per shirt number, the number texture that shows it.
    /// </summary>
    public static int[] numberTextureIndex;

    public static void LoadDataInResource()
    {
        if (teamDatas != null)
        {
            return;
        }
        teamDatas = rows("TeamData").Select((line, i) =>
        {
            string[] f = line.Split(',');
            return new TeamData
            {
                data_number = i,
                data_name = f[0],
                data_name_abbr = f[1],
                data_location = f[2],
                data_rate = f[3],
                data_star = int.Parse(f[4]),
                data_type = int.Parse(f[5]),
                data_player_number = ints(f[6]),
                data_player_hair = ints(f[7]),
                data_player_skin = ints(f[8]),
            };
        }).ToArray();

        string[] levels = rows("LevelData");
        levelTeams = new int[levels.Length];
        levelDatas = new int[levels.Length, 6];
        for (int i = 0; i < levels.Length; i++)
        {
            string[] f = levels[i].Split(' ');
            levelTeams[i] = int.Parse(f[0]);
            for (int q = 0; q < 3; q++)
            {
                levelDatas[i, 2 * q] = (int)Enum.Parse(typeof(MissionType), f[1 + 2 * q]);
                levelDatas[i, 2 * q + 1] = int.Parse(f[2 + 2 * q]);
            }
        }

        numberTextureIndex = ints(rows("NumberTextureIndex")[0]);
    }

    static string[] rows(string table)
    {
        string text = (Resources.Load(table, typeof(TextAsset)) as TextAsset).text;
        return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(line => !line.StartsWith("#")).ToArray();
    }

    static int[] ints(string values)
    {
        return values.Split(' ').Select(int.Parse).ToArray();
    }
}
