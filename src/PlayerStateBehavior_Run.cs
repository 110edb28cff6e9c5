/*
 * Running state. It picks a clip speed from the player's ratings, drops any held ball into a
 * rebound on entry, and lets a user player grab a loose ball below 1.8 height outside free throws.
 */
using UnityEngine;

public class PlayerStateBehavior_Run : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Run instance;
	
	private PlayerStateBehavior_Run () {
	}
	
	public static PlayerStateBehavior_Run getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Run ();
		}
		
		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);


		// A speed of 9 or more gets the fast clip at speed*0.111 (9 gives about 1.0) when
		// getParaTeam reports offense and the player is past half court. Otherwise the run clip
		// plays at 0.3 times the move speed.
		if(owner.getData_Speed() >= 9) {
			if(owner.getParaTeam().getIsOffense() && owner.IsCrossHalfCourt()) {
				owner.playAnimation(AnimationName.player_run_fast, owner.getData_Speed() * 0.111f, -1f);
			} else {
				owner.playAnimation(AnimationName.player_run, 1.5f * owner.getMoveSpeed() * 0.2f, -1f);
			}
		} else {
			owner.playAnimation(AnimationName.player_run, 1.5f * owner.getMoveSpeed() * 0.2f, -1f);
		}
		


		if(owner.isBallInHand()) {
			Instance<Ball>.instance.do_rebound();
		}
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);
		
		if(Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) &&
		   Instance<Ball>.instance.isGetBall(owner.getPosition())) {
			
			if(Instance<Ball>.instance.getPosition().y < 1.8f && 
			   !Instance<Court>.instance.isInState(CourtStateFreeThrow.getInstance()) && 
			   owner.teamType == TeamType.USER) {
				
				Instance<Court>.instance.OnGrabedRebound(owner);
			}
		}
	}
}
