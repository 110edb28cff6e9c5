/*
 * Moves each player to its tip-off spot at the start of a game. The spot is looked up by player
 * type on the side opposite its offense direction. The player moves at speed 4 with MoveTo's final
 * argument true until it is within squared distance 4, which is 2 units. It then switches that
 * argument to false and, on arrival, bumps the court's ready counter, faces the centre and goes
 * idle.
 */
using UnityEngine;

public class PlayerStateBehavior_Opening : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Opening instance;
	
	private PlayerStateBehavior_Opening () {
	}
	
	public static PlayerStateBehavior_Opening getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Opening ();
		}
		
		return instance;
	}
	
	public override void enter (Player owner) {
		base.enter (owner);
		
		// Only players of the home team, matched against the chosen team index for their side, may
		// play the special opening run. Away players always use the plain run clip.
		if(Instance<Court>.instance.homeCourtIndex == UIChooseTeam.indexInTeamData_User &&
		   owner.teamType == TeamType.USER || 
		   Instance<Court>.instance.homeCourtIndex == UIChooseTeam.indexInTeamData_Com &&
		   owner.teamType == TeamType.COMPUTER) {
			
			if(MathHelper.isInPercent(50)) {
				owner.playAnimation(AnimationName.player_run_opening, 1.3f, 0.8f);
			} else {
				owner.playAnimation(AnimationName.player_run, 1.2f, 0.8f);
			}
			
		} else {
			
			owner.playAnimation(AnimationName.player_run, 1.2f, 0.8f);
			
		}
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);
		
		if(MathHelper.getSqrDistance(owner.getPosition(), 
		                             owner.getOffenseDirection() == OffenseDirection.LEFT ?
		                             	Global.posJumpBall_Right[(int)owner.playerType] :
		                             	Global.posJumpBall_Left[(int)owner.playerType]) < 4) {
			
			if(GameHelper.MoveTo(owner, 
			                     owner.getOffenseDirection() == OffenseDirection.LEFT ? 
			                     	Global.posJumpBall_Right[(int)owner.playerType] :
			                     	Global.posJumpBall_Left[(int)owner.playerType], 
			                     4, false)) {
				
				// MoveTo returning true marks arrival. The counter rises once per player because
				// do_idle moves it out of this state.
				Instance<Court>.instance.count_ReadyToJumpBall ++;
				owner.LookAt(Vector3.zero);
				owner.do_idle();
			}
			
			owner.LookAtSmooth(Vector3.zero);
			
		} else {
			GameHelper.MoveTo(owner, 
			                  owner.getOffenseDirection() == OffenseDirection.LEFT ? 
			                  Global.posJumpBall_Right[(int)owner.playerType] :
			                  Global.posJumpBall_Left[(int)owner.playerType], 
			                  4, true);
		}
	}
	
	public override void exit (Player owner) {
		base.exit (owner);
		
		// Only the center turns toward the camera position on leaving, matching the jump-ball
		// facing.
		if(owner.playerType == PlayerType.CENTER) {
			owner.LookAt(MathHelper.setY(Instance<CameraController>.instance.getCameraPos(),0));
		}
	}
}
