/*
 * Runs a player's block attempt as one shared state object. enter decides once whether the block
 * succeeds and whether a failed block is a foul, and fixedUpdate acts on that stored result every
 * physics step. On success it gives the ball a block point and a push-back direction, then sends
 * players after the loose ball. On failure it waits out the fail animation and may call a foul.
 * The outcome lives on the Player fields block_is_success, block_is_foul and wait_frame, so the
 * shared instance carries no per-player data.
 */
using UnityEngine;

public class PlayerStateBehavior_Block : AbstractPlayerStateBehavior
{
	public static PlayerStateBehavior_Block instance;

	private PlayerStateBehavior_Block ()
	{

	}

	/// <summary>
	/// Creates the shared instance on the first call and returns that same object on every later
	/// call.
	/// </summary>
	public static PlayerStateBehavior_Block getInstance ()
	{
		if (instance == null) {
			instance = new PlayerStateBehavior_Block ();
		}
		return instance;
	}

	public override void enter (Player owner)
	{

		base.enter (owner);

		// The shooter's position is flattened to y = 0, so the blocker turns only around the
		// vertical axis.
		owner.LookAt (MathHelper.setY (Instance<Ball>.instance.shoot_player.getPosition (), 0f));

		owner.block_is_success = DSS.IsBlockSuccess (owner);

		// A dunk or layup overrides whatever DSS decided, so these shots can never be blocked.
		if(Instance<Ball>.instance.isDunk || Instance<Ball>.instance.isLayUp){

			owner.block_is_success = false;
		}

		if (!owner.block_is_success) {

			// The user's ball-controlled player always plays the fail animation and never gets the
			// random give-up that other defenders get.
			if (( owner.teamType == TeamType.USER ) && ( owner == Instance<Court>.instance.teamUser.getPlayer_ControlBall () )) {

				owner.playAnimation (AnimationName.player_block_fail, 1f, 0.8f);

				if(Instance<Ball>.instance.isDunk || Instance<Ball>.instance.isLayUp){
					
					owner.block_is_foul = false;
				}else{
					owner.block_is_foul = DSS.IsBlockFoul ( owner.paraPlayer, owner );
				}
				
			} else {

				// Other defenders give up 25% of the time and go back to defending. No foul is
				// called on a dunk or layup here either.
				if (MathHelper.isInPercent (25)) {
					
					owner.AI.do_defense_defense ();

				} else {
					owner.playAnimation (AnimationName.player_block_fail, 1f, 0.8f);
					
					if(Instance<Ball>.instance.isDunk || Instance<Ball>.instance.isLayUp){
						owner.block_is_foul = false;
					}else{
						owner.block_is_foul = DSS.IsBlockFoul ( owner.paraPlayer, owner );
					}
				}
			}

		} else {

			if (owner.teamType == TeamType.COMPUTER || owner != owner.team.getPlayer_ControlBall ()) {

				// Computer blockers and non-controlled user teammates first show the defense pose,
				// and fixedUpdate delays the success animation by this counter. From 15 it is
				// decremented each step down to -1, which takes 16 steps, and the animation starts
				// on the step after that.
				owner.wait_frame = 15 ;
				owner.playAnimation (AnimationName.player_defense, 1f, 0.8f);
			} else {
				
				owner.playAnimation (AnimationName.player_block_success, 1f, -1f);
			}

			Instance<Ball>.instance.player_make_ball_outside = owner;

			if( owner.heightType == HeightType.SMALL ){

				// Each height class raises the block point to its own height: 2.85 for SMALL, 2.95
				// for NORMAL and 3.14 for BIG. Any other height type leaves the previous block
				// point on the ball.
				Instance<Ball>.instance.block_block_point = MathHelper.setY (owner.trans_RightHand.position, 2.85f);

			}else if( owner.heightType == HeightType.NORMAL ){

				Instance<Ball>.instance.block_block_point = MathHelper.setY (owner.trans_RightHand.position, 2.95f);
				
			}else if( owner.heightType == HeightType.BIG ){
				
				Instance<Ball>.instance.block_block_point = MathHelper.setY (owner.trans_RightHand.position, 3.14f) ;
			}

			// Only the horizontal offset from blocker to ball survives, because the final setY
			// zeroes the height. For example, a ball at (2,3,1) and a player at (1,0,1) give
			// (1,0,0).
			Instance<Ball>.instance.block_blocked_back = MathHelper.setY (Instance<Ball>.instance.getPosition () - MathHelper.setY (owner.getPosition (), Instance<Ball>.instance.getPosition ().y + 0.3f), 0f) ;

			if (owner.teamType == TeamType.USER) {
				
				Instance<Court>.instance.count_PauseData_User [(int)PauseDataType.BLOCKS]++;
			} else {

				Instance<Court>.instance.count_PauseData_Com [(int)PauseDataType.BLOCKS]++;
			}
		}
	}

