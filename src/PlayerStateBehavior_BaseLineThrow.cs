/*
 * Throws the inbound. On entering, the thrower picks a receiver, faces him, takes the ball and
 * starts the ball's baseline throw; when the animation ends, his AI moves to the after-baseline
 * state. A computer thrower passes to the first of its five players whose AI is in
 * AcceptBaseLineBall. A user thrower passes to the closest teammate; if that teammate is the
 * team's ball carrier, the first other accepting player is sent off to find a position.
 */
using UnityEngine;

public class PlayerStateBehavior_BaseLineThrow : AbstractPlayerStateBehavior
{
    public static PlayerStateBehavior_BaseLineThrow instance;
    private PlayerStateBehavior_BaseLineThrow()
    {

    }
    public static PlayerStateBehavior_BaseLineThrow getInstance()
    {
        if (instance == null)
            instance = new PlayerStateBehavior_BaseLineThrow();
        return instance;
    }

    public override void enter(Player owner)
    {
        base.enter(owner);

        if (owner.teamType == TeamType.COMPUTER)
        {
            for (int i = 0; i < 5; i++)
            {
                if (owner.team.getPlayer(i).AI.isInState(PlayerAIState_AcceptBaseLineBall.getInstance()))
                {
                    Instance<Ball>.instance.pass_player_catch_ball = owner.team.getPlayer(i);
                    break;
                }
            }
        }
        else
        {
            Instance<Ball>.instance.pass_player_catch_ball = owner.team.getPlayer_ClosestTeammate(owner);
            if (Instance<Ball>.instance.pass_player_catch_ball == owner.team.getPlayer_ControlBall())
            {
                for (int i = 0; i < 5; i++)
                {
                    if (owner.team.getPlayer(i).AI.isInState(PlayerAIState_AcceptBaseLineBall.getInstance()) &&
                        owner.team.getPlayer(i) != owner.team.getPlayer_ControlBall())
                    {
                        owner.team.getPlayer(i).AI.do_offense_findpos();
                        break;
                    }
                }
            }
        }

        // The receiver must be set before this line. If the computer loop finds nobody,
        // pass_player_catch_ball keeps whatever value it had before.
        owner.LookAt(Instance<Ball>.instance.pass_player_catch_ball.getPosition());

        owner.playAnimation(AnimationName.player_baseline, 1, -1);
        owner.getBallInHand();

        Instance<Ball>.instance.do_baseline();
    }

    public override void fixedUpdate(Player owner)
    {
        base.fixedUpdate(owner);

        if (owner.IsPlayingAnimation() == false)
        {
            owner.AI.do_baseline_after();
        }
    }
}
