/*
 * Plays a grab-style steal. A steal is counted at once and the ball is attached after a fixed
 * delay. Possession passes through the court's grab handler when the grab clip stops.
 */
using UnityEngine;

public class PlayerStateBehavior_Steal_Grab : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Steal_Grab instance;
	
	private PlayerStateBehavior_Steal_Grab () {
	}
	
	public static PlayerStateBehavior_Steal_Grab getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Steal_Grab ();
		}
		
		return instance;
	}
	
	public override void enter (Player owner) {
		base.enter (owner);

		owner.playAnimation(AnimationName.player_steal_grab,1f,-1f);
		// wait_frame counts down from 18 to -1 over 19 ticks. On the 20th tick the ball is taken,
		// and -2 marks it as done so the ball is taken only once.
		owner.wait_frame = 18;

		if(owner.teamType == TeamType.USER) {
			Instance<Court>.instance.count_PauseData_User [(int)PauseDataType.STEALS] ++;
		} else {
			Instance<Court>.instance.count_PauseData_Com [(int)PauseDataType.STEALS] ++;
		}
	}
	
	public override void fixedUpdate (Player owner) {
		// This override does not call base.fixedUpdate.
		if(owner.wait_frame >= 0) {
			owner.wait_frame --;

		} else {
			if(owner.wait_frame != -2) {
				owner.getBallInHand();
				Instance<Ball>.instance.do_steal_grab();
				owner.wait_frame = -2;
			}

		}
		   
		if(!owner.IsPlayingAnimation(AnimationName.player_steal_grab)) {
			Instance<Court>.instance.OnGrabedRebound(owner);
		}
	}
	
	public override void exit (Player owner) {
		base.exit (owner);

		owner.setNormalAnimation();
	}
}
