/*
 * Handles a steal attempt. For a user player, enter decides success, which needs an opposing
 * handler in Dribble_Stay within squared distance 2. For a computer player steal_is_success keeps
 * whatever value it already holds. A success takes the ball, knocks the victim down and counts a
 * steal, and fixedUpdate runs a three-phase move keyed to the success clip. A failed user attempt
 * returns to defense and may draw an illegal-defense foul.
 */
using UnityEngine;

public class PlayerStateBehavior_Steal : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Steal instance;
	
	private PlayerStateBehavior_Steal () {
	}
	
	public static PlayerStateBehavior_Steal getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Steal ();
		}
		
		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);

		if(owner.teamType == TeamType.USER) {

			if(owner.paraPlayer.team.IsAnyOneControlBall() &&
			   owner.paraPlayer.team.getPlayer_ControlBall().isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) && 
			   Vector3.SqrMagnitude(owner.getPosition() - owner.paraPlayer.team.getPlayer_ControlBall().getPosition()) < 2) {

				// Squared distance under 2 is about 1.41 units; success is then decided by
				// DSS.IsStealSuccess with the steal rating.
				owner.steal_is_success = DSS.IsStealSuccess(owner, owner.getData_Steal(), false);
				
			} else {
				owner.steal_is_success = false;
			}

			// Inputs other than pause are locked on a success or whenever this is the user's
			// controlled player, even on a miss. exit unlocks them again for the controlled
			// player.
			if(owner.teamType == TeamType.USER && owner.steal_is_success ||
			   owner == Instance<Court>.instance.teamUser.player_control) {

				Instance<UIGame>.instance.isLockPauseBtn = false;
				Instance<UIGame>.instance.isLockPassBtn = true;
				Instance<UIGame>.instance.isLockShootBtn = true;
				Instance<UIGame>.instance.isLockJoystick = true;
			}

			owner.LookAt(owner.getParaTeam().getPlayer_ControlBall().getPosition());
		}

		if(owner.steal_is_success) {
			owner.getBallInHand();
			owner.playAnimation(AnimationName.player_steal_success,1f,0.5f);
			Instance<AudioController>.instance.play(AudioType.Sound_catch);
			owner.getBallInHand();
			Instance<Ball>.instance.do_steal();

			if(owner.teamType == TeamType.USER) {
				owner.isUserRightHand = false;

				// The user's victim is the opposing handler or, if none is marked, the opponent
				// closest to this player.
				Player p;
				if(owner.getParaTeam().IsAnyOneControlBall()) {
					p = owner.getParaTeam().getPlayer_ControlBall();
				} else {
					p = owner.getParaTeam().getPlayer_ClosestToTarget(owner.getPosition());
				}
				p.AI.do_tumble();

				Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.STEALS] ++;

				if(Random.Range(0,2) == 0)
				Instance<AudioController>.instance.play(AudioType.Sound_audience_man);
				else Instance<AudioController>.instance.play(AudioType.Sound_audience_women);
				
			} else {
				// A computer stealer tumbles the opposing handler directly rather than through its
				// AI.
				owner.getParaTeam().getPlayer_ControlBall().do_tumble();

				Instance<Court>.instance.count_PauseData_Com[(int)PauseDataType.STEALS] ++;
			}

		} else {
			owner.playAnimation(AnimationName.player_steal_fail,1.5f,0.3f);
		}
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		// Only a failed user attempt is checked for a foul, once its miss clip has ended.
		if(owner.teamType == TeamType.USER && !owner.steal_is_success) {
			if(!owner.IsPlayingAnimation()) {
				owner.do_defense();

				if(DSS.IsStealFoul(owner.paraPlayer, owner)) {
					Instance<UIGame>.instance.show_event((owner.teamType == TeamType.USER), owner.number, "Illegal Defense");
					Instance<Court>.instance.do_foul(FoulType.STEAL, owner.teamType);
				}
			}
		}

		if(owner.steal_is_success) {
			// Between 40% and 50% of the success clip the player sidesteps one unit along its
			// right axis, reversed when mirrored, at normal speed plus 2.
			if(owner.myAnimation[AnimationName.player_steal_success].normalizedTime> 0.4f &&
			   owner.myAnimation[AnimationName.player_steal_success].normalizedTime <= 0.5f) {
				
				if(!owner.isMirror) {
					checkIsToMirror(owner);
				}
				
				if(owner.isMirror) {
					GameHelper.MoveTo(owner, owner.getPosition() - owner.myTransform.right, Global.NormalMoveSpeed_Player + 2 , false);
				} else {
					GameHelper.MoveTo(owner, owner.myTransform.right + owner.getPosition(), Global.NormalMoveSpeed_Player + 2, false);
				}
				
			} else if(owner.myAnimation[AnimationName.player_steal_success].normalizedTime > 0.5f &&
			          owner.myAnimation[AnimationName.player_steal_success].normalizedTime <= 0.9f)  {
				
				// From 50% to 90% of the clip the player heads for the ball-in spot on the side it
				// attacks.
				GameHelper.MoveTo(owner, 
				                  owner.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground, 
				                  Global.NormalMoveSpeed_Player, 
				                  true);
				
			} else if(owner.myAnimation[AnimationName.player_steal_success].normalizedTime > 0.9f ||
			          !owner.IsPlayingAnimation(AnimationName.player_steal_success)) {
				
				Instance<Court>.instance.OnGrabedRebound(owner);
				
			}
		}
	}

	public override void exit (Player owner) {
		base.exit (owner);


		owner.setNormalAnimation();

		if(owner == Instance<Court>.instance.teamUser.player_control) {
			Instance<UIGame>.instance.isLockPauseBtn = false;
			Instance<UIGame>.instance.isLockPassBtn = false;
			Instance<UIGame>.instance.isLockShootBtn = false;
			Instance<UIGame>.instance.isLockJoystick = false;
		}

		// In the steal tutorial the locks set just above are overridden. A success frees only the
		// joystick and prompts a drag, while a miss frees only shoot.
		if (TutorialController.preTutorialType == TutorialType.Game_Steal) {
			if (owner.steal_is_success) {
				Instance<UIGame>.instance.isLockPauseBtn = true;
				Instance<UIGame>.instance.isLockPassBtn = true;
				Instance<UIGame>.instance.isLockShootBtn = true;
				Instance<UIGame>.instance.isLockJoystick = false;
				Instance<UIGame>.instance.showTutorialHandDragJoystick ();
				Instance<UIGame>.instance.showTutorialLabel ("Move your player to scoring area");
			} else {
				Instance<UIGame>.instance.isLockPauseBtn = true;
				Instance<UIGame>.instance.isLockPassBtn = true;
				Instance<UIGame>.instance.isLockShootBtn = false;
				Instance<UIGame>.instance.isLockJoystick = true;
			}
		}

	}

	/// <summary>
	/// Mirrors the clip when attacking left from positive x or right from negative x, which
	/// reverses the sidestep.
	/// </summary>
	private void checkIsToMirror(Player owner) {
		if((owner.getOffenseDirection() == OffenseDirection.LEFT && owner.getPosition().x > 0) ||
		   (owner.getOffenseDirection() == OffenseDirection.RIGHT && owner.getPosition().x < 0)) {
			
			owner.setMirrorAnimation();
		}
	}
}
