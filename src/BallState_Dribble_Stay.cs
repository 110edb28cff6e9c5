/*
 * Standing-dribble state whose only effect is marking the ball as held on entry.
 */
using UnityEngine;

public class BallState_Dribble_Stay : AbstractBallState{
	public static BallState_Dribble_Stay instance;
	private BallState_Dribble_Stay() {
	}
	
	public static BallState_Dribble_Stay getInstance() {
		if(instance == null) {
			instance = new BallState_Dribble_Stay();
		}
		return instance;
	}
	
	public override void enter(Ball owner) {
		base.enter(owner);
		owner.isInSomeOneHand = true;
	}
}
