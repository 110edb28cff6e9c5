/*
 * Resolves a jump for a loose rebound. enter decides once whether this player wins, contesting
 * against the first opponent already in this state. fixedUpdate gives the ball to a winner whose
 * hand rises above it and counts the rebound. When the clip ends, the player either keeps
 * possession or goes idle.
 */
using UnityEngine;

public class PlayerStateBehavior_Rebound : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Rebound instance;

	public PlayerStateBehavior_Rebound () {
	}

	public static PlayerStateBehavior_Rebound getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Rebound ();
		}

		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);

		if(Random.Range(0,2) == 0)
		owner.playAnimation(AnimationName.player_grabrebound_new,1f, -1f);
		else owner.playAnimation(AnimationName.player_grabrebound_new2,1f, -1f);


		owner.rebound_is_success = false;
		Player p = null;

		// Only the first of the five opponents found jumping for the rebound is used as the rival.
		for(int i=0; i<5; i++) {
			if(owner.getParaTeam().getPlayer(i).isInState(getInstance())) {
				p = owner.getParaTeam().getPlayer(i);
				break;
			}
		}

		if(Instance<Ball>.instance.isGetBall(owner.getPosition()) &&
		   Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) &&
		   !Instance<Ball>.instance.isRebounded) {

			// With no rival jumping, a player in reach of an unclaimed rebound always wins.
			if(p == null) {
				owner.rebound_is_success = true;

			} else {

				// The win chance is this player's share of the two rebound ratings. Ratings 6 and
				// 4 give 6/(6+4)*100 = 60 percent, and the rival is set to the opposite result.
				owner.rebound_is_success = 
					MathHelper.isInPercent((float)owner.getData_Rebound()/(float)(owner.getData_Rebound() 
					                                                              + p.getData_Rebound()) * 100);

				if(owner.rebound_is_success) {
					p.rebound_is_success = false;

				} else {
					p.rebound_is_success = true;

				}
			}
		}
	}

	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		if(owner.rebound_is_success) {

			// A winner loses the claim if the ball drifts out of reach before anyone has taken it.
			if(!Instance<Ball>.instance.isGetBall(owner.getPosition()) &&
			   !Instance<Ball>.instance.isRebounded) {
				
				owner.rebound_is_success = false;
				
			} 
		} 


		// The catch happens once the right hand plus 0.1 is higher than the ball. Setting
		// isRebounded then blocks any other claim.
		if((owner.trans_RightHand.position.y + 0.1f) > Instance<Ball>.instance.getPosition().y && 
		   owner.rebound_is_success && Instance<Ball>.instance.isInState(BallState_Rebound.getInstance())) {
			
			Instance<Ball>.instance.isRebounded = true;
			owner.getBallInHand();
			Instance<Ball>.instance.do_rebound_inhand();

			if(owner.teamType == TeamType.USER) {
				Instance<Court>.instance.count_PauseData_User [(int)PauseDataType.REBOUNDS] ++;
			} else {
				Instance<Court>.instance.count_PauseData_Com [(int)PauseDataType.REBOUNDS] ++;
			}

			Instance<AudioController>.instance.play (AudioType.Sound_catch);
		}

		// Only a winner who caught the ball keeps it once the jump ends: one who was beaten to it
		// by another player goes idle instead.
		if(owner.rebound_is_success && owner.isBallInHand()) {
			if(!owner.IsPlayingAnimation()) {
				if(owner.teamType == TeamType.COMPUTER) {
					owner.do_dribble_stay();
				} else {
					Instance<Court>.instance.OnGrabedRebound(owner);
				}
			}
		} else {
			if(!owner.IsPlayingAnimation()) {
				owner.do_idle();
			}
		}
	}
}
