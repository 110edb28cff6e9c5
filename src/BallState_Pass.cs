/*
 * Moves the ball through a pass as a singleton state. Entering marks the ball held, clears the
 * per-pass flags, pre-rolls the steal result and whether the receiver catches cleanly, counts the
 * attempt, and speeds up camera smoothing; exit restores it. Each physics step then carries the
 * ball to the receiver, or along a miss direction while checking for out of bounds.
 */
using System.Collections;
using UnityEngine;

public class BallState_Pass : AbstractBallState
{
	public static BallState_Pass instance;

	BallState_Pass()
	{
	}

	/// <summary>
	/// Created on the first call and then shared by every ball, so all per-pass data is kept on the
	/// Ball.
	/// </summary>
	public static BallState_Pass getInstance()
	{
		if (instance == null)
		{
			instance = new BallState_Pass();
		}

		return instance;
	}

	public override void enter(Ball owner)
	{
		base.enter(owner);
		// The referee's pass keeps the existing steal hashtable and velocity; only a normal pass
		// resets both.
		if (owner.isRerferPass)
		{
			// 并不会新建哈希表
			owner.isInSomeOneHand = true;
		}
		else
		{
			owner.isInSomeOneHand = true;
			owner.pass_playerType_failto_garb_steal = new Hashtable();
			owner.setVelocityZero();
		}

		owner.isCatchedPass = false;
		owner.isStealGrab = false;
		// 预计抢断结果
		owner.isWillStealGrab = DSS.IsStealSuccess(owner.pass_player_catch_ball.paraPlayer,
			owner.pass_player_catch_ball.paraPlayer.getData_Steal(), true);
		// Receivers on a team of level 6 or higher get a coin flip that marks half their catches
		// as not normal. The computer's level comes from comLevel and the user's from the team
		// table; lower levels always catch normally.
		if (owner.pass_player_catch_ball.teamType == TeamType.COMPUTER && UIChooseTeam.comLevel >= 6
		    || owner.pass_player_catch_ball.teamType == TeamType.USER &&
		    GameData.TeamLevel[UIChooseTeam.indexInTeamData_User] >= 6)
		{
			// 6级以上接球有失误
			if (MathHelper.isInPercent(50))
			{
				owner.pass_player_catch_ball.catch_is_normal_catch = true;
			}
			else
			{
				owner.pass_player_catch_ball.catch_is_normal_catch = false;
			}
		}
		else
		{
			owner.pass_player_catch_ball.catch_is_normal_catch = true;
		}

		// The referee's passes are not counted toward the team's pass total.
		if (!owner.isRerferPass)
		{
			if (owner.pass_player_catch_ball.teamType == TeamType.USER)
			{
				Court.instance.count_pauseData_PassTotal_User++;
			}
			else
			{
				Court.instance.count_pauseData_PassTotal_Com++;
			}
		}

		// A smaller smooth time makes the camera's SmoothDamp calls settle faster while the ball
		// flies; exit puts 0.8 back.
		CameraController.timeMoveCamera = 0.5f;
	}

	public override void fixedUpdate(Ball owner)
	{
		base.fixedUpdate(owner);
		// The referee's pass always lands as a clean catch and bypasses the success check.
		if (owner.isRerferPass)
		{
			if (!owner.isInSomeOneHand)
			{
				owner.pass_player_catch_ball.catch_is_normal_catch = true;
				GameHelper.MoveTo(owner.myTransform,
					MathHelper.setY(owner.pass_player_catch_ball.getPosition(), 0.8f), Global.speed_ball_pass);
				// The ball travels at pass speed toward the receiver at height 0.8. The catch
				// fires once the ball, dropped to y 0, is within squared distance 4 (2 units) of
				// the receiver's position.
				if (MathHelper.getSqrDistance(MathHelper.setY(owner.getPosition(), 0),
					owner.pass_player_catch_ball.getPosition()) <= 4) //达到距离
				{
					owner.pass_player_catch_ball.OnCatchBall();
				}
			}
		}
		else
		{
			if (owner.isPassSuccess)
			{
				if (!owner.isInSomeOneHand)
				{
					GameHelper.MoveTo(owner.myTransform,
						MathHelper.setY(owner.pass_player_catch_ball.getPosition(), 0.8f), Global.speed_ball_pass);
					if (MathHelper.getSqrDistance(MathHelper.setY(owner.getPosition(), 0),
						owner.pass_player_catch_ball.getPosition()) <= 4) //达到距离
					{
						owner.pass_player_catch_ball.OnCatchBall();
						// isCatchedPass is cleared on entry, so the completed-pass stat is counted
						// once per pass even if this branch runs again on later steps.
						if (!owner.isCatchedPass)
						{
							// 这里记录下传球成功
							owner.isCatchedPass = true;
							if (owner.pass_player_catch_ball.teamType == TeamType.USER)
							{
								Court.instance.count_PauseData_User[(int)PauseDataType.PASSES]++;
							}
							else
							{
								Court.instance.count_PauseData_Com[(int)PauseDataType.PASSES]++;
							}
						}
					}
				}
			}
			else
			{
				if (!owner.isInSomeOneHand)
				{
					// A failed pass drifts along pass_wrong_direction each step, and the intended
					// receiver is charged if it goes out.
					GameHelper.MoveTo(owner.myTransform, owner.getPosition() + owner.pass_wrong_direction,
						Global.speed_ball_pass);
					owner.player_make_ball_outside = owner.pass_player_catch_ball;
					owner.IsBallOutSide();
				}
			}
		}
	}

	/// <summary>
	/// Squared distance in the XZ plane from paraPlayer to the line through the ball and the
	/// receiver: the squared line equation at that point over the squared length of the line's
	/// normal.
	/// </summary>
	float getToPassLineSqrDistance(Player paraPlayer, Player catchBallPlayer, Ball owner)
	{
		return Mathf.Pow(
			(catchBallPlayer.getPosition().z - owner.getPosition().z) * paraPlayer.getPosition().x +
			(owner.getPosition().x - catchBallPlayer.getPosition().x) * paraPlayer.getPosition().z +
			(catchBallPlayer.getPosition().x * owner.getPosition().z -
			 catchBallPlayer.getPosition().z * owner.getPosition().x), 2)
		       /
		       (Mathf.Pow(catchBallPlayer.getPosition().z - owner.getPosition().z, 2) +
		        Mathf.Pow(owner.getPosition().x - catchBallPlayer.getPosition().x, 2));
	}

	public override void exit(Ball owner)
	{
		base.exit(owner);
		CameraController.timeMoveCamera = 0.8f;
	}
}
