/*
 * Runs the opening tip-off. Each jumper plays the jump clip, mirrored when attacking left, and
 * user-side inputs other than pause are locked. Until the ball's isJumpBalled flag is set, a
 * jumper who wins the tip records which team won and zeroes the ball's velocity. It then applies
 * an impulse built from its own point guard's position and sets that guard chasing.
 */
using UnityEngine;

public class PlayerStateBehavior_JumpBall : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_JumpBall instance;
	
	private PlayerStateBehavior_JumpBall () {
	}
	
	public static PlayerStateBehavior_JumpBall getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_JumpBall ();
		}
		
		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);

		owner.playAnimation(AnimationName.player_jumpball, 1f, 0.8f);

		if(owner.getOffenseDirection() == OffenseDirection.LEFT) {
			owner.setMirrorAnimation();
		} else {
			owner.setNormalAnimation();
		}

		owner.LookAt(MathHelper.setY(Instance<CameraController>.instance.getCameraPos(),0));

		if(GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame) {
			if(owner.teamType == TeamType.USER) {
				Instance<UIGame>.instance.isLockPauseBtn = false;
				Instance<UIGame>.instance.isLockPassBtn = true;
				Instance<UIGame>.instance.isLockShootBtn = true;
				Instance<UIGame>.instance.isLockJoystick = true;
			}
		}
		
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);


		// In the tip-off tutorial only the user side acts. Its jumper wins with no hand check.
		if (TutorialController.preTutorialType == TutorialType.Game_JumpBall) {
			if(owner.teamType == TeamType.COMPUTER) {
				return;
			}

			if (!Instance<Ball>.instance.isJumpBalled) {
				// First chance: once the ball rises above 2.8, the impulse is the point guard's
				// position with its height set to -0.5.
				if (Instance<Ball>.instance.getPosition().y > 2.8f) {
					Instance<Court>.instance.isUserGetJumpBall = (owner.teamType == TeamType.USER);
					Instance<Ball>.instance.isJumpBalled = true;
					Instance<Ball>.instance.rigidbody.velocity = Vector3.zero;
					Instance<Ball>.instance.rigidbody.AddForce (MathHelper.setY (owner.team.getPlayer (PlayerType.POINTGUARD).getPosition (), -0.5f), ForceMode.Impulse);
					owner.team.getPlayer (PlayerType.POINTGUARD).AI.do_chase_ball ();
					
					Instance<AudioController>.instance.play (AudioType.Sound_cheer_score);
					Instance<AudioController>.instance.play (AudioType.Sound_catch);
				}
				
				// Fallback if the clip ends before the high tap: once the ball falls below 1, the
				// impulse uses a height of 1 instead.
				if (!owner.IsPlayingAnimation () && !Instance<Ball>.instance.isJumpBalled) {
					if (Instance<Ball>.instance.getPosition ().y < 1) {
						Instance<Court>.instance.isUserGetJumpBall = (owner.teamType == TeamType.USER);
						Instance<Ball>.instance.isJumpBalled = true;
						Instance<Ball>.instance.rigidbody.velocity = Vector3.zero;
						Instance<Ball>.instance.rigidbody.AddForce (MathHelper.setY (owner.team.getPlayer (PlayerType.POINTGUARD).getPosition (), 1), ForceMode.Impulse);
						owner.team.getPlayer (PlayerType.POINTGUARD).AI.do_chase_ball ();
						
						Instance<AudioController>.instance.play (AudioType.Sound_cheer_score);
						Instance<AudioController>.instance.play (AudioType.Sound_catch);
					}
				}
			}
		} else {
			if (!Instance<Ball>.instance.isJumpBalled) {
				if (Instance<Ball>.instance.getPosition ().y > 2.8f) {
					// A jumper wins only if its left hand is no more than 0.1 below the ball and
					// within squared distance 0.9 (about 0.95 units) while the ball is above 2.8.
					// The first jumper to pass sets the flag and shuts out the other.
					if(owner.trans_LeftHand.position.y - Instance<Ball>.instance.getPosition().y > -0.1f
					   && MathHelper.getSqrDistance(owner.trans_LeftHand.position, Instance<Ball>.instance.getPosition()) < 0.9f) {
						Instance<Court>.instance.isUserGetJumpBall = (owner.teamType == TeamType.USER);
						Instance<Ball>.instance.isJumpBalled = true;
						Instance<Ball>.instance.rigidbody.velocity = Vector3.zero;
						Instance<Ball>.instance.rigidbody.AddForce (MathHelper.setY (owner.team.getPlayer (PlayerType.POINTGUARD).getPosition (), -0.6f), ForceMode.Impulse);
						owner.team.getPlayer (PlayerType.POINTGUARD).AI.do_chase_ball ();
						
						Instance<AudioController>.instance.play (AudioType.Sound_cheer_score);
						Instance<AudioController>.instance.play (AudioType.Sound_catch);
					}
				}
			} 
		}
	}
	
	public override void exit (Player owner) {
		base.exit (owner);

		owner.setNormalAnimation();
		
		// If the other jumper has already left the tip-off state, the flag is forced on so the tip
		// counts as resolved.
		if(!owner.paraPlayer.isInState(getInstance())) {
			Instance<Ball>.instance.isJumpBalled = true;
		}

		// Inputs are unlocked for whichever jumper leaves, even though enter locked them only on
		// the user side.
		if(GameData.IsFinishTutorial || TutorialController.preTutorialType == TutorialType.Game_RealGame) {
			Instance<UIGame>.instance.isLockPauseBtn = false;
			Instance<UIGame>.instance.isLockPassBtn = false;
			Instance<UIGame>.instance.isLockShootBtn = false;
			Instance<UIGame>.instance.isLockJoystick = false;
		}
		
		
	}
}
