/*
 * Runs a shot as a singleton ball state. Entering clears the scoring flags and charges the shooter
 * if the ball goes out. Once the ball leaves the hand, a dunk scores at once; any other shot picks
 * a target, launches on a computed arc and shows the shot percentage. Later steps apply gravity
 * and resolve the shot in or out, and exit clears isShooting.
 */
using UnityEngine;

public class BallState_Shoot : AbstractBallState
{
	public static BallState_Shoot instance;

	BallState_Shoot()
	{
	}

	public static BallState_Shoot getInstance()
	{
		if (instance == null)
		{
			instance = new BallState_Shoot();
		}

		return instance;
	}

	/// <summary>
	/// Flight data lives on the one shared instance, so it describes the latest launch: the
	/// predicted flight time and the time flown so far.
	/// </summary>
	private Vector3 posTarget;
	private float timeTotal;
	private float timeInAir;

	public override void enter(Ball owner)
	{
		base.enter(owner);
		owner.isInSomeOneHand = true;
		owner.player_make_ball_outside = owner.shoot_player;
		owner.isMeetScoreCondition = false;
		owner.isReachUpSideOfBasketry = false;
		owner.isReachMiddleSideOfBasketry = false;
	}

	public override void exit(Ball owner)
	{
		base.exit(owner);
		owner.isShooting = false;
	}

	public override void fixedUpdate(Ball owner)
	{
		base.fixedUpdate(owner);
		//投篮中
		if (owner.isShooting)
		{
			if (owner.isMeetScoreCondition && owner.isWillScore)
			{
				owner.OnBallIn();
			}
			else
			{
				// Once the predicted time has passed, the shot is resolved only after the ball
				// falls below height 2.9.
				if (timeInAir >= timeTotal)
				{
					if (owner.getPosition().y < 2.9f)
					{
						owner.isShooting = false;
						if (owner.isMeetScoreCondition && owner.isWillScore)
						{
							owner.OnBallIn();
						}
						else
						{
							owner.OnBallOut();
						}
						return;
					}
				}

				timeInAir += Time.fixedDeltaTime;
				owner.useGravity();
			}
		}
		else
		{
			if (!owner.isInSomeOneHand)
			{
				if (owner.isDunk)
				{
					owner.OnBallIn();
					owner.rigidbody.velocity = Vector3.down * 3;
					if (owner.shoot_player.teamType == TeamType.USER)
					{
						Court.instance.count_PauseData_User[(int)PauseDataType.SLAMDUNKS]++;
					}
					else
					{
						Court.instance.count_PauseData_Com[(int)PauseDataType.SLAMDUNKS]++;
					}

					AudioController.instance.play(AudioType.Sound_dunk);
				}
				else
				{
					// calValues sets isShooting, so the launch happens on a single step after
					// release.
					calValues(owner);
				}
			}
		}
	}

