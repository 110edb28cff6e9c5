/*
 * Shoots one free throw. On entering, it counts a shot for the shooter's side, plays the early
 * shoot animation, passes the ball to Ball.OnShoot and decrements Court.count_FreeThrow. When the
 * count reaches 0, the shooter's team is put on offense and the court is told the free throws are
 * over. Leaving the state after that last throw returns the court to play and, outside an
 * unfinished tutorial, unlocks the game buttons.
 */
using UnityEngine;

public class PlayerStateBehavior_FreeThrow : AbstractPlayerStateBehavior
{
    public static PlayerStateBehavior_FreeThrow instance;
    private PlayerStateBehavior_FreeThrow()
    {

    }
    public static PlayerStateBehavior_FreeThrow getInstance()
    {
        if (instance == null)
            instance = new PlayerStateBehavior_FreeThrow();
        return instance;
    }

    public override void enter(Player owner)
    {
        base.enter(owner);

        if (owner.teamType == TeamType.USER)
            Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.SHOTS]++;
        else
            Instance<Court>.instance.count_PauseData_Com[(int)PauseDataType.SHOTS]++;

        owner.playAnimation(AnimationName.player_shoot_early, 1, .5f);
        owner.getBallInHand();

        Instance<Ball>.instance.OnShoot(owner, false, false, true);

        Instance<Court>.instance.count_FreeThrow--;
        if (Instance<Court>.instance.count_FreeThrow == 0)
        {
            owner.team.setIsOffense(true);
            Instance<Court>.instance.OnFreeThrowEnd();
        }
    }

    public override void fixedUpdate(Player owner)
    {
        base.fixedUpdate(owner);
        if (owner.IsPlayingAnimation() == false)
        {
            owner.do_idle();
        }
    }

    public override void exit(Player owner)
    {
        base.exit(owner);

        // exit runs after enter has already decremented the count, so this zero test picks out the
        // same final throw.
        if (Instance<Court>.instance.count_FreeThrow == 0)
        {
            Instance<Court>.instance.do_playing();
            if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame)
            {
                Instance<UIGame>.instance.isLockPauseBtn = false;
                Instance<UIGame>.instance.isLockPassBtn = false;
                Instance<UIGame>.instance.isLockShootBtn = false;
                Instance<UIGame>.instance.isLockJoystick = false;
            }
        }
    }
}
