/*
 * Sets up the opening: the referee stands at the jump-ball spot facing -x and holds the ball in
 * dribble stay. This class adds no per-step logic, so the referee stays here until another do_
 * call.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RefereeStateOpening : State<Referee>
{
	private static RefereeStateOpening instance;
	
	private RefereeStateOpening(){
	}
	
	public static RefereeStateOpening getInstance(){
		if(instance == null){
			instance = new RefereeStateOpening();
		}
		return instance;
	}

	public override void enter(Referee owner)
	{
		base.enter(owner);
		owner.setPositon(Global.pos_JumpBall);
		// The clip time is set to 0.01 before playAnimation runs.
		owner.animation[AnimationName.referee_jumpball].time = 0.01f;
		owner.playAnimation(AnimationName.referee_jumpball, 0, -1f);
		owner.LookAt(-Vector3.right);
		Ball.instance.getBallInHand(owner.trans_ball);
		Ball.instance.do_dribble_stay();
	}
}
