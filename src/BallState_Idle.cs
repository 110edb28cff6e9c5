/*
 * Loose-ball state: the ball is handed back to the court on entry and on every physics step, with
 * gravity applied each step.
 */
using UnityEngine;

public class BallState_Idle : AbstractBallState{
	public static BallState_Idle instance;
	private BallState_Idle() {
	}
	
	public static BallState_Idle getInstance() {
		if(instance == null) {
			instance = new BallState_Idle();
		}
		return instance;
	}
	
	public override void enter(Ball owner) {
		base.enter(owner);
		owner.getBallOutHand();
	}
	
	
	public override void fixedUpdate(Ball owner) {
		base.fixedUpdate(owner);
		owner.useGravity();
		// The release repeats each step; getBallOutHand returns at once when the court is already
		// the parent.
		owner.getBallOutHand();
	}
}
