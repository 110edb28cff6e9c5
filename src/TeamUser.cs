using UnityEngine;

/// <summary>
/// The user's team: player_control is the player the user moves with UIGame's joystick and
/// passes or shoots with, the others are moved by their AI. While isAllAI (free throws) the
/// controlled player is left to its AI as well.
/// </summary>
public class TeamUser : Team
{
    public bool isAllAI;

    public void setIsAllAI(bool _isAllAI)
    {
        isAllAI = _isAllAI;
    }

    /// <summary>
    /// The player who gets the ball is the controlled one, dribbling.
    /// </summary>
    public override void setPlayer_ControlBall(Player player)
    {
        base.setPlayer_ControlBall(player);
        player.AI.do_offense_dribble();
    }

    /// <summary>
    /// On defense the user controls the marker of the computer's ball carrier.
    /// </summary>
    public override void OnParaGetBall()
    {
        base.OnParaGetBall();
        player_control = Instance<Court>.instance.teamComputer.getPlayer_ControlBall().paraPlayer;
    }

    /// <summary>
    /// Joystick x runs along the court (+z), y away from the camera (-x). A pushed stick takes the
    /// controlled player from its AI; let go, a player without the ball goes back to it.
    /// </summary>
    void FixedUpdate()
    {
        if (isAllAI || Instance<UIGame>.instance.isLockJoystick || !Instance<Court>.instance.isInState(CourtStatePlaying.getInstance()))
        {
            return;
        }
        Player player = player_control;
        MyJoystick joystick = Instance<UIGame>.instance.joystick;
        // The camera stands on the -x side looking +x: screen right is -z, screen up is +x.
        Vector3 dir = new Vector3(joystick.y, 0, -joystick.x);
        bool isFree = player.isInState(PlayerStateBehavior_Idle.getInstance()) || player.isInState(PlayerStateBehavior_Run.getInstance()) || player.isInState(PlayerStateBehavior_Defense.getInstance());
        if (player.isBallInHand())
        {
            if (!player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) && !player.isInState(PlayerStateBehavior_Dribble_Run.getInstance()))
            {
                return;
            }
            if (dir.sqrMagnitude < 0.01f)
            {
                player.do_dribble_stay();
                return;
            }
            player.do_dribble_run();
        }
        else if (!isFree)
        {
            return;
        }
        else if (dir.sqrMagnitude < 0.01f)
        {
            if (player.AI.isInState(PlayerAIState_Idle.getInstance()))
            {
                if (getIsOffense())
                {
                    player.AI.do_offense_findpos();
                }
                else
                {
                    player.AI.do_defense_defense();
                }
            }
            return;
        }
        else
        {
            player.AI.do_idle();
            player.do_run();
        }
        // The stick cannot take the player off the court.
        Vector3 target = player.getPosition() + dir;
        GameHelper.MoveTo(player, new Vector3(Mathf.Clamp(target.x, -8f, 8f), 0, Mathf.Clamp(target.z, -14.2f, 14.2f)), player.getMoveSpeed());
    }

    public void onClickPass()
    {
        if (player_control.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) || player_control.isInState(PlayerStateBehavior_Dribble_Run.getInstance()))
        {
            player_control.do_pass();
        }
    }

    /// <summary>
    /// Shoots with the ball, takes a free throw on the line; on defense blocks the computer's shot
    /// in the air or reaches for the ball.
    /// </summary>
    public void onClickShoot()
    {
        Player player = player_control;
        Ball ball = Instance<Ball>.instance;
        if (Instance<Court>.instance.isInState(CourtStateFreeThrow.getInstance()))
        {
            if (ball.shoot_player.teamType == TeamType.USER && ball.shoot_player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) && ball.shoot_player.isBallInHand())
            {
                ball.shoot_player.do_freethrow();
            }
        }
        else if (player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) || player.isInState(PlayerStateBehavior_Dribble_Run.getInstance()))
        {
            player.do_shoot();
        }
        else if (!getIsOffense() && (player.isInState(PlayerStateBehavior_Idle.getInstance()) || player.isInState(PlayerStateBehavior_Run.getInstance()) || player.isInState(PlayerStateBehavior_Defense.getInstance())))
        {
            if (ball.isInState(BallState_Shoot.getInstance()) && !ball.isUserShoot)
            {
                player.AI.do_defense_block();
            }
            else if (Instance<Court>.instance.teamComputer.IsAnyOneControlBall())
            {
                player.AI.do_idle();
                player.do_steal();
            }
        }
    }
}
