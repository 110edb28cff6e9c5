/*
 * Runs a player's dribble move as one shared state object. enter faces the offense basket, takes
 * the ball, then chooses either a turnaround or back-crossover branch or one of three
 * crossleg/back clips, and sets the animation side. fixedUpdate moves the player while the
 * turnaround or back-crossover clip plays. The branch chosen in enter is stored in
 * owner.updownup_is_turnaround, which fixedUpdate reads every step to decide whether a user player
 * returns to dribble stay.
 */
using System;
using UnityEngine;

public class PlayerStateBehavior_UpDownUp : AbstractPlayerStateBehavior
{
	public static PlayerStateBehavior_UpDownUp instance;
	private PlayerStateBehavior_UpDownUp(){
	}
	/// <summary>
	/// Lazily creates the single shared instance; all players use the same object, so per-player
	/// data such as updownup_is_turnaround lives on the Player.
	/// </summary>
	public static PlayerStateBehavior_UpDownUp getInstance(){
		if(instance == null){
			instance = new PlayerStateBehavior_UpDownUp();
		}
		return instance;
	}

	public override void enter(Player owner)
	{
		base.enter(owner);
		owner.LookAt(owner.getOffenseBasketPos());
		owner.getBallInHand();
		// Reset on every entry, because the flag stays on the player from an earlier run of this
		// state.
		owner.updownup_is_turnaround = false;
		// The turnaround branch is taken when isInPercent(30) holds, and also for every computer
		// player flagged isSingleCrossOver.
		if(MathHelper.isInPercent(30) || (owner.isSingleCrossOver && owner.teamType == TeamType.COMPUTER)){
			owner.updownup_is_turnaround = true;
			// && binds tighter than ||, so this reads as (computer and comLevel at least 8) or
			// (user whose team level is at least 8); only those players can get the turnaround
			// clip, and every other player gets the back crossover.
			if(owner.teamType == TeamType.COMPUTER && UIChooseTeam.comLevel>=8 || owner.teamType == TeamType.USER && GameData.TeamLevel[UIChooseTeam.indexInTeamData_User]>=8){
				if(MathHelper.isInPercent(50)){
					// The paraPlayer's AI time_Stop differs by clip: 1 for the turnaround, 2 for
					// the back crossover.
					owner.paraPlayer.AI.time_Stop = 1;
					owner.playAnimation(AnimationName.player_dribble_run_turnaround, 1f, 0.8f);
				}else{
					owner.playAnimation(AnimationName.player_dribble_run_back_crossover, 0.8f, 0.8f);
					owner.paraPlayer.AI.time_Stop = 2;
				}
			}else{
				owner.playAnimation(AnimationName.player_dribble_run_back_crossover, 0.8f, 0.8f);
				owner.paraPlayer.AI.time_Stop = 2;
			}

			// set player fase to para player
			if(owner.getPosition().x > 0 ){
				// On the x > 0 half, z beyond ±11 decides the side directly: below -11 is mirrored
				// and above 11 is normal. The x <= 0 half below swaps those two cases.
				if(owner.getPosition().z < -11f){
					owner.setMirrorAnimation();
				}else if(owner.getPosition().z > 11f){
					owner.setNormalAnimation();
				}else if( Vector3.Cross(owner.getPosition(),owner.getParaPlayerPositon()).y > 0 ){
					owner.setNormalAnimation();
				}else{
					owner.setMirrorAnimation();
				}
			}else if(owner.getPosition().z > 11f){
				owner.setMirrorAnimation();
			}else if(owner.getPosition().z < -11f){
				owner.setNormalAnimation();
			}else if( Vector3.Cross(owner.getPosition(),owner.getParaPlayerPositon()).y > 0 ){
				owner.setNormalAnimation();
			}else{
				owner.setMirrorAnimation();
			}
		}else{
			owner.setNormalAnimation();
			// Integer Random.Range excludes the upper bound, so index is 0, 1 or 2, one clip each;
			// only crossleg2 can be mirrored, by a second 0-or-1 roll.
			int index = UnityEngine.Random.Range(0, 3);
			if(index == 0){
				owner.playAnimation(AnimationName.player_dribble_run_crossleg, 1f, 0.8f);
			}else if(index == 1){
				if(UnityEngine.Random.Range(0, 2) == 1){
					owner.setMirrorAnimation();
				}
				owner.playAnimation(AnimationName.player_dribble_run_crossleg2, 1f, 0.8f);
			}else{
				owner.playAnimation(AnimationName.player_dribble_run_back, 1f, 0.8f);
			}
			// The paraPlayer's tumble is tried only while IsBeingDefense() is true and
			// isInPercent(50) also holds.
			if(MathHelper.isInPercent(50) && owner.IsBeingDefense()){
				owner.paraPlayer.AI.do_tumble();
			}
		}
	}

