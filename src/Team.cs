using UnityEngine;

/// <summary>
/// Common base of TeamUser and TeamComputer: the five players (index = PlayerType), the score,
/// possession and the shot clock, the basket it attacks, the AI's shot choices, and the helpers
/// that pick a player. The court and the states call the On* methods as play goes on.
/// </summary>
public class Team : MonoBehaviour
{
    public Player[] players;
    public TeamData data;
    public int indexInTeamData;
    public int indexInClothe;
    public int Score;
    public float time_offense;
    public OffenseDirection offenseDirection;
    public Player player_control;
    public Player playerPG;
    public bool isCrossHalfCourt;
    public bool isPlayIntenseSound;
    /// <summary>
    /// The other team sends a helper at this team's unguarded dribbler within
    /// distance_sqrt_go_help_defense (squared) of the basket.
    /// </summary>
    public bool is_use_helpdefense = true;
    public float distance_sqrt_go_help_defense = 25;
    /// <summary>
    /// Chances (0..100) of a jump shot where a layup or dunk is possible; PlayerStateBehavior_Shoot
    /// reads them.
    /// </summary>
    public int percent_shoot_close = 50;
    public int percent_shootdunk_shoot;
    public int percent_shootdunklayup_shoot;
    public int percent_shootdunklayup_layup = 60;
    public int percent_shootlayup_shoot;
    bool isOffense;

    /// <summary>
    /// Dresses and numbers the players from the team table; the user attacks right first.
    /// </summary>
    public void OnLoadedData(int level)
    {
        TeamType teamType = this is TeamUser ? TeamType.USER : TeamType.COMPUTER;
        data = LoadData.teamDatas[indexInTeamData];
        offenseDirection = teamType == TeamType.USER ? OffenseDirection.RIGHT : OffenseDirection.LEFT;
        Texture clothe = Resources.Load("Clothe/clothe" + indexInClothe, typeof(Texture)) as Texture;
        for (int i = 0; i < 5; i++)
        {
            Player player = players[i];
            player.team = this;
            player.teamType = teamType;
            player.playerType = (PlayerType)i;
            player.heightType = i == 0 ? HeightType.SMALL : i == 4 ? HeightType.BIG : HeightType.NORMAL;
            player.setClothe(clothe, indexInClothe);
            player.getEffect(indexInClothe == 17, indexInClothe == 16, indexInClothe == 15);
            player.setSkin(data.data_player_skin[i]);
            player.setNum(data.data_player_number[i], LoadData.numberTextureIndex[data.data_player_number[i]]);
        }
        playerPG = player_control = players[0];
        // From 40 at level 1 down to 10: better teams take more layups and dunks.
        percent_shootlayup_shoot = percent_shootdunk_shoot = percent_shootdunklayup_shoot = Mathf.Max(10, 42 - level * 2);
    }

    public Player getPlayer(int index)
    {
        return players[index];
    }

    public Player getPlayer(PlayerType type)
    {
        return players[(int)type];
    }

    public bool getIsOffense()
    {
        return isOffense;
    }

    /// <summary>
    /// Gaining the ball starts a new 15 s shot clock.
    /// </summary>
    public void setIsOffense(bool _isOffense)
    {
        if (_isOffense && !isOffense)
        {
            time_offense = 15;
        }
        isOffense = _isOffense;
    }

    public void setIsCrossHalfCourt(bool _isCrossHalfCourt)
    {
        isCrossHalfCourt = _isCrossHalfCourt;
    }

    public virtual void setPlayer_ControlBall(Player player)
    {
        player_control = player;
    }

    public Player getPlayer_ControlBall()
    {
        return player_control;
    }

    public bool IsAnyOneControlBall()
    {
        return player_control != null && player_control.isBallInHand();
    }

    //================================================================================

    public void OnJumpBall()
    {
        for (int i = 0; i < 5; i++)
        {
            if (players[i].playerType == PlayerType.CENTER)
            {
                players[i].AI.do_jumpball();
            }
            else
            {
                players[i].AI.do_idle();
            }
        }
    }

