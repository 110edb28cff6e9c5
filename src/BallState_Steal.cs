/*
 * Singleton ball state for a steal that, on entry, runs the base entry logic and marks the ball
 * held.
 */
using UnityEngine;

public class BallState_Steal : AbstractBallState
{
	public static BallState_Steal instance;

	BallState_Steal()
	{
	}

	public static BallState_Steal getInstance()
	{
		if (instance == null)
		{
			instance = new BallState_Steal();
		}

		return instance;
	}

	public override void enter(Ball owner)
	{
		base.enter(owner);
		owner.isInSomeOneHand = true;
	}
}
