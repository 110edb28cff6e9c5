/*
 * Drives the single basketball: a StateMachine of shared BallState singletons runs its frame and
 * physics steps, while this component holds all the data those states read and write. Callers
 * request a phase through the do_ methods, which go through changeState and are ignored when the
 * ball is already in that state. Trigger and collision callbacks track the ball's passage through
 * three scoring zones and play bounce sounds. Scoring, out-of-bounds detection and the delayed
 * restart update the Court, and holding is modelled by parenting the ball to a hand transform or
 * back to the court.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ball : Instance<Ball>{
	
	/// <summary>
	/// Created in Awake with this ball as owner; Update and FixedUpdate forward to it.
	/// </summary>
	private StateMachine<Ball> stateMachine;
	
	
	
	public Vector3 pos_Shoot;
	public Vector3 pos_Out;
	public bool isOutSide;
	public bool isUserShoot;
	public bool isWillScore;
	public bool isMeetScoreCondition;// 投篮成功的条件之一: 球进入走廊的所有3层区域,依次穿过 才最终得分
	public bool isReachUpSideOfBasketry;
	public bool isReachMiddleSideOfBasketry;
	public bool isShooting;
	public bool isShootLeft;
	public bool isDunk;
	public bool isLayUp;
	public bool isFreeThrow;
	public bool isPassSuccess;// 传球认定成功或失败
	
	public bool isStealGrab;//断球或抢球成功与否
	public bool isWillStealGrab;//让球碰到人,或碰到碰撞围栏,但未碰到人!
	public bool isCatchedPass;
	public bool isRerferPass;
	public bool isRebounded;
	public bool isJumpBalled;
	public bool isInvokeingRestartGame;
	
	public int shootPercent;
	/// <summary>
	/// Read by BallState_Block: the ball moves to block_block_point over block_leftframe fixed
	/// steps, then is pushed along block_blocked_back.
	/// </summary>
	public Vector3 block_block_point;
	public Vector3 block_blocked_back;
	public float block_move_speed;
	public int block_leftframe;
	
	public Player pass_player_catch_ball;
	public bool pass_is_grab_steal_success;
	public Hashtable pass_playerType_failto_garb_steal;
	
	
	public Player shoot_player;
	public Vector3 pass_wrong_direction;
	
	
	
	/// <summary>
	/// This player's team takes the out-of-bounds foul in IsBallOutSide and picks the crowd sound
	/// in BallState_Block, so it must be set before either runs.
	/// </summary>
	public Player player_make_ball_outside;
	/// <summary>
	/// True while the ball is parented to a hand; Update then pins it at local zero.
	/// </summary>
	public bool isInSomeOneHand;
	
	
	public Transform trans_net_left;
	public Transform trans_net_right;
	//================================================================================ 
	
	public GameObject ojEffect;
	public GameObject ojEffect_Fire;
	public GameObject ojEffect_Light;
	public GameObject ojEffect_Ice;
	
	private void OnDestroy() {
		base.OnDestroy();
		renderer.material.mainTexture = null;
		
		if(ojEffect != null) {
			ojEffect = null;
		}
		
		if(ojEffect_Fire != null) {
			ojEffect_Fire = null;
		}
		
		if(ojEffect_Light != null) {
			ojEffect_Light = null;
		}
		
		if(ojEffect_Ice != null) {
			ojEffect_Ice = null;
		}
	}
	
	//================================================================================ 
	
	
	void Awake() {
		base.Awake();
		stateMachine = new StateMachine<Ball>(this);
	}
	
	/// <summary>
	/// Loads the texture for GameData.indexOfUseingBall; for example, index 7 loads Ball/7 and asks
	/// getEffect for fire, while indexes other than 6, 7 and 8 pass all false, which only hides any
	/// effect.
	/// </summary>
	void Start() {
		renderer.material.mainTexture = Resources.Load("Ball/"+GameData.indexOfUseingBall, typeof(Texture)) as Texture;
		
		// 添加特别的球粒子效果
		getEffect(GameData.indexOfUseingBall == 6, GameData.indexOfUseingBall == 7, 
				  GameData.indexOfUseingBall == 8);
	}
	
	
	//================================================================================ 
	public void getEffect(bool isIce, bool IsFire, bool isLight) {
		// On LOW and MIDDLE phones nothing changes. Otherwise all three effects are hidden, then
		// the chosen one is created on first use, shown and centred on the ball; ice wins over
		// fire and fire over light, and with all flags false ojEffect keeps its last value.
		if(MyScreen.phoneType == PhoneType.LOW || MyScreen.phoneType == PhoneType.MIDDLE) {
			// 低端机不显示特效
			return;
		}
		
		if(ojEffect_Ice != null) {
			ojEffect_Ice.gameObject.SetActiveRecursively(false);
		}
		
		if(ojEffect_Fire != null) {
			ojEffect_Fire.gameObject.SetActiveRecursively(false);
		}
		
		if(ojEffect_Light != null) {
			ojEffect_Light.gameObject.SetActiveRecursively(false);
		}
		
		if(isIce) {
			if(ojEffect_Ice == null) {
				ojEffect_Ice = GameObject.Instantiate(Resources.Load("Effect/partical_ball_ice",
												typeof(GameObject))) as GameObject;
			}
			
			ojEffect_Ice.gameObject.SetActiveRecursively(true);
			
			ojEffect = ojEffect_Ice;
			ojEffect.transform.parent   = transform;
			ojEffect.transform.localPosition   = Vector3.zero;
			
		} else if(IsFire) {
			
			if(ojEffect_Fire == null) {
				ojEffect_Fire = GameObject.Instantiate(Resources.Load("Effect/partical_ball_fire",
												typeof(GameObject))) as GameObject;
			}
			
			ojEffect_Fire.gameObject.SetActiveRecursively(true);
			ojEffect = ojEffect_Fire;
			ojEffect.transform.parent   = transform;
			ojEffect.transform.localPosition   = Vector3.zero;
			
		} else if(isLight) {
			
			
			if(ojEffect_Light == null) {
				ojEffect_Light = GameObject.Instantiate(Resources.Load("Effect/partical_ball_light",
												typeof(GameObject))) as GameObject;
			}
			
			ojEffect_Light.gameObject.SetActiveRecursively(true);
			
			ojEffect = ojEffect_Light;
			ojEffect.transform.parent   = transform;
			ojEffect.transform.localPosition   = Vector3.zero;
		}
	}
	
	//================================================================================ 
	
	void Update() {
		stateMachine.update(Time.deltaTime);
		// Holding works by parenting, so any drift from the hand's origin is undone every frame.
		if(isInSomeOneHand && myTransform.localPosition != Vector3.zero) {
			myTransform.localPosition = Vector3.zero;
		}
		
	}
	
	void FixedUpdate() {
		stateMachine.fixedUpdate();
	}
	
	//================================================================================ 
	void OnTriggerEnter(Collider collider) {
		// Zones must be crossed in up, middle, down order: middle counts only after up, and down
		// only after middle; touching middle first sets nothing.
		if(collider.name.Contains("Left_Up") || collider.name.Contains("Right_Up")) {
			isReachUpSideOfBasketry = true;
			
		} else if(collider.name.Contains("Left_Middle") || collider.name.Contains("Right_Middle")) {
			
			if(isReachUpSideOfBasketry) {
				isReachMiddleSideOfBasketry = true;
			}
			
		} else if(collider.name.Contains("Left_Down") || collider.name.Contains("Right_Down")) {
			
			if(isReachMiddleSideOfBasketry) {
				isMeetScoreCondition = true;
			}
		}
	}
	
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.name == "ground") {
			
			// The dribble sound plays only in Idle or Rebound; ground contacts in any other state
			// are silent.
			if(Instance<Ball>.instance.isInState(BallState_Idle.getInstance()) ||
				Instance<Ball>.instance.isInState(BallState_Rebound.getInstance())
			) {
				Instance<AudioController>.instance.play(AudioType.Sound_ball_dribble);
			} 
		} else if(collision.gameObject.name == "basketframe") {
			
			// Skipped when the shot is flagged to score, so a made shot touching the frame makes
			// no frame sound.
			if(!isWillScore) {// 打板击地效果
				Instance<AudioController>.instance.play(AudioType.Sound_ballhitbasketry);
			}
		}
	}
	
	/// <summary>
	/// Raises the shoot event.
	/// </summary>
	/// <param name='player'>
	/// Player.
	/// </param>
	/// <param name='_isDunk'>
	/// Is dunk.
	/// </param>
	/// <param name='_isLayUp'>
	/// Is lay up.
	/// </param>
	/// <param name='_isFreeThrow'>
	/// Is free throw.
	/// </param>
	public void OnShoot(Player player, bool _isDunk, bool _isLayUp, bool _isFreeThrow) {
		// Records who shot, from where and toward which side before do_shoot; OnBallIn and
		// reStartGame later read these fields to award points and choose the inbound side.
		isUserShoot 	 = (player.teamType == TeamType.USER);
		isShootLeft 	 = (player.getOffenseDirection() == OffenseDirection.LEFT);
		pos_Shoot 		 = player.getPosition();
		
		shoot_player = player;
		
		isDunk			 = _isDunk;
		isLayUp 		 = _isLayUp;
		isFreeThrow		 = _isFreeThrow;
		
		do_shoot();
	}
	
	public void OnJumpBall() {
	}
	
	public void OnBallIn() {
		// A free throw scores 1; a restart is scheduled only once Court.count_FreeThrow has
		// reached 0, otherwise the ball just goes idle.
		if(isFreeThrow) {
			
			Instance<Court>.instance.OnBallIn(isUserShoot, 1);
			do_idle();
			
			if(Instance<Court>.instance.count_FreeThrow == 0) {
				
				
				Invoke("reStartGame", 2.0f);
				isInvokeingRestartGame = true;
			}
		} else {
			
			// A basket made while the court is in its free-throw state gives its 2 or 3 points,
			// sets count_FreeThrow to 1 and schedules no restart.
			bool isCourtFreeThrow = Instance<Court>.instance.isInState(CourtStateFreeThrow.getInstance());
			if(isCourtFreeThrow) {
				Instance<Court>.instance.count_FreeThrow = 1;
			}
			
			// The three-point area is judged from pos_Shoot, where the shooter stood, not from
			// where the ball is now.
			if(GameHelper.IsInThreePointArea(pos_Shoot, isShootLeft)) {
				Instance<Court>.instance.OnBallIn(isUserShoot, 3);
				// 三分球数据 ========= 3
				if(isUserShoot) {
					Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.THREEPOINTS] += 1;
				} else {
					Instance<Court>.instance.count_PauseData_Com[(int)PauseDataType.THREEPOINTS] += 1;
				}
				
			} else {
				Instance<Court>.instance.OnBallIn(isUserShoot, 2);
			}
			
			do_idle();
			
			if(!isCourtFreeThrow) {
				// Invoke calls reStartGame by name after 2 seconds; isInvokeingRestartGame marks
				// that call as pending until it runs.
				Invoke("reStartGame", 2.0f);
				isInvokeingRestartGame = true;
			}
		}
		
		// 进球数据 ========= 2
		if(isUserShoot) {
			// Field goals are counted for every made basket, free throws included.
			Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.FIELDGOALS] += 1;
		} else {
			Instance<Court>.instance.count_PauseData_Com[(int)PauseDataType.FIELDGOALS] += 1;
		}
		
		// The net animation is chosen from the shooter's offense direction.
		if(shoot_player.getOffenseDirection() == OffenseDirection.LEFT) {
			trans_net_left.animation.Play();
		} else {
			trans_net_right.animation.Play();
		}
		
		if(isDunk) {
			
			Instance<CameraController>.instance.myAnimation.Play(AnimationName.camera_dunk);
		}
		
		Instance<AudioController>.instance.play(AudioType.Sound_cheer_score);
		Instance<AudioController>.instance.play(AudioType.Sound_net);
	}
	
	public void OnBallOut() {
		do_rebound();
	}
	
	private void reStartGame() {
		// The pending flag is cleared first, so it resets even when the game has ended and nothing
		// else happens.
		isInvokeingRestartGame = false;
		
		//界外球,  换人底线发球
		if(Instance<Court>.instance.quarter_timeRemaining <= 0.0f || 
			Instance<Court>.instance.isInState(CourtStateOver.getInstance())) {
			// 如果游戏结束了
			return;
		}
		
		// The other team inbounds at the baseline of the side shot at; for example, a user shot
		// toward the left gives COM the ball at Global.posBaseLineLeft.
		Instance<Court>.instance.do_baseline(isUserShoot ? TeamType.COM : TeamType.USER, 
										(isShootLeft ? Global.posBaseLineLeft : Global.posBaseLineRight));
	}
	
	// 球在谁手上
	public bool isGetBall(Vector3 playerPos) {
		// Squared distance under 1 means within 1 unit, with the ball's height replaced by 0; a
		// player at (0,0,0) and a ball at (0.8,1.5,0) give 0.64, so true.
		if(MathHelper.getSqrDistance(playerPos, MathHelper.setY(myTransform.position, 0.0f)) < 1.0f) {
			return true;
		}
		return false;
	}
	
	public void IsBallOutSide() {
		
		// Fires once per out-of-bounds: isOutSide blocks repeats until BallState_BaseLine.exit
		// clears it, and nothing happens when the quarter clock is out or the court isn't in its
		// playing state.
		if(!isOutSide && GameHelper.IsOutside(getPosition()) &&
			Instance<Court>.instance.quarter_timeRemaining > 0.0f && 
			Instance<Court>.instance.isInState(CourtStatePlaying.getInstance())) {
			
			isOutSide = true;
			
			// 用与界外球发球位置一致的边线距离 来替换当前球的 界外位置! ^_^
			
			if(Mathf.Abs(getPosition().x) >= 7f) {
				if(getPosition().x > 0) {
					pos_Out = MathHelper.setX(getPosition(), 8.3f);
				} else {
					pos_Out = MathHelper.setX(getPosition(), -8.3f);
				}
			}
			
			if(Mathf.Abs(getPosition().z) >= 13f) {
				if(getPosition().z > 0) {
					pos_Out = MathHelper.setZ(getPosition(), 14.5f);
				} else {
					pos_Out = MathHelper.setZ(getPosition(), -14.5f);
				}
			}
			
			pos_Out = MathHelper.setY(pos_Out, 0);
			
			// 越界
			Instance<Court>.instance.do_foul(FoulType.OUTSIDE, player_make_ball_outside.teamType);
			Instance<UIGame>.instance.show_event(player_make_ball_outside.teamType == TeamType.USER, player_make_ball_outside.number, "Out Of Bound");
		}
	}
	
	//================================================================================ 
	
	public void do_idle() {
		changeState(BallState_Idle.getInstance());
	}
	
	public void do_jumpball() {
		changeState(BallState_JumpBall.getInstance());
	}
	
	public void do_baseline() {
		changeState(BallState_BaseLine.getInstance());
	}
	
	public void do_shoot() {
		changeState(BallState_Shoot.getInstance());
	}
	
	public void do_rebound() {
		changeState(BallState_Rebound.getInstance());

	}
	
	public void do_rebound_inhand() {
		changeState(BallState_ReboundInHand.getInstance());
	}
	
	public void do_dribble_run() {
		changeState(BallState_Dribble_Run.getInstance());
	}
	
	public void do_dribble_stay() {
		changeState(BallState_Dribble_Stay.getInstance());
	}
	
	public void do_block() {
		changeState(BallState_Block.getInstance());
	}
	
	public void do_pass(bool _isRerferPass) {
		isRerferPass = _isRerferPass;
		
		// Success is decided up front from the ball-to-catcher distance and the catcher's pass
		// data, before BallState_Pass runs.
		isPassSuccess = DSS.IsPassSuccess(Vector3.Distance(getPosition(), 
							pass_player_catch_ball.getPosition()),
							pass_player_catch_ball.getData_Pass());
		
		// A miss direction is always prepared: a unit vector aimed one right-vector step to either
		// side of the catcher, chosen 50/50, since integer Random.Range(0, 2) gives 0 or 1.
		if(UnityEngine.Random.Range(0, 2) == 0) {
			pass_wrong_direction = 
				(pass_player_catch_ball.getPosition() +
				pass_player_catch_ball.myTransform.right -
				getPosition()).normalized;
		} else {
			pass_wrong_direction = 
				(pass_player_catch_ball.getPosition() -
				pass_player_catch_ball.myTransform.right -
				getPosition()).normalized;
		}
		
		changeState(BallState_Pass.getInstance());
	}
	
	public void do_steal() {
		changeState(BallState_Steal.getInstance());
	}
	
	public void do_steal_grab() {
		changeState(BallState_Steal_Grab.getInstance());
	}
	
	public void do_catch() {
		changeState(BallState_Catch.getInstance());
	}
	//================================================================================ 
	public bool isInState(State<Ball> state) {
		return stateMachine.isInState(state);
	}
	
	public void changeState(State<Ball> state) {
		// Asking for the current state is ignored, so its enter does not run again.
		if(!isInState(state)) {
			stateMachine.changeState(state);
		}
	}
	
	//================================================================================ 
	
	public void standPos() {
		Vector3 pos = myTransform.position;
		GameHelper.StandardBallPos(ref pos);
		myTransform.position = pos;
	}
	
	public void setVelocityZero() {
		rigidbody.velocity = Vector3.zero;
	}
	
	/// <summary>
	/// Adds 9.8 downward as acceleration on each call, which Idle and Rebound make every fixed
	/// step, then lets StandardBallPos adjust the position.
	/// </summary>
	public void useGravity() {
		rigidbody.AddForce(Vector3.down * 9.8f, ForceMode.Acceleration);
		standPos();
	}
	
	public void getBallInHand(Transform trans) {
		// Already on this hand: returns before velocity or position is reset.
		if(myTransform.parent == trans) {
			return;
		}
		// Velocity is zeroed before parenting, so the ball stops moving and sits at the hand's
		// origin.
		setVelocityZero();
		myTransform.parent = trans;
		myTransform.localPosition = Vector3.zero;
		isInSomeOneHand = true;
	}
	
	public void getBallOutHand() {
		// Returns the ball to the court as parent and clears the held flag; velocity is left as it
		// is.
		if(myTransform.parent == Instance<Court>.instance.myTransform) {
			return;
		}
		
		myTransform.parent = Instance<Court>.instance.myTransform;
		isInSomeOneHand = false;
	}
}
