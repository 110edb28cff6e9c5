/*
 * Inbound state. The ball starts held; once isInSomeOneHand is cleared, it flies to
 * pass_player_catch_ball at pass speed and is caught within 2 units. Like the other ball states,
 * it is a lazily created singleton with no data of its own.
 */
using UnityEngine;

public class BallState_BaseLine : AbstractBallState{
	public static BallState_BaseLine instance;
	private BallState_BaseLine() {
	}
	
	public static BallState_BaseLine getInstance() {
		if(instance == null) {
			instance = new BallState_BaseLine();
		}
		return instance;
	}
	
	public override void enter(Ball owner) {
		base.enter(owner);
		owner.isInSomeOneHand = true;
		// Flags the receiver's catch as a normal catch.
		owner.pass_player_catch_ball.catch_is_normal_catch = true;
	}
	
	public override void fixedUpdate(Ball owner) {
		base.fixedUpdate(owner);
		
		if(!owner.isInSomeOneHand) {
			GameHelper.MoveTo(owner.myTransform, 
						MathHelper.setY(owner.pass_player_catch_ball.getPosition(), 0.8f), 
						Global.speed_ball_pass);
			
			// Squared ground distance 4 means within 2 units; the court then returns to playing,
			// and the receiver takes the ball.
			if(MathHelper.getSqrDistance(MathHelper.setY(owner.getPosition(), 0.0f), 
										 owner.pass_player_catch_ball.getPosition()) <= 4.0f) {
				Instance<Court>.instance.do_playing();
				owner.pass_player_catch_ball.OnCatchBall();
			}
		}
	}
	
	public override void exit(Ball owner) {
		base.exit(owner);
		// Clearing isOutSide here re-arms Ball.IsBallOutSide for the next out-of-bounds.
		owner.isOutSide = false;
	}
}
