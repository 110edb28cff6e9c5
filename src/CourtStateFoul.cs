using UnityEngine;

/// <summary>
/// The whistle (Referee does it). A block foul goes on to free throws; any other foul or violation
/// stops play, leaves the ball loose and after 1.5 s gives it to the other team on its baseline, or
/// where the ball went out (Ball.pos_Out).
/// </summary>
public class CourtStateFoul : AbstractCourtState
{
    public static CourtStateFoul instance;

    private CourtStateFoul()
    {
    }

    public static CourtStateFoul getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateFoul();
        }
        return instance;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        Instance<Referee>.instance.do_whistle();
        CourtStatePlaying.lockControls(true);
        if (owner.foulType == FoulType.BLOCK)
        {
            return;
        }
        // Idle players drop the ball as a rebound; as an idle ball nobody picks it up.
        for (int i = 0; i < 5; i++)
        {
            owner.teamUser.getPlayer(i).AI.do_idle();
            owner.teamComputer.getPlayer(i).AI.do_idle();
        }
        Instance<Ball>.instance.do_idle();
    }

    public override void update(Court owner)
    {
        base.update(owner);
        if (owner.foulType == FoulType.BLOCK)
        {
            owner.do_freethrow();
        }
        else if (owner.stateMachine.timeInState > 1.5f)
        {
            TeamType teamType = owner.foulTeamType == TeamType.USER ? TeamType.COMPUTER : TeamType.USER;
            owner.do_baseline(teamType, owner.foulType == FoulType.OUTSIDE ? Instance<Ball>.instance.pos_Out : CourtStateBaseLine.getBaseLinePos(CourtStateBaseLine.getTeam(owner, teamType)));
        }
    }
}