    public void OnGetBall(Player player)
    {
        setPlayer_ControlBall(player);
        for (int i = 0; i < 5; i++)
        {
            if (players[i] == player)
            {
                player.AI.do_offense_dribble();
            }
            else
            {
                players[i].AI.do_offense_findpos();
            }
        }
    }

    public virtual void OnParaGetBall()
    {
        for (int i = 0; i < 5; i++)
        {
            players[i].AI.do_defense_defense();
        }
    }

    /// <summary>
    /// The shooter's own AI waits out the shot; the others go for the rebound.
    /// </summary>
    public void OnShoot(Player player)
    {
        for (int i = 0; i < 5; i++)
        {
            if (players[i] != player)
            {
                players[i].AI.do_defense_grabrebound();
            }
        }
    }

    /// <summary>
    /// The shooter's marker tries a block from within 2.5 units; the others go for the rebound.
    /// </summary>
    public void OnParaShoot()
    {
        Player shooter = Instance<Ball>.instance.shoot_player;
        for (int i = 0; i < 5; i++)
        {
            if (players[i].paraPlayer == shooter && MathHelper.getSqrDistance_vec2(players[i].getPosition(), shooter.getPosition()) < 6.25f)
            {
                players[i].AI.do_defense_block();
            }
            else
            {
                players[i].AI.do_defense_grabrebound();
            }
        }
    }

    /// <summary>
    /// After a basket the scorers pick up their men while the others wait for the inbound.
    /// </summary>
    public void OnBallIn()
    {
        OnParaGetBall();
    }

    public void OnParaBallIn()
    {
        for (int i = 0; i < 5; i++)
        {
            players[i].AI.do_idle();
        }
    }

    //================================================================================

    /// <summary>
    /// The most open teammate: far from his marker, near the basket, not too far from the passer,
    /// and not back over half court once the team has crossed.
    /// </summary>
    public Player getPlayer_CatchPass(Player passer)
    {
        Player best = null;
        float bestScore = float.MinValue;
        Vector3 basket = MathHelper.setY(passer.getOffenseBasketPos(), 0);
        for (int i = 0; i < 5; i++)
        {
            Player player = players[i];
            if (player == passer)
            {
                continue;
            }
            float score = Mathf.Min(Vector3.Distance(player.getPosition(), player.paraPlayer.getPosition()), 4)
                - 0.2f * Vector3.Distance(player.getPosition(), basket) - 0.1f * Vector3.Distance(player.getPosition(), passer.getPosition());
            if (isCrossHalfCourt && !player.IsCrossHalfCourt())
            {
                score -= 100;
            }
            if (score > bestScore)
            {
                bestScore = score;
                best = player;
            }
        }
        return best;
    }

    public Player getPlayer_ClosestTeammate(Player player)
    {
        Player closest = null;
        for (int i = 0; i < 5; i++)
        {
            if (players[i] != player && (closest == null || MathHelper.getSqrDistance(players[i].getPosition(), player.getPosition()) < MathHelper.getSqrDistance(closest.getPosition(), player.getPosition())))
            {
                closest = players[i];
            }
        }
        return closest;
    }

    public Player getPlayer_ClosestToTarget(Vector3 pos)
    {
        pos = MathHelper.setY(pos, 0);
        Player closest = players[0];
        for (int i = 1; i < 5; i++)
        {
            if (MathHelper.getSqrDistance(players[i].getPosition(), pos) < MathHelper.getSqrDistance(closest.getPosition(), pos))
            {
                closest = players[i];
            }
        }
        return closest;
    }

    /// <summary>
    /// The player nearest the basket this team defends.
    /// </summary>
    public Player getPlayer_HelpDefense()
    {
        return getPlayer_ClosestToTarget(offenseDirection == OffenseDirection.LEFT ? Global.posBallIn_Right_Ground : Global.posBallIn_Left_Ground);
    }

    /// <summary>
    /// A spot 5 to 8 units into the court from the inbound point, so the players trailing the
    /// receiver (PlayerAIState_AfterBaseLine) stay on the court.
    /// </summary>
    public Vector3 getAccetpBaseLineBallPos(Vector3 posBaseLine)
    {
        return new Vector3(Random.Range(-5f, 5f), 0, posBaseLine.z - Mathf.Sign(posBaseLine.z) * Random.Range(5f, 8f));
    }
}
