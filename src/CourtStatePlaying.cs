using UnityEngine;

/// <summary>
/// The ball is live: the game clock and the shot clock run (Court.time_updateGameTime), and the
/// offense's ball carrier is watched for crossing half court and for going back over it.
/// </summary>
public class CourtStatePlaying : AbstractCourtState
{
    public static CourtStatePlaying instance;

    /// <summary>
    /// Set by the jump ball until a team has the ball.
    /// </summary>
    public static bool isJumpBallLoose;

    private CourtStatePlaying()
    {
    }

    public static CourtStatePlaying getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStatePlaying();
        }
        return instance;
    }

    /// <summary>
    /// Locks or frees the user's pass, shoot and joystick; the tutorial sets them itself.
    /// </summary>
    public static void lockControls(bool isLock)
    {
        if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
        {
            Instance<UIGame>.instance.isLockPauseBtn = false;
            Instance<UIGame>.instance.isLockPassBtn = isLock;
            Instance<UIGame>.instance.isLockShootBtn = isLock;
            Instance<UIGame>.instance.isLockJoystick = isLock;
        }
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        lockControls(false);
    }

    public override void update(Court owner)
    {
        base.update(owner);
        // The first team to hold the ball after a jump ball won it (the turn of the periods goes by it).
        if (isJumpBallLoose && (owner.teamUser.getIsOffense() || owner.teamComputer.getIsOffense()))
        {
            isJumpBallLoose = false;
            owner.isUserGetJumpBall = owner.teamUser.getIsOffense();
        }
        owner.time_updateGameTime();
        if (!owner.isInState(this))
        {
            return;
        }

        Team team = owner.teamUser.getIsOffense() ? (Team)owner.teamUser : owner.teamComputer;
        Ball ball = Instance<Ball>.instance;
        if (!team.getIsOffense() || !team.IsAnyOneControlBall() ||
            !ball.isInState(BallState_Dribble_Run.getInstance()) && !ball.isInState(BallState_Dribble_Stay.getInstance()))
        {
            return;
        }
        Player player = team.getPlayer_ControlBall();
        if (!player.IsTeamCrossHalfCourt())
        {
            if (player.IsCrossHalfCourt())
            {
                team.setIsCrossHalfCourt(true);
            }
        }
        else if (!player.IsCrossHalfCourt())
        {
            Instance<UIGame>.instance.show_event(player.teamType == TeamType.USER, player.number, "Backcourt Violation");
            owner.do_foul(FoulType.BACKCOURT, player.teamType);
        }
    }
}
