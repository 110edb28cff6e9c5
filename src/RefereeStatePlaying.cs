/*
 * Keeps the referee at x of at least 8.1 and trailing the camera along z, facing the ball whenever
 * standing still.
 */
using UnityEngine;

public class RefereeStatePlaying : State<Referee>
{
	private static RefereeStatePlaying instance;
	
	private RefereeStatePlaying(){
	}
	
	public static RefereeStatePlaying getInstance(){
		if(instance == null){
			instance = new RefereeStatePlaying();
		}
		return instance;
	}
	
	public override void fixedUpdate(Referee owner)
	{
		base.fixedUpdate(owner);
		// 禁锢X
		if(owner.getPosition().x < 8.1f){
			// Only x changes, so the referee steps straight back over the x limit.
			GameHelper.MoveTo(owner, owner.getPosition().setX(8.2f), Global.MaxMoveSpeed_Referee, true);
			owner.playAnimation(AnimationName.referee_run, 1f, -1f);
		}else if(( (CameraController.instance.getCameraPos().z >= 0 && Mathf.Abs(owner.getPosition().z - 1 - CameraController.instance.getCameraPos().z)>0.5f ) 
		          || (CameraController.instance.getCameraPos().z < 0 && Mathf.Abs(owner.getPosition().z + 1 - CameraController.instance.getCameraPos().z)>0.5f))){
			// 跟着镜头走 在固定X方向上
			if(GameHelper.MoveTo(owner,new Vector3(owner.getPosition().x, 0f, CameraController.instance.getCameraPos().z>=0?CameraController.instance.getCameraPos().z+1:CameraController.instance.getCameraPos().z-1), Global.MaxMoveSpeed_Referee, true)){
				// The target z is the camera's z plus 1 when the camera's z is at least 0, and
				// minus 1 otherwise. For example, camera z = 3 gives a target of 4: a referee at
				// 4.3 is off by 0.3, within 0.5, and stays idle, while one at 5 walks back.
				owner.playAnimation(AnimationName.referee_idle, 1f, 0.3f);
				owner.LookAt(Ball.instance.getPosition().setY(0));
			}else{
				owner.playAnimation(AnimationName.referee_run, 1f, 0.3f);
			}
		}else{
			// Within 0.5 of the target, the referee idles and faces the ball at floor height.
			owner.playAnimation(AnimationName.referee_idle, 1f, 0.3f);
			owner.LookAt(Ball.instance.getPosition().setY(0));
		}

	}
}
