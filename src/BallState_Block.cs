/*
 * Moves a blocked ball to block_block_point in a set number of physics steps, then knocks it along
 * block_blocked_back and hands it to the rebound state.
 */
using UnityEngine;
using System;

public class BallState_Block : AbstractBallState{
	public static BallState_Block instance;
	private BallState_Block() {
	}
	
	public static BallState_Block getInstance() {
		if(instance == null) {
			instance = new BallState_Block();
		}
		return instance;
	}
	
	public override void enter(Ball owner) {
		base.enter(owner);
		owner.setVelocityZero();
		// Speed in units per second that covers the distance in block_leftframe fixed steps; for
		// example, 1.5 units over 15 steps at 0.02 s gives 5 units/s, and block_leftframe must not
		// be 0.
		owner.block_move_speed = Vector3.Distance(owner.getPosition(), owner.block_block_point) / owner.block_leftframe / Time.fixedDeltaTime;
	}
	
	public override void fixedUpdate(Ball owner) {
		base.fixedUpdate(owner);
		
		// Within 0.1 units (squared 0.01) the court is left with no offense team, a random impulse
		// of 1 to 5 pushes the ball back, and it becomes a rebound.
		if(MathHelper.getSqrDistance(owner.getPosition(), owner.block_block_point) < 0.01f) {
		
			Instance<Court>.instance.setNoOffenseTeam();
			owner.rigidbody.AddForce(owner.block_blocked_back.normalized * UnityEngine.Random.Range(1, 6), ForceMode.Impulse);
			owner.do_rebound();	
			
			// When player_make_ball_outside is on the user team, a man or woman crowd sound is
			// picked 50/50, otherwise the weak sound plays; the catch sound follows either way.
			if(owner.player_make_ball_outside.teamType == TeamType.USER) {
				if(UnityEngine.Random.Range(0, 2) == 0) {
					Instance<AudioController>.instance.play(AudioType.Sound_audience_man);
				} else {
					Instance<AudioController>.instance.play(AudioType.Sound_audience_women);
				}
			} else {
				
				Instance<AudioController>.instance.play(AudioType.Sound_weak);
			}
			
			Instance<AudioController>.instance.play(AudioType.Sound_catch);
			
		} else {
			GameHelper.MoveTo(owner.myTransform, owner.block_block_point, owner.block_move_speed);
		}
	}
}