	void calValues(Ball owner)
	{
		owner.isWillScore = DSS.IsWillScore(owner.shoot_player, owner.isLayUp, owner.isFreeThrow);
		if (owner.isWillScore)
		{
			// Made shots aim 0.1 below that side's rim point, and 30% of made lay-ups use the
			// backboard point instead. Misses pick a random point from that side's miss list.
			posTarget = owner.isShootLeft
				? MathHelper.setOffestY(Global.posBallIn_Left_Basketry, -0.1f)
				: MathHelper.setOffestY(Global.posBallIn_Right_Basketry, -0.1f);
			if (owner.isLayUp && MathHelper.isInPercent(30))
			{
				posTarget = owner.isShootLeft
					? MathHelper.setOffestY(Global.posBallIn_Left_Backboard, -0.1f)
					: MathHelper.setOffestY(Global.posBallIn_Right_Backboard, -0.1f);
			}
		}
		else
		{
			posTarget = owner.isShootLeft
				? Global.posBallOut_Left[UnityEngine.Random.Range(0, Global.posBallOut_Left.Length)]
				: Global.posBallOut_Right[UnityEngine.Random.Range(0, Global.posBallOut_Right.Length)];
		}

		owner.isShooting = true;
		addForce(owner, posTarget);

		//计算概率动画
		Court.instance.labelShootPerecnt.gameObject.SetActiveRecursively(true);

		Court.instance.labelShootPerecnt.text = owner.shootPercent + "%";
		// Maps the ball's screen point into an 800x480 space centred on the origin, so a ball at
		// the screen centre gives (0, 0). The label then rises 15 units over 1 s and fades out
		// over 0.5 s after a 0.7 s delay.
		Court.instance.labelShootPerecnt.transform.localPosition =
			new Vector3(
				CameraController.instance.cameraMain.WorldToScreenPoint(owner.getPosition()).x /
				UnityEngine.Screen.width * 800 - 400,
				CameraController.instance.cameraMain.WorldToScreenPoint(owner.getPosition()).y /
				UnityEngine.Screen.height * 480 - 240, 0);
		TweenPosition tp = Court.instance.labelShootPerecnt.GetComponent<TweenPosition>();
		tp.enabled = true;
		tp.from = Court.instance.labelShootPerecnt.transform.localPosition;
		tp.to = MathHelper.setOffestY(Court.instance.labelShootPerecnt.transform.localPosition, 15);
		tp.duration = 1f;
		tp.ResetToBeginning();
		tp.PlayForward();

		TweenAlpha ta = Court.instance.labelShootPerecnt.GetComponent<TweenAlpha>();
		ta.delay = 0.7f;
		ta.enabled = true;
		ta.from = 1f;
		ta.to = 0f;
		ta.duration = 0.5f;
		ta.ResetToBeginning();
		ta.PlayForward();

		AudioController.instance.play(AudioType.Sound_layup);
	}

	void addForce(Ball owner, Vector3 posTarget)
	{
		float XZdistance = Vector3.Distance(MathHelper.setY(posTarget, 0), MathHelper.setY(owner.getPosition(), 0));
		float Ydistance = posTarget.y - owner.getPosition().y;
		// posMy sits above the target by XZdistance*k - Ydistance, which equals XZdistance +
		// Ydistance, so the aim direction from the ball rises k per unit of horizontal travel.
		float _k = 2 * Ydistance / XZdistance + 1; //不要太刚的值

		//实际上只需要投到-k点，也就是算的点
		Vector3 posMy = MathHelper.setOffestY(posTarget, XZdistance * _k - Ydistance);

		// a is the squared horizontal speed for the arc to pass through the target, b the squared
		// vertical speed, force the launch speed and XZdistance/sqrt(a) the flight time. For a
		// horizontal distance of 6 and a rise of 1: k 1.33, a 25.2, b 44.8, force about 8.37 and a
		// time of about 1.2 s.
		float g = 9.8f;
		float a = (XZdistance * XZdistance * g) / (2 * (XZdistance * _k - Ydistance));
		float b = a * _k * _k;
		float force = Mathf.Sqrt(a + b);

		// The velocity is zeroed first so the VelocityChange impulse is the whole launch. A zero
		// distance or a non-positive XZdistance + Ydistance yields NaN, which skips the launch and
		// sets the time to 1 s.
		owner.setVelocityZero();
		if (!(float.IsNaN(posMy.x)))
		{
			if (!(float.IsNaN((owner.getPosition().x))))
			{
				if (!(float.IsNaN(force)))
				{
					owner.rigidbody.AddForce((posMy - owner.getPosition()).normalized * force,
						ForceMode.VelocityChange);
				}
			}
		}

		if (!float.IsNaN(a))
		{
			timeTotal = XZdistance / Mathf.Sqrt(a);
		}
		else
		{
			timeTotal = 1;
		}

		if (float.IsNaN(timeTotal))
		{
			timeTotal = 1;
		}

		timeInAir = 0;
	}
}
