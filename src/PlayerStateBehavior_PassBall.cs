/*
 * Performs a pass. enter picks the receiver, faces them, plays a pass animation, records the
 * receiver on the ball and launches the pass. fixedUpdate waits for the animation to end before
 * moving the passer on. The user-side button locks set in enter are released in exit under the
 * same conditions, so the two stay paired.
 */
using UnityEngine;

public class PlayerStateBehavior_PassBall : AbstractPlayerStateBehavior
{
	public static PlayerStateBehavior_PassBall instance;

	private PlayerStateBehavior_PassBall ()
	{

	}

	public static PlayerStateBehavior_PassBall getInstance ()
	{
		if (instance == null) {
			instance = new PlayerStateBehavior_PassBall ();
		}
		return instance;
	}

	public override void enter (Player owner)
	{

		base.enter (owner);

		// The receiver is chosen by the team and is not null-checked here.
		Player _targetPlayer = owner.team.getPlayer_CatchPass (owner);

		owner.LookAt (_targetPlayer.getPosition ());

		// The second pass animation is only possible at level 4 or higher, and then with a 50%
		// chance.
		if ((owner.teamType == TeamType.COMPUTER && UIChooseTeam.comLevel >= 4)
		    || (owner.teamType == TeamType.USER && GameData.TeamLevel [UIChooseTeam.indexInTeamData_User] >= 4)) {
			if (MathHelper.isInPercent (50)) {

				owner.playAnimation (AnimationName.player_pass, 1f, -1f);
			} else {
				
				owner.playAnimation (AnimationName.player_pass2, 1f, -1f);
			}
		} else {

			owner.playAnimation (AnimationName.player_pass, 1f, -1f);
		}

		Instance<Ball>.instance.pass_player_catch_ball = _targetPlayer;

		owner.getBallInHand ();

		Instance<Ball> .instance.do_pass (false);

		// These locks apply only to the user's player, and only after the tutorial or in its
		// real-game step. Pause stays available.
		if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame) {
			if (owner.teamType == TeamType.USER) {

				Instance<UIGame>.instance.isLockPauseBtn = false;
				Instance<UIGame>.instance.isLockPassBtn = true;
				Instance<UIGame>.instance.isLockShootBtn = true;
				Instance<UIGame>.instance.isLockJoystick = true;
			}
		}

		Instance<AudioController>.instance.play (AudioType.Sound_layup);
	}

	public override void fixedUpdate (Player owner)
	{

		base.fixedUpdate (owner);

		if (!owner.IsPlayingAnimation ()) {

			// The ball is released only if it is still parented to the passer, so a ball already
			// caught elsewhere is left alone.
			if (Instance<Ball>.instance.isInSomeOneHand && Instance<Ball>.instance.myTransform.parent == owner.myTransform) {
				owner.getBallOutHand ();
			}

			// After the pass, a computer player looks for an offense position and a user player
			// goes idle.
			if (owner.teamType == TeamType.COMPUTER) {

				owner.AI.do_offense_findpos ();
			} else {

				owner.do_idle ();
			}
		}
	}

	public override void exit (Player owner)
	{

		base.exit (owner);
		if (GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame) {
			if (owner.teamType == TeamType.USER) {

				Instance<UIGame>.instance.isLockPauseBtn = false;
				Instance<UIGame>.instance.isLockPassBtn = false;
				Instance<UIGame>.instance.isLockShootBtn = false;
				Instance<UIGame>.instance.isLockJoystick = false;
			}
		}
	}
}
