using UnityEngine;

/// <summary>
/// An inbound by Court.teamType_WillOffense at Court.posBaseLine (a baseline, or where the ball went
/// out): the offense player nearest the ball takes it there and throws it in to a teammate waiting
/// for it, the others follow up the court, the defense picks up its men. BallState_BaseLine restarts
/// play on the catch.
/// </summary>
public class CourtStateBaseLine : AbstractCourtState
{
    public static CourtStateBaseLine instance;

    private CourtStateBaseLine()
    {
    }

    public static CourtStateBaseLine getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateBaseLine();
        }
        return instance;
    }

    public static Team getTeam(Court court, TeamType teamType)
    {
        return teamType == TeamType.USER ? (Team)court.teamUser : court.teamComputer;
    }

    /// <summary>
    /// A team inbounds under the basket it defends.
    /// </summary>
    public static Vector3 getBaseLinePos(Team team)
    {
        return team.getPlayer(0).getOffenseDirection() == OffenseDirection.LEFT ? Global.posBaseLineRight : Global.posBaseLineLeft;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        CourtStatePlaying.lockControls(true);
        Team offense = getTeam(owner, owner.teamType_WillOffense);
        Team defense = getTeam(owner, owner.teamType_WillOffense == TeamType.USER ? TeamType.COMPUTER : TeamType.USER);
        // A new possession: the shot clock starts again.
        owner.setNoOffenseTeam();
        offense.setIsOffense(true);
        offense.setIsCrossHalfCourt(false);

        Vector3 posBall = MathHelper.setY(Instance<Ball>.instance.getPosition(), 0);
        Player thrower = offense.getPlayer(0);
        for (int i = 1; i < 5; i++)
        {
            if (MathHelper.getSqrDistance(offense.getPlayer(i).getPosition(), posBall) < MathHelper.getSqrDistance(thrower.getPosition(), posBall))
            {
                thrower = offense.getPlayer(i);
            }
        }
        // The point guard takes the inbound, or the shooting guard when the point guard throws it.
        Player receiver = offense.getPlayer(thrower.playerType == PlayerType.POINTGUARD ? PlayerType.SHOOTINGGUARD : PlayerType.POINTGUARD);

        for (int i = 0; i < 5; i++)
        {
            Player player = offense.getPlayer(i);
            if (player == thrower)
            {
                player.bassline_targetPos = owner.posBaseLine;
                player.AI.do_baseline();
            }
            else if (player == receiver)
            {
                player.acceptbasslineball_targetPos = offense.getAccetpBaseLineBallPos(owner.posBaseLine);
                player.AI.do_acceptbaselineball();
            }
            else
            {
                player.AI.do_baseline_after();
            }
            defense.getPlayer(i).AI.do_defense_defense();
        }
    }
}
