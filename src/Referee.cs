/*
 * Hosts the referee's state machine. Awake builds it, FixedUpdate advances it every physics step,
 * and the do_ methods switch it to the shared referee state objects.
 */
using UnityEngine;

public class Referee : Instance<Referee>
{
	public StateMachine<Referee> stateMachine; // 裁判的状态机
	public Transform trans_ball;
	
	public Referee ()
	{
	}
	
	void Awake(){
		base.Awake();
		// Built in Awake, which Unity runs before the first FixedUpdate, so stateMachine is set
		// before fixedUpdate is called on it.
		stateMachine = new StateMachine<Referee>(this); // 初始化状态机
	}
	
	void FixedUpdate () {
		stateMachine.fixedUpdate();
	}
		
	public bool isInState(State<Referee> state){
		return stateMachine.isInState(state);
	}
	
	public void changeState(State<Referee> state){
		// A request for the current state is ignored, so that state's enter is not run a second
		// time.
		if(!isInState(state)){
			stateMachine.changeState(state);
		}
	}


	// operation code

	public void do_opening(){
		changeState(RefereeStateOpening.getInstance());
	}

	public void do_jumpball(){
		changeState(RefereeStateJumpBall.getInstance());
	}
	
	public void do_playing(){
		changeState(RefereeStatePlaying.getInstance());
	}

	public void do_whistle(){
		changeState(RefereeStateWhistle.getInstance());
	}

	public void do_freethrow(){
		changeState(RefereeStateFreeThrow.getInstance());
	}

	public void getBallOutHand(){
		Ball.instance.getBallOutHand();
		AudioController.instance.play(AudioType.Sound_whistle);
	}

	// use for invoke
	public void freethrow(){
		// Called by name through Invoke("freethrow") in the free-throw state, so renaming this
		// method breaks that call.
		Ball.instance.shoot_player.do_freethrow();
	}

	// animation event
	public void playDribbleSound(){
		AudioController.instance.play(AudioType.Sound_ball_dribble);
	}
}
