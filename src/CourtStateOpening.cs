using UnityEngine;

/// <summary>
/// The teams run out to the jump-ball spots while the referee holds the ball at centre court. The
/// first time the players come from their bench side; before an overtime they start where they are.
/// </summary>
public class CourtStateOpening : AbstractCourtState
{
    public static CourtStateOpening instance;

    private CourtStateOpening()
    {
    }

    public static CourtStateOpening getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateOpening();
        }
        return instance;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        bool isFirst = owner.quarter_num == 0;
        if (isFirst)
        {
            owner.quarter_num = 1;
            owner.resetQuarterTime();
        }
        owner.count_ReadyToJumpBall = 0;
        owner.setNoOffenseTeam();
        Instance<Referee>.instance.do_opening();

        for (int i = 0; i < 10; i++)
        {
            Player player = i < 5 ? owner.teamUser.getPlayer(i) : owner.teamComputer.getPlayer(i - 5);
            player.AI.do_idle();
            if (isFirst)
            {
                // The bench side of the court, level with the player's jump-ball spot.
                Vector3 pos = player.getOffenseDirection() == OffenseDirection.LEFT ? Global.posJumpBall_Right[(int)player.playerType] : Global.posJumpBall_Left[(int)player.playerType];
                player.setPositon(MathHelper.setX(pos, -7.5f));
            }
            player.do_opening();
        }
        CourtStatePlaying.lockControls(true);
    }

    public override void update(Court owner)
    {
        base.update(owner);
        // Every player has reached his spot (a slow one is not waited for beyond 10 s).
        if (owner.count_ReadyToJumpBall >= 10 || owner.stateMachine.timeInState > 10)
        {
            owner.do_jumpball();
        }
    }
}
