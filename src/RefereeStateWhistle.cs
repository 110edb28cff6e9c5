/*
 * Whistles toward the ball on entry. After the clip, it returns to playing for backcourt,
 * charging, steal and outside fouls, while a block foul goes straight to free throws from enter.
 */
using UnityEngine;

public class RefereeStateWhistle : State<Referee>
{
	private static RefereeStateWhistle instance;
	
	private RefereeStateWhistle(){
	}
	
	public static RefereeStateWhistle getInstance(){
		if(instance == null){
			instance = new RefereeStateWhistle();
		}
		return instance;
	}
	
	public override void enter(Referee owner)
	{
		base.enter(owner);
		owner.LookAt(Ball.instance.getPosition().setY(0));
		owner.playAnimation(AnimationName.referee_whistle, 1f, 0.3f);
		AudioController.instance.play(AudioType.Sound_whistle);
		if(Court.instance.foulType == FoulType.BLOCK){
			// The switch to free throws happens inside enter, so fixedUpdate's switch has no BLOCK
			// case.
			owner.do_freethrow();
		}
	}

	public override void fixedUpdate(Referee owner)
	{
		base.fixedUpdate(owner);
		if(owner.animation[AnimationName.referee_whistle].normalizedTime > 0.9f || !owner.IsPlayingAnimation()){
			// Foul types without a case leave this method without changing state.
			switch(Court.instance.foulType){
			case FoulType.BACKCOURT:
				owner.do_playing();
				break;
			case FoulType.CHARGING:
				owner.do_playing();
				break;
			case FoulType.STEAL:
				owner.do_playing();
				break;
			case FoulType.OUTSIDE:
				owner.do_playing();
				break;
			}
		}
	}
}