	public override void fixedUpdate (Player owner)
	{

		base.fixedUpdate (owner);


		if (owner.block_is_success) {

			// A wait_frame of -2 marks that the delayed success animation has already started, so
			// it is not restarted.
			if (owner.wait_frame < 0 && (owner.teamType == TeamType.COMPUTER || owner != owner.team.getPlayer_ControlBall ())) {

				if (!owner.IsPlayingAnimation (AnimationName.player_block_success) && owner.wait_frame != -2) {
					owner.playAnimation (AnimationName.player_block_success, 1f, -1f);
					owner.wait_frame = -2;
				}
			}else{
				owner.wait_frame--;
			}

			if (Instance<Ball>.instance.isShooting) {

				// The value is clamped into 0..15 from the progress of the success animation. At
				// normalizedTime 0.25 it gives 15. At 0.5 it gives 0. At 0 it gives 30 and at 0.6
				// it gives -6, and both of those fall back to 15.
				Instance<Ball>.instance.block_leftframe = 30 - (int)( owner.myAnimation[AnimationName.player_block_success].normalizedTime * 60f);

				if (Instance<Ball>.instance.block_leftframe < 0 || Instance<Ball>.instance.block_leftframe > 15) {

					Instance<Ball>.instance.block_leftframe = 15;
				}

				Instance<Ball>.instance.do_block ();
			}

			// The blocker leaves the block when the success animation passes 90%, or when nothing
			// is animating and the ball is loose in the rebound state.
			if ((owner.myAnimation [AnimationName.player_block_success].normalizedTime > 0.9f)
				|| (!owner.IsPlayingAnimation () && !Instance<Ball>.instance.isInSomeOneHand && Instance<Ball>.instance.isInState (BallState_Rebound.getInstance ()))) {

				if (owner.teamType == TeamType.COMPUTER) {

					owner.AI.do_chase_ball ();

					// If the blocker's mark holds the ball for its team, that player is idled and
					// its closest teammate chases instead.
					if (owner.paraPlayer == owner.paraPlayer.team.getPlayer_ControlBall ()) {
						
						owner.paraPlayer.do_idle ();

						owner.paraPlayer.team.getPlayer_ClosestTeammate(owner.paraPlayer).AI.do_chase_ball ();

					} else {
						
						owner.paraPlayer.AI.do_chase_ball ();
					}

				} else {

					if (owner == owner.team.getPlayer_ControlBall ()) {

						owner.do_idle ();

						if( !owner.team.getPlayer_ClosestTeammate(owner).isInState(PlayerStateBehavior_Rebound.getInstance())){

							owner.team.getPlayer_ClosestTeammate(owner).AI.do_chase_ball ();
						
						}else{

							// The scan covers indices 0 to 4. If every other teammate is already
							// rebounding, nobody else is sent.
							for( int _i=0; _i<5; _i++){

								if( owner.team.getPlayer(_i) != owner && !owner.team.getPlayer(_i).isInState(PlayerStateBehavior_Rebound.getInstance())){

									owner.team.getPlayer(_i).AI.do_chase_ball ();
									break;
								}
							}
						}

						// On the opposing team, the shooter is swapped for the shooter's closest
						// teammate. Then the first remaining opponent who is not rebounding is
						// also sent.
						Player _player = owner.paraPlayer ;

						if (_player == Instance<Ball>.instance.shoot_player) {

							_player =  owner.getParaTeam ().getPlayer_ClosestTeammate (owner.paraPlayer);
						}

						_player.AI.do_chase_ball();

						for( int _i=0; _i<5; _i++){
							
							if( owner.getParaTeam().getPlayer(_i) != _player && owner.getParaTeam().getPlayer(_i) != Instance<Ball>.instance.shoot_player && !owner.getParaTeam().getPlayer(_i).isInState(PlayerStateBehavior_Rebound.getInstance())){
								
								owner.getParaTeam().getPlayer(_i).AI.do_chase_ball ();
								break;
							}
						}

					} else {

						owner.AI.do_chase_ball ();

						if (owner.paraPlayer == Instance<Ball>.instance.shoot_player) {
							owner.getParaTeam ().getPlayer_ClosestTeammate (owner.paraPlayer).AI.do_chase_ball ();
						} else {
							owner.paraPlayer.AI.do_chase_ball ();
						}
					}
				}
			}

		} else {

			// When the fail animation has ended, a computer player turns to the rebound and a user
			// player goes idle.
			if (!owner.IsPlayingAnimation ()) {

				if (owner.teamType == TeamType.COMPUTER) {

					owner.AI.do_defense_grabrebound ();

				} else {

					owner.do_idle ();
				}

			} else {

				if ((owner.myAnimation [AnimationName.player_block_fail].normalizedTime > 0.7f) || !owner.IsPlayingAnimation ()) {

					// The foul fires once the fail animation passes 70%. The court-state check
					// keeps it from being called again on later steps while the court is already
					// in the foul state.
					if (owner.block_is_foul && !Instance<Court>.instance.isInState (CourtStateFoul.getInstance ())) {

						if (GameHelper.IsInThreePointArea (Instance<Ball>.instance.pos_Shoot, owner.getOffenseDirection () == OffenseDirection.RIGHT)) {

							// The shot position decides the free throws: 3 if it was in the
							// three-point area, otherwise 2.
							Instance<Court>.instance.count_FreeThrow = 3;
						}else{

							Instance<Court>.instance.count_FreeThrow =2 ;
						}

						Instance<UIGame>.instance.show_event ( owner.teamType == TeamType.USER , owner.number, "Illegal Defense" );
						Instance<Court>.instance.do_foul ( FoulType.BLOCK, owner.teamType );
					}
				}
			}
		}
	}
}
