/*
 * Runs each physics step while a player dribbles on the move. It picks the run or charging
 * animation, keeps the ball in hand and mirrors the animation according to the direction of
 * travel. It can also pull the other team's help defender toward the dribbler. The only per-player
 * memory is the Player's pos_pre, which is compared to the current position and then overwritten
 * every step.
 */
using UnityEngine;

public class PlayerStateBehavior_Dribble_Run : AbstractPlayerStateBehavior
{
	public static PlayerStateBehavior_Dribble_Run instance;

	private PlayerStateBehavior_Dribble_Run ()
	{

	}

	public static PlayerStateBehavior_Dribble_Run getInstance ()
	{
		if (instance == null) {
			instance = new PlayerStateBehavior_Dribble_Run ();
		}
		return instance;
	}

	public override void fixedUpdate (Player owner)
	{

		base.fixedUpdate (owner);

		if (owner.teamType == TeamType.USER) {

			// The team flag makes the intense crowd sound play once when a user dribbler leaves
			// that area. Nothing here resets the flag.
			if (!owner.team.isPlayIntenseSound) {

				if (!GameHelper.IsInThreePointArea (owner.getPosition (), owner.getOffenseDirection () == OffenseDirection.LEFT)) {

					owner.team.isPlayIntenseSound = true;

					Instance<AudioController>.instance.play (AudioType.Sound_audience_playing_intense);
				}	
			}
		}

		if (TutorialController.preTutorialType == TutorialType.Game_Steal) {

			// During the steal tutorial, reaching a dunk or layup position moves the tutorial on
			// to its layup step.
			if (DSS.IsCanDunk (owner) || DSS.IsCanLayUp (owner)) {

				Instance<Court>.instance.tutorial.do_tutorial (TutorialType.Game_LayUp);
			}
		}

		if (owner.dribblerun_is_charging) {

			// When charging, equal physical data plays the charging animation at 1.4 speed and
			// weaker data plays the pushed-back animation. Stronger data keeps the normal run.
			if (owner.getData_Physical () == owner.paraPlayer.getData_Physical ()) {
				owner.playAnimation (AnimationName.player_dribble_charging, 1.4f, 0.8f);
			} else if (owner.getData_Physical () < owner.paraPlayer.getData_Physical ()) {
				owner.playAnimation (AnimationName.player_dribble_charging_back, 1f, 0.8f);
			} else {
				owner.playAnimation (AnimationName.player_dribble_run, owner.getMoveSpeed ()*0.2f, 0.5f);
			}

		} else {

			// Playback speed grows with move speed; a speed of 5 gives 1.0.
			owner.playAnimation (AnimationName.player_dribble_run, owner.getMoveSpeed ()*0.2f, 0.5f);
		}

		owner.getBallInHand ();
		Instance<Ball>.instance.do_dribble_run ();

		// The right-hand flag is set when x moved toward larger values under LEFT offense, or
		// toward smaller values under RIGHT. Standing still gives false.
		if ((owner.getOffenseDirection () == OffenseDirection.LEFT && owner.getPosition ().x > owner.pos_pre.x)
		    || (owner.getOffenseDirection () == OffenseDirection.RIGHT && owner.getPosition ().x < owner.pos_pre.x)) {

			owner.isUserRightHand = true;
		} else {

			owner.isUserRightHand = false;
		}

		owner.pos_pre = owner.getPosition ();

		if (owner.isUserRightHand) {

			owner.setMirrorAnimation ();

		} else {

			owner.setNormalAnimation ();
		}

		// This runs only for an unguarded dribbler when the team uses help defense and its mark is
		// not already the help defender. If the dribbler's squared distance to that side's ground
		// ball point drops below the team's threshold, the help defender's stop timer is cleared
		// and it is sent in.
		if (!owner.IsBeingDefense () && owner.team.is_use_helpdefense) {
			if (owner.paraPlayer != owner.getParaTeam().getPlayer_HelpDefense ()) {
				if (MathHelper.getSqrDistance (owner.getPosition (), owner.getOffenseDirection () == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground) < owner.team.distance_sqrt_go_help_defense) {
					owner.getParaTeam().getPlayer_HelpDefense ().AI.time_Stop = 0;
					owner.getParaTeam().getPlayer_HelpDefense ().AI.do_defense_helpdefense ();
				}
			}
		}
	}

	public override void exit (Player owner)
	{

		base.exit (owner);

		// Clearing the mirror keeps the next state from inheriting it.
		owner.setNormalAnimation ();
	}
}
