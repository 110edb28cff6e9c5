using UnityEngine;

/// <summary>
/// Free throws after a block foul (Court.count_FreeThrow of them). Once the fouled shot has come down,
/// the shooter is put on the line and the others on the lane; the referee (RefereeStateFreeThrow)
/// brings the ball to the shooter each time, the computer shoots by itself, the user with the shoot
/// button. PlayerStateBehavior_FreeThrow restarts play after the last one.
/// </summary>
public class CourtStateFreeThrow : AbstractCourtState
{
    public static CourtStateFreeThrow instance;

    // Lane spots of the nine others: (x, distance from the basket towards half court).
    static readonly float[] posLane = { 2.2f, 1f, -2.2f, 1f, 2.2f, 2f, -2.2f, 2f, 2.2f, 3f, -2.2f, 3f, 4f, 6.5f, -4f, 6.5f, 0f, 7.5f };

    bool isReady;
    Vector3 posLine;

    private CourtStateFreeThrow()
    {
    }

    public static CourtStateFreeThrow getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateFreeThrow();
        }
        return instance;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        isReady = false;
        owner.teamUser.setIsAllAI(true);
        CourtStatePlaying.lockControls(true);
    }

    public override void update(Court owner)
    {
        base.update(owner);
        Ball ball = Instance<Ball>.instance;
        if (!isReady)
        {
            if (ball.isInState(BallState_Shoot.getInstance()) || ball.isInState(BallState_Block.getInstance()))
            {
                return;
            }
            isReady = true;
            Player shooter = ball.shoot_player;
            Vector3 basket = shooter.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground;
            float toCentre = basket.z < 0 ? 1 : -1;
            int k = 0;
            for (int i = 0; i < 10; i++)
            {
                Player player = i < 5 ? owner.teamUser.getPlayer(i) : owner.teamComputer.getPlayer(i - 5);
                player.AI.do_idle();
                if (player == shooter)
                {
                    posLine = basket + new Vector3(0, 0, 4.2f * toCentre);
                    player.setPositon(posLine);
                }
                else
                {
                    player.setPositon(basket + new Vector3(posLane[k], 0, posLane[k + 1] * toCentre));
                    k += 2;
                }
                player.LookAt(basket);
            }
        }
        else
        {
            // Between two throws the shooter waits on the line.
            Player shooter = ball.shoot_player;
            if (owner.count_FreeThrow > 0 && !shooter.isBallInHand() && !shooter.isInState(PlayerStateBehavior_FreeThrow.getInstance()) && !shooter.isInState(PlayerStateBehavior_CatchBall.getInstance()))
            {
                shooter.AI.do_idle();
                shooter.setPositon(posLine);
            }
            if (shooter.teamType == TeamType.USER)
            {
                Instance<UIGame>.instance.isLockShootBtn = owner.count_FreeThrow == 0 || !ball.isInState(BallState_Dribble_Stay.getInstance());
            }
        }
    }
}
