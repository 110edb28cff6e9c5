/*
 * Knock-down state used for the victim of a steal. It plays the tumble clip once and goes idle
 * when it ends, and exit only defers to the base.
 */
using UnityEngine;

public class PlayerStateBehavior_Tumble : AbstractPlayerStateBehavior {
	public static PlayerStateBehavior_Tumble instance;

	private PlayerStateBehavior_Tumble () {
	}

	public static PlayerStateBehavior_Tumble getInstance () {
		if (instance == null) {
			instance = new PlayerStateBehavior_Tumble ();
		}
		
		return instance;
	}

	public override void enter (Player owner) {
		base.enter (owner);

		owner.playAnimation(AnimationName.player_tumble_steal, 1f, 0.8f);
	}
	
	public override void fixedUpdate (Player owner) {
		base.fixedUpdate (owner);
		
		if(!owner.IsPlayingAnimation()) {
			owner.do_idle();
		}
	}

	public override void exit (Player owner) {
		base.exit (owner);
	}
}
