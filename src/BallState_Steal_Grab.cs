/*
 * Singleton ball state for a grab steal that, on entry, runs the base entry logic and marks the
 * ball held.
 */
using UnityEngine;

public class BallState_Steal_Grab : AbstractBallState
{
	public static BallState_Steal_Grab instance;

	BallState_Steal_Grab()
	{
	}

	public static BallState_Steal_Grab getInstance()
	{
		if (instance == null)
		{
			instance = new BallState_Steal_Grab();
		}

		return instance;
	}

	public override void enter(Ball owner)
	{
		base.enter(owner);
		owner.isInSomeOneHand = true;
	}
}
