using UnityEngine;

/// <summary>
/// The clock has run out: the players walk to the bench, a shot already in the air may still count,
/// any other ball drops loose.
/// After 2.5 s the match is over when the 4th quarter or an overtime ends without a tie; otherwise the
/// quarter-end panel shows (the teams change ends at half time) and 3.5 s later the next period
/// starts: an overtime with a jump ball, a quarter with an inbound for the team whose turn it is
/// (the loser of the opening tip in the 2nd and 3rd, the winner in the 4th).
/// </summary>
public class CourtStateQuarterEnd : AbstractCourtState
{
    public static CourtStateQuarterEnd instance;

    float timeShowed;

    private CourtStateQuarterEnd()
    {
    }

    public static CourtStateQuarterEnd getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateQuarterEnd();
        }
        return instance;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        owner.isShowedQuarterEnd = false;
        CourtStatePlaying.lockControls(true);
        Instance<AudioController>.instance.play(AudioType.Sound_timeup);
        for (int i = 0; i < 10; i++)
        {
            Player player = i < 5 ? owner.teamUser.getPlayer(i) : owner.teamComputer.getPlayer(i - 5);
            player.AI.do_idle();
            player.AI.do_quarterend();
        }
    }

    public override void update(Court owner)
    {
        base.update(owner);
        Ball ball = Instance<Ball>.instance;
        if (!ball.isInState(BallState_Shoot.getInstance()))
        {
            ball.do_idle();
        }
        float time = owner.stateMachine.timeInState;
        if (!owner.isShowedQuarterEnd)
        {
            if (time < 2.5f || ball.isInState(BallState_Shoot.getInstance()))
            {
                return;
            }
            if (owner.quarter_num >= 4 && owner.teamUser.Score != owner.teamComputer.Score)
            {
                owner.do_over();
                return;
            }
            owner.isShowedQuarterEnd = true;
            timeShowed = time;
            owner.quarter_num++;
            if (owner.quarter_num >= 5)
            {
                owner.OTCount++;
            }
            if (owner.quarter_num == 3)
            {
                Team[] teams = { owner.teamUser, owner.teamComputer };
                foreach (Team team in teams)
                {
                    team.offenseDirection = team.offenseDirection == OffenseDirection.LEFT ? OffenseDirection.RIGHT : OffenseDirection.LEFT;
                }
            }
            Instance<UIGame>.instance.show_quaterend();
        }
        else if (time > timeShowed + 3.5f)
        {
            Instance<UIGame>.instance.show_playing();
            owner.resetQuarterTime();
            if (owner.quarter_num >= 5)
            {
                owner.do_opening();
            }
            else
            {
                TeamType teamType = (owner.quarter_num == 4) == owner.isUserGetJumpBall ? TeamType.USER : TeamType.COMPUTER;
                owner.do_baseline(teamType, CourtStateBaseLine.getBaseLinePos(CourtStateBaseLine.getTeam(owner, teamType)));
            }
        }
    }
}
