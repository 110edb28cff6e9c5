/*
 * Holds two defensive states. Plain defense picks one of two stances and turns toward the paired
 * opponent. It also grabs a reachable loose rebound below 1.8 height outside free throws. The
 * back-off state reacts to that opponent by comparing physical ratings and checks for a charging
 * foul once on entry. It returns to plain defense when its clips finish.
 */
using UnityEngine;

public class PlayerStateBehavior_Defense : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Defense instance;
	
	private PlayerStateBehavior_Defense ()
	{
	}
	
	public static PlayerStateBehavior_Defense getInstance ()
	{
		if (instance == null)
		{
			instance = new PlayerStateBehavior_Defense ();
		}
		
		return instance;
	}
	
	public override void enter (Player owner)
	{
		base.enter (owner);
		if(Random.Range(0,2) == 0)
		owner.playAnimation(AnimationName.player_defense,1f,0.8f);
		else owner.playAnimation(AnimationName.player_defense2,1f,0.8f);
		
		// A player who enters defense while holding the ball releases it into a rebound.
		if (owner.isBallInHand ()) {
			Instance<Ball>.instance.do_rebound ();
		}
	}
	

	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		// Every player turns toward its pair except a user player who is currently marked as the
		// ball controller.
		if(owner.teamType == TeamType.COMPUTER || owner != Instance<Court>.instance.teamUser.getPlayer_ControlBall()) {
			owner.LookAtSmooth(owner.paraPlayer.getPosition());
		}

		if(Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) &&
		   Instance<Ball>.instance.isGetBall(owner.getPosition())) {
			
			if(Instance<Ball>.instance.getPosition().y < 1.8f && 
			   !Instance<Court>.instance.isInState(CourtStateFreeThrow.getInstance())) {
				
				Instance<Court>.instance.OnGrabedRebound(owner);
			}
		}
	}
}

public class PlayerStateBehavior_Defense_Back : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Defense_Back instance;
	
	private PlayerStateBehavior_Defense_Back ()
	{
	}
	
	public static PlayerStateBehavior_Defense_Back getInstance ()
	{
		if (instance == null)
		{
			instance = new PlayerStateBehavior_Defense_Back ();
		}
		
		return instance;
	}
	
	public override void enter (Player owner)
	{
		base.enter (owner);

		owner.defense_is__will_handup = false;

		// A lower physical rating than the paired opponent steps back, and a higher one raises
		// hands. On a tie no clip starts, so fixedUpdate returns to defense as soon as nothing is
		// playing.
		if(owner.getData_Physical() < owner.paraPlayer.getData_Physical()) {
			owner.playAnimation(AnimationName.player_defenseback,1f,0.8f);
		} else if (owner.getData_Physical() > owner.paraPlayer.getData_Physical()) {
			owner.playAnimation(AnimationName.player_defensehandup,1f,0.8f);
			owner.defense_is__will_handup = true;
			owner.defense_handup_time = 0;
			owner.defense_is_handuped = false;
		} 

		owner.LookAt(MathHelper.setY(owner.getParaPlayerPositon(),0));

		// The charging check runs once on entry; the event names the player whoFoul calls.
		if(DSS.IsChargingFoul(owner.paraPlayer, owner)) {
			Instance<UIGame>.instance.show_event((DSS.whoFoul(owner, owner.paraPlayer).teamType == TeamType.USER), DSS.whoFoul(owner, owner.paraPlayer).number, "Charging Foul");
			Instance<Court>.instance.do_foul(FoulType.CHARGING, DSS.whoFoul(owner, owner.paraPlayer).teamType);
		}
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);

		if(owner.defense_is__will_handup) {
			if(!owner.defense_is_handuped) {
				// The hand-up clip is cut at 60%. The player then holds still for 0.8 seconds of
				// fixed ticks before the clip resumes from 60% to finish. For example, at a 0.02 s
				// step that hold lasts 40 ticks.
				if(owner.myAnimation[AnimationName.player_defensehandup].normalizedTime > 0.6f) {
					owner.stopAnimation();
				}

				if(!owner.IsPlayingAnimation()) {
					owner.defense_handup_time += Time.fixedDeltaTime;
				}

				if(owner.defense_handup_time >= 0.8f) {
					owner.defense_is_handuped = true;
					owner.myAnimation[AnimationName.player_defensehandup].normalizedTime = 0.6f;
					owner.playAnimation(AnimationName.player_defensehandup,1f,0.8f);
				}
			} else if(!owner.IsPlayingAnimation()){
				// The hand-up path only returns to defense after the resumed clip has also ended.
				owner.do_defense();
			}
		} else {
			if(!owner.IsPlayingAnimation()) {
				owner.do_defense();
			}
		}

		
	}
}
