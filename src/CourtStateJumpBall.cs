using UnityEngine;

/// <summary>
/// The 3-2-1 countdown before the toss; UIGame.jumpball starts the toss and moves the court on to
/// playing.
/// </summary>
public class CourtStateJumpBall : AbstractCourtState
{
    public static CourtStateJumpBall instance;

    private CourtStateJumpBall()
    {
    }

    public static CourtStateJumpBall getInstance()
    {
        if (instance == null)
        {
            instance = new CourtStateJumpBall();
        }
        return instance;
    }

    public override void enter(Court owner)
    {
        base.enter(owner);
        // A countdown from the end of an earlier period may have left the flag set.
        Instance<UIGame>.instance.isCountingDown = false;
        Instance<UIGame>.instance.show_countdown();
        CourtStatePlaying.isJumpBallLoose = true;
    }
}
