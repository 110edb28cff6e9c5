using UnityEngine;

/// <summary>
/// The match's chances and areas: each roll is a percentage built from the team's ratings
/// (GameHelper.getData: 0 speed, 1 shoot, 2 three, 3 pass, 4 steal, 5 block, 6 rebound, 7 physical)
/// and distances on the court.
/// </summary>
public static class DSS
{
    // Distance bands (min, max) from the ground point under the basket, in DunkType / LayupType order.
    static readonly float[] dunkArea = { 1.7f, 3.2f, 1.1f, 2.5f, 1.1f, 2.5f, 3.9f, 4.6f, 3.4f, 4.2f, 4.7f, 5.3f, 3.9f, 4.6f, 3.3f, 4f };
    static readonly float[] layupArea = { 2f, 4.9f, 1.5f, 4f, 1.5f, 3f, 1.5f, 4f, 2f, 5.5f };

    /// <summary>
    /// The player's ratings, with what his coach has trained.
    /// </summary>
    static int[] data(Player player)
    {
        int[] d = new int[8];
        for (int i = 0; i < 8; i++)
        {
            d[i] = player.getData(i);
        }
        return d;
    }

    /// <summary>
    /// The tutorial's guided steps (before its real game) go as shown: passes arrive and are never cut
    /// out, shots score, the user's reaches take the ball, the computer's blocks never work nor foul
    /// (a foul's free throws would wait while the tutorial ignores the foul). Its flow waits on that:
    /// the pass step on the user's catch, the shoot step on the computer's inbound.
    /// </summary>
    static bool isGuided => !GameData.IsFinishTutorial && TutorialController.preTutorialType != TutorialType.Game_RealGame;

    static float distanceToBasket(Player player)
    {
        Vector3 basket = player.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground;
        return Vector3.Distance(MathHelper.setY(player.getPosition(), 0), basket);
    }

    /// <summary>
    /// Passes are safe up close and less so the longer they are: 60 pass over 8 m gives 90%.
    /// </summary>
    public static bool IsPassSuccess(float distance, int data_pass)
    {
        return isGuided || MathHelper.isInPercent(Mathf.Clamp(85 + data_pass * 0.15f - distance * 0.5f, 70, 99));
    }

    /// <summary>
    /// Free throws go on shooting alone, layups add 15, jump shots lose 10 beyond 3 m and 20 beyond the
    /// arc (rated on three instead of shoot), and a close defender takes 10 off. The chance is shown on
    /// the ball's label.
    /// </summary>
    public static bool IsWillScore(Player player, bool isLayUp, bool isFreeThrow)
    {
        int[] d = data(player);
        float percent;
        if (isFreeThrow)
        {
            percent = 50 + d[1] * 0.4f;
        }
        else
        {
            float distance = distanceToBasket(player);
            percent = 40 + d[1] * 0.3f;
            if (isLayUp)
            {
                percent += 15;
            }
            else if (distance > 6.75f)
            {
                percent = 20 + d[2] * 0.3f;
            }
            else if (distance > 3)
            {
                percent -= 10;
            }
            if (player.paraPlayer != null && Vector3.Distance(player.getPosition(), player.paraPlayer.getPosition()) < 1.5f)
            {
                percent -= 10;
            }
        }
        Instance<Ball>.instance.shootPercent = (int)percent;
        return isGuided || MathHelper.isInPercent(percent);
    }

    /// <summary>
    /// A pass is cut out by the catcher's marker at a tenth of his steal rating; a reach on the ball
    /// at 40% of it.
    /// </summary>
    public static bool IsStealSuccess(Player player, int data_steal, bool isPass)
    {
        return isGuided ? player.teamType == TeamType.USER && !isPass : MathHelper.isInPercent(data_steal * (isPass ? 0.1f : 0.4f));
    }

    /// <summary>
    /// A failed reach is a foul 15% of the time, less for good stealers, more on a strong dribbler.
    /// </summary>
    public static bool IsStealFoul(Player player_ball, Player player_steal)
    {
        return MathHelper.isInPercent(15 + (data(player_ball)[7] - data(player_steal)[4]) * 0.2f);
    }

    /// <summary>
    /// Only a defender within 2 m of the shooter can block: half his block rating, 10 more or less by
    /// height.
    /// </summary>
    public static bool IsBlockSuccess(Player player)
    {
        Player shooter = Instance<Ball>.instance.shoot_player;
        if (isGuided || Vector3.Distance(player.getPosition(), shooter.getPosition()) > 2)
        {
            return false;
        }
        return MathHelper.isInPercent(data(player)[5] * 0.5f + ((int)player.heightType - (int)shooter.heightType) * 10);
    }

    public static bool IsBlockFoul(Player player_shoot, Player player_block)
    {
        return !isGuided && MathHelper.isInPercent(15 + (data(player_shoot)[7] - data(player_block)[7]) * 0.2f);
    }

    /// <summary>
    /// A drive into a set defender is a charge 20% of the time, 10 more or less by strength.
    /// </summary>
    public static bool IsChargingFoul(Player player_ball, Player player_defense)
    {
        return MathHelper.isInPercent(20 + Mathf.Sign(data(player_ball)[7] - data(player_defense)[7]) * 10);
    }

    /// <summary>
    /// The weaker of the two in the contact is called for the foul; the ball carrier on a tie.
    /// </summary>
    public static Player whoFoul(Player player_defense, Player player_ball)
    {
        return data(player_defense)[7] < data(player_ball)[7] ? player_defense : player_ball;
    }

    public static bool IsCanDunk(Player player)
    {
        for (int i = 0; i < 8; i++)
        {
            if (IsInDunkArea(player, (DunkType)i) && player.isHaveDunkType((DunkType)i))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsCanLayUp(Player player)
    {
        for (int i = 0; i < 5; i++)
        {
            if (IsInLayupArea(player, (LayupType)i) && player.isHaveLayupType((LayupType)i))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsInDunkArea(Player player, DunkType type)
    {
        float distance = distanceToBasket(player);
        return distance >= dunkArea[(int)type * 2] && distance <= dunkArea[(int)type * 2 + 1];
    }

    public static bool IsInLayupArea(Player player, LayupType type)
    {
        float distance = distanceToBasket(player);
        return distance >= layupArea[(int)type * 2] && distance <= layupArea[(int)type * 2 + 1];
    }
}