	public override void fixedUpdate(Player owner)
	{
		base.fixedUpdate(owner);
		// turn around or back crossover
		if(owner.IsPlayingAnimation(AnimationName.player_dribble_run_turnaround)){
			// The sign of localScale.x picks the sideways direction: positive moves along -right,
			// otherwise along +right, between 30% and 60% of the clip, then forward after 60%.
			// Each target is an offset from the current position recomputed every step, so it acts
			// as a heading rather than a fixed destination.
			if(owner.myTransform.localScale.x > 0){
				if(owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime > 0.3f && owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime <= 0.6f){
					GameHelper.MoveTo(owner, -owner.myTransform.right + owner.getPosition(), Global.NormalMoveSpeed_Player, false);
				}else if(owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime > 0.6f){
					GameHelper.MoveTo(owner, owner.myTransform.forward + owner.getPosition(), Global.NormalMoveSpeed_Player, false);
				}
			}else{
				if(owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime > 0.3f && owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime <= 0.6f){
					GameHelper.MoveTo(owner, owner.myTransform.right + owner.getPosition(), Global.NormalMoveSpeed_Player, false);
				}else if(owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime > 0.6f){
					GameHelper.MoveTo(owner, owner.myTransform.forward + owner.getPosition(), Global.NormalMoveSpeed_Player, false);
				}
			}
		}else if(owner.IsPlayingAnimation(AnimationName.player_dribble_run_back_crossover)){
			if(owner.myTransform.localScale.x > 0){
				if(owner.myAnimation[AnimationName.player_dribble_run_back_crossover].normalizedTime > 0.6f){
					// The back crossover moves only after 60% of the clip, diagonally forward and
					// to one side, at 3 above the normal player speed.
					GameHelper.MoveTo(owner, owner.myTransform.forward + owner.myTransform.right + owner.getPosition(), Global.NormalMoveSpeed_Player + 3, false);
				}
			}else{
				if(owner.myAnimation[AnimationName.player_dribble_run_back_crossover].normalizedTime > 0.6f){
					GameHelper.MoveTo(owner, owner.myTransform.forward - owner.myTransform.right + owner.getPosition(), Global.NormalMoveSpeed_Player + 3, false);
				}
			}
		}
		// if or not back to dribble stay
		if(owner.updownup_is_turnaround){
			// Reads normalizedTime of both clips whichever one played, so either passing 90%, or
			// no clip playing at all, ends the move. Only user players not flagged
			// isSingleCrossOver are sent to dribble stay here; this method leaves computer players
			// in the state.
			if(owner.myAnimation[AnimationName.player_dribble_run_turnaround].normalizedTime > 0.9f || owner.myAnimation[AnimationName.player_dribble_run_back_crossover].normalizedTime > 0.9f || !owner.IsPlayingAnimation()){
				if(owner.teamType == TeamType.USER && !owner.isSingleCrossOver){
					owner.do_dribble_stay();
				}
			}
		}
		
	}
}
