/*
 * Runs the referee's free-throw sequence one physics step at a time: fetch a loose ball, carry it
 * to a side spot, and pass it to Ball.instance.shoot_player. For a computer shooter it also
 * schedules the shot. Once Court.instance.count_FreeThrow reaches 0, it hands back to the playing
 * state.
 */
using UnityEngine;

public class RefereeStateFreeThrow : State<Referee>
{
	private static RefereeStateFreeThrow instance;
	
	private RefereeStateFreeThrow(){
	}
	
	public static RefereeStateFreeThrow getInstance(){
		if(instance == null){
			instance = new RefereeStateFreeThrow();
		}
		return instance;
	}

	public override void fixedUpdate(Referee owner)
	{
		base.fixedUpdate(owner);
		// Checked first, so no ball handling happens once no free throws remain.
		if(Court.instance.count_FreeThrow == 0){
			owner.do_playing();
			return;
		}
		if(Ball.instance.isInState(BallState_Rebound.getInstance())
		   || Ball.instance.isInState(BallState_Idle.getInstance())){
			// 接球
			if(Ball.instance.isGetBall(owner.getPosition())){
				Ball.instance.getBallInHand(owner.trans_ball);
				owner.playAnimation(AnimationName.player_dribble_run, 1, -1f);
				Ball.instance.do_dribble_run();
			}else{
				// Chases the ball's floor point until isGetBall accepts the referee's position.
				GameHelper.MoveTo(owner, Ball.instance.getPosition().setY(0), Global.MaxMoveSpeed_Referee, true);
				owner.playAnimation(AnimationName.referee_run, 1f, -1f);
			}
		}else if(Ball.instance.isInState(BallState_Dribble_Run.getInstance())){
			// 运球传球
			if(GameHelper.MoveTo(owner, Ball.instance.getPosition().z>0?Global.pos_FreeThrow_Left_Referee:Global.pos_FreeThrow_Right_Referee, Global.MaxMoveSpeed_Referee, true)){
				// Runs once MoveTo returns true: the spot is the left one when the ball's z is
				// positive, otherwise the right. The catcher is set before do_pass so the pass
				// goes to the shooter.
				owner.LookAt(Vector3.zero);
				owner.animation.Play(AnimationName.referee_pass);
				Ball.instance.pass_player_catch_ball = Ball.instance.shoot_player;
				Ball.instance.getBallInHand(owner.trans_ball);
				Ball.instance.do_pass(true);
			}
		}else if(Ball.instance.isInState(BallState_Dribble_Stay.getInstance()) && Ball.instance.shoot_player.teamType == TeamType.COMPUTER && !owner.IsInvoking("freethrow")){
			// IsInvoking stops a new shot from being queued every step; integer Random.Range(2,4)
			// delays the shot by 2 or 3 seconds.
			Ball.instance.shoot_player.do_dribble_stay();
			owner.Invoke("freethrow", UnityEngine.Random.Range(2,4));
		}
			
	}

	public override void exit(Referee owner)
	{
		base.exit(owner);
		Ball.instance.isOutSide = false; // 从其它状态切换到Playing状态时 ，需要设置这个
	}
}
