/*
 * Handles a player dribbling in place. enter sets up the hand, the ball and an opening animation.
 * fixedUpdate adds an occasional flourish once the player has stood long enough. The wait is timed
 * by the player's state machine, which fixedUpdate resets to start the wait over.
 */
using UnityEngine;

public class PlayerStateBehavior_Dribble_Stay : AbstractPlayerStateBehavior
{
	public static PlayerStateBehavior_Dribble_Stay instance;
	
	private PlayerStateBehavior_Dribble_Stay (){
		
	}
	
	public static PlayerStateBehavior_Dribble_Stay getInstance (){
		if( instance == null ) {
			instance = new PlayerStateBehavior_Dribble_Stay ();
		}
		return instance;
	}
	
	public override void enter ( Player owner ){
		
		base.enter ( owner );
		
		// Every entry into this state fires the movement tutorial step.
		Instance<Court>.instance.tutorial.do_tutorial (TutorialType.Game_Move);
		
		// The hand chosen by the last dribble run carries over.
		if( owner.isUserRightHand ){
			
			owner.setMirrorAnimation();
			
		}else{
			
			owner.setNormalAnimation();
		}
		owner.getBallInHand ();
		Instance<Ball>.instance.do_dribble_stay ();

		if( Instance<Court>.instance.isInState( CourtStateFreeThrow.getInstance() ) || Instance<Court>.instance.isInState( CourtStateBaseLine.getInstance() ) ){
			owner.playAnimation( AnimationName.player_dribble_stay, 1f, 0.5f );
		
		}else{

			// Random.Range with integers excludes the upper bound, so this picks 0 or 1 with equal
			// chance.
			if( Random.Range(0,2) == 0){
				owner.playAnimation( AnimationName.player_dribble_stay2, 1.2f, 0.5f );
			}else{
				owner.playAnimation( AnimationName.player_dribble_stay3, 1f, 0.5f );
			}
		}
	}
	
	public override void fixedUpdate ( Player owner ){
		
		base.fixedUpdate ( owner );

		// After 2 seconds, each step has a 70% chance to start a back or cross-leg move. Otherwise
		// the timer resets, so the check waits another 2 seconds.
		if( owner.stateMachine.timeInState > 2f && !owner.IsPlayingAnimation(AnimationName.player_dribble_stay_back) && !owner.IsPlayingAnimation(AnimationName.player_dribble_stay_crossleg) && !Instance<Court>.instance.isInState( CourtStateFreeThrow.getInstance() ) ){

			if( MathHelper.isInPercent(70) ){

				if( Random.Range( 0, 2) == 0 ){

					owner.playAnimation( AnimationName.player_dribble_stay_back, 1f, 0.8f );
					
				}else{

					owner.playAnimation( AnimationName.player_dribble_stay_crossleg, 1f, 0.8f );
				}

			}else{

				owner.stateMachine.timeInState = 0f;
			}
		}		
	}
	
	public override void exit ( Player owner ){
		
		base.exit ( owner );

		// Clearing the mirror keeps the next state from inheriting it.
		owner.setNormalAnimation ();
	}
}
