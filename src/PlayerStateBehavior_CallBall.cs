/*
 * Plays a one-off call-for-ball gesture. On entry the player turns toward the teammate holding the
 * ball, if there is one. Each physics tick then checks whether the clip has ended so the player
 * can drop back to idle.
 */
using UnityEngine;

public class PlayerStateBehavior_CallBall : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_CallBall instance;

	private PlayerStateBehavior_CallBall () {
	}

	public static PlayerStateBehavior_CallBall getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_CallBall ();
		}
		
		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);

		if(owner.team.IsAnyOneControlBall()) owner.LookAt(owner.team.getPlayer_ControlBall().getPosition());
		owner.playAnimation(AnimationName.player_callball,1f,0.8f);
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		if(!owner.IsPlayingAnimation()) {
			owner.do_idle();
		}
	}
}
