/*
 * Singleton ball state that, on entry, runs the base entry logic and then marks the ball as held.
 */
using UnityEngine;

public class BallState_Catch : AbstractBallState
{
	public static BallState_Catch instance;

	BallState_Catch()
	{
	}

	public static BallState_Catch getInstance()
	{
		if (instance == null)
		{
			instance = new BallState_Catch();
		}

		return instance;
	}

	public override void enter(Ball owner)
	{
		base.enter(owner);
		owner.isInSomeOneHand = true;
	}
}
