/*
 * Handles a player receiving a pass. enter picks a catch clip and faces the ball. For the user
 * side it also moves control to the catcher and locks every input except pause. fixedUpdate
 * attaches the ball once it is within reach and, when the clip ends, hands off to dribbling. exit
 * unlocks the inputs unless a free throw is under way.
 */
using UnityEngine;

public class PlayerStateBehavior_CatchBall : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_CatchBall instance;
	
	private PlayerStateBehavior_CatchBall () {
	}
	
	public static PlayerStateBehavior_CatchBall getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_CatchBall ();
		}
		
		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);

		if(owner.catch_is_normal_catch) {
			owner.playAnimation(AnimationName.player_catchball,1f, -1f);
			
		} else {
			// The alternate catch is mirrored half the time at random; exit restores it with
			// setNormalAnimation.
			if(MathHelper.isInPercent(50)) {
				owner.setMirrorAnimation();
			}
			
			owner.playAnimation(AnimationName.player_catchball2,1f,0.2f);
		}

		owner.LookAt(MathHelper.setY(Instance<Ball>.instance.getPosition(), 0));

		if(owner.teamType == TeamType.USER) {
			Instance<Court>.instance.teamUser.player_control.AI.do_offense_findpos();
			Instance<Court>.instance.teamUser.setPlayer_ControlBall(owner);

			if(GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame) {
				Instance<UIGame>.instance.isLockPauseBtn = false;
				Instance<UIGame>.instance.isLockPassBtn = true;
				Instance<UIGame>.instance.isLockShootBtn = true;
				Instance<UIGame>.instance.isLockJoystick = true;
			}
		} else {
			owner.AI.do_offense_catch();
		}
	}

	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		// A squared distance under 0.5 means the ball, flattened to the ground, is within about
		// 0.71 units of the player.
		if(MathHelper.getSqrDistance(MathHelper.setY(Instance<Ball>.instance.getPosition(), 0), owner.getPosition()) < 0.5f) {
			if(!owner.isBallInHand()) {
				owner.getBallInHand();
			}
		}

		if(!owner.IsPlayingAnimation()) {
			if(owner.isBallInHand()) {
				// A computer catcher starts dribbling into its offense when no free throws remain.
				// A user catcher, or any catcher while free throws remain, holds the ball in
				// place.
				if(owner.teamType == TeamType.COMPUTER && Instance<Court>.instance.count_FreeThrow <= 0) {

					if(TutorialController.preTutorialType == TutorialType.Game_Shoot) {
						owner.AI.time_Stop = 100000;
						Instance<Court>.instance.tutorial.do_tutorial(TutorialType.Game_Steal);
					}

					owner.AI.do_offense_dribble();
				} else {
					owner.do_dribble_stay();
					Instance<Court>.instance.tutorial.do_tutorial(TutorialType.Game_Shoot);
				}
			}
		}
	}

	public override void exit (Player owner) {
		base.exit (owner);

		// Inputs are not unlocked here while the court is in its free-throw state.
		if(GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame) {
			if(!Instance<Court>.instance.isInState(CourtStateFreeThrow.getInstance())) {
				if(owner.teamType == TeamType.USER) {
					Instance<UIGame>.instance.isLockPauseBtn = false;
					Instance<UIGame>.instance.isLockPassBtn = false;
					Instance<UIGame>.instance.isLockShootBtn = false;
					Instance<UIGame>.instance.isLockJoystick = false;
				}
			}
		}

		owner.setNormalAnimation();
	}
}
