/*
 * Steers the main camera each physics step from the ball's position and state. It turns to fixed
 * yaws near the far corners, freezes when the quarter is over with no shot in flight or while the
 * ball is in Dribble_Stay, and pans along z to follow the ball within the left and right limits.
 * It then smooths yaw, field of view and pitch toward targets chosen by the ball's position and
 * shot type.
 */
using UnityEngine;

public class CameraController : Instance<CameraController>
{
	private void Awake()
	{
		base.Awake();
		transCamera = cameraMain.transform;
	}

	// Use this for initialization
	private void Start()
	{
		// 1.6667 is 5:3, the same ratio as the 800x480 space the shot label is placed in.
		cameraMain.aspect = 1.66666663f;
	}

	public Camera cameraMain;
	private float speed = 0;
	private Vector3 rotationVelocity;
	private float fovVelocity;
	private Transform transCamera;
	/// <summary>
	/// Smooth time for every SmoothDamp here; the pass state lowers it to 0.5 and restores 0.8 on
	/// exit.
	/// </summary>
	public static float timeMoveCamera = 0.8f;

	private void FixedUpdate()
	{
		//处理角度和位置
		if (Ball.instance.getPosition().x < -7)
		{
			// When x < -7 and z is beyond 13 or -13, the camera only turns to yaw 55 or 125 and
			// skips the rest of this step.
			if (Ball.instance.getPosition().z > 13)
			{
				transCamera.rotation =
					Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
						MathHelper.setY(transCamera.eulerAngles, 55), ref rotationVelocity, timeMoveCamera));
				return;
			}
			else
			{
				if (Ball.instance.getPosition().z < -13)
				{
					transCamera.rotation =
						Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
							MathHelper.setY(transCamera.eulerAngles, 125), ref rotationVelocity, timeMoveCamera));
					return;
				}
			}
		}

		//屏幕管理：通过针对球的位置(两点的连线)移动
		//时间结束了，而且不在投篮（1是防止投篮的时候不会因为时间0而不进入，因为25秒投篮那个时候会时间结束,2是播放的时候）
		if ((Court.instance.quarter_timeRemaining <= 0 && !Ball.instance.isShooting) ||
		    Ball.instance.isInState(BallState_Dribble_Stay.getInstance()))
		{
			return;
		}

		//平移 || abs(camera还差多少才完全在某一侧)<0.2则证明已经在屏幕某一侧了&&不是篮球的当前位置 则进行平移
		if (Mathf.Abs(transCamera.localPosition.z) <= Global.cameraPos_Left.z)
		{
			// Panning runs only while the camera's |z| is within the left limit and the camera is
			// more than 0.2 from the ball's z.
			if (Mathf.Abs(transCamera.localPosition.z - Ball.instance.getPosition().z) > 0.2f
			    && !Ball.instance.isInState(BallState_Dribble_Stay.getInstance()))
			{
				if (Ball.instance.isInState(BallState_Pass.getInstance()) ||
				    Ball.instance.isInState(BallState_Shoot.getInstance()))
				{
					// During passes and shots the speed starts from at least MoveSpeed_Camera and
					// climbs 0.15 per step, so long flights are followed faster and faster; other
					// states reset it.
					if (speed < Global.MoveSpeed_Camera)
					{
						speed = Global.MoveSpeed_Camera;
					}
					speed += 0.15f;
				}
				else
				{
					speed = Global.MoveSpeed_Camera;
				}

				transCamera.localPosition =
					Vector3.Lerp(transCamera.localPosition,
						MathHelper.setZ(transCamera.localPosition, Ball.instance.getPosition().z),
						Time.fixedDeltaTime * speed);

				// Clamping replaces the whole position with the left or right preset, not just z.
				if (transCamera.localPosition.z > Global.cameraPos_Left.z)
				{
					transCamera.localPosition = Global.cameraPos_Left;
				}
				else if (transCamera.localPosition.z < Global.cameraPos_Right.z)
				{
					transCamera.localPosition = Global.cameraPos_Right;
				}
			}
		}

		//角度+仰视投篮
		if (Ball.instance.getPosition().z > 0)
		{
			if (Ball.instance.getPosition().z > 3)
			{
				// Yaw drops 5 degrees for each step of about 1.5 units past z 3, up to 4 steps. z
				// 6 gives (int)1.998 = 1 and yaw 75; z 10 gives 4 and yaw 60.
				int offest = (int) ((Ball.instance.getPosition().z - 3) * 2 * 0.333f);
				offest = Mathf.Clamp(offest, 0, 4);
				transCamera.rotation =
					Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
						MathHelper.setY(transCamera.eulerAngles, 80 - offest * 5), ref rotationVelocity, timeMoveCamera));
				cameraMain.fieldOfView = Mathf.SmoothDamp(cameraMain.fieldOfView, 30, ref fovVelocity, timeMoveCamera);
			}
			else
			{
				transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
					MathHelper.setY(transCamera.eulerAngles, 90), ref rotationVelocity, timeMoveCamera));
				cameraMain.fieldOfView = Mathf.SmoothDamp(cameraMain.fieldOfView, 35, ref fovVelocity, timeMoveCamera);
			}
		}
		else if (Ball.instance.getPosition().z < -3)
		{
			int offest = (int) ((-Ball.instance.getPosition().z - 3) * 2 * 0.333f);
			offest = Mathf.Clamp(offest, 0, 4);
			transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
					MathHelper.setY(transCamera.eulerAngles, 100 + offest * 5), ref rotationVelocity, timeMoveCamera));
			cameraMain.fieldOfView = Mathf.SmoothDamp(cameraMain.fieldOfView, 30, ref fovVelocity, timeMoveCamera);
		}
		else
		{
			transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
				MathHelper.setY(transCamera.eulerAngles, 90), ref rotationVelocity, timeMoveCamera));
			cameraMain.fieldOfView = Mathf.SmoothDamp(cameraMain.fieldOfView, 35, ref fovVelocity, timeMoveCamera);
		}

		//俯视投篮
		if (Ball.instance.isInState(BallState_Shoot.getInstance()))
		{
			// Dunks and lay-ups close in to a field of view of 20 at pitch 18; other shots tilt to
			// pitch 16 only while in flight.
			if (Ball.instance.isDunk || Ball.instance.isLayUp)
			{
				cameraMain.fieldOfView = Mathf.SmoothDamp(cameraMain.fieldOfView, 20, ref fovVelocity, timeMoveCamera);
				transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
					MathHelper.setX(transCamera.eulerAngles, 18), ref rotationVelocity, timeMoveCamera));
			}
			else
			{
				if (Ball.instance.isShooting)
				{
					transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
						MathHelper.setX(transCamera.eulerAngles, 16), ref rotationVelocity, timeMoveCamera));
				}
			}
		}
		else
		{
			// Outside a shot, the pitch is 20, or 24 once the ball is at x -6 or below.
			if (Ball.instance.getPosition().x > -6f)
			{
				transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
					MathHelper.setX(transCamera.eulerAngles, 20), ref rotationVelocity, timeMoveCamera));
			}
			else
			{
				transCamera.rotation = Quaternion.Euler(Vector3.SmoothDamp(transCamera.eulerAngles,
					MathHelper.setX(transCamera.eulerAngles, 24), ref rotationVelocity, timeMoveCamera));
			}
		}
	}

	public Vector3 getCameraPos()
	{
		return transCamera.localPosition;
	}
}
