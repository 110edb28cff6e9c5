/*
 * Idle stance. Entering it drops any held ball into a rebound, and each tick a user player next to
 * a reachable loose ball claims it.
 */
using UnityEngine;

public class PlayerStateBehavior_Idle : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Idle instance;

	private PlayerStateBehavior_Idle () {
	}

	public static PlayerStateBehavior_Idle getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Idle ();
		}

		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);
		owner.playAnimation(AnimationName.player_idle,0.5f,-1f);

		if(owner.isBallInHand()) {
			Instance<Ball>.instance.do_rebound();
		}
	}

	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		if(Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) &&
		   Instance<Ball>.instance.isGetBall(owner.getPosition())) {
			
			// Idle uses a 1.5 height cap, stricter than the 1.8 that run and defense accept, and
			// computer players never grab from idle.
			if(Instance<Ball>.instance.getPosition().y < 1.5f && 
			   !Instance<Court>.instance.isInState(CourtStateFreeThrow.getInstance())&&
			   owner.teamType == TeamType.USER) {
				
				Instance<Court>.instance.OnGrabedRebound(owner);
			}
		}
	}
}
