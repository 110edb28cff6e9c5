/*
 * Runs a player's shot. enter chooses between a jump shot, a layup or a dunk from what DSS allows,
 * team percentages and fast breaks, then hands the ball to its shot logic with the dunk and layup
 * flags. fixedUpdate then moves the player forward or back until a per-move squared distance to
 * the basket's ground point is reached, shifts big and small dunkers vertically and moves any
 * player in the path. Per-shot values live on the Player. exit clears them, along with root
 * motion, mirroring and the user's button locks.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateBehavior_Shoot : AbstractPlayerStateBehavior
{
	public static PlayerStateBehavior_Shoot instance;

	private PlayerStateBehavior_Shoot ()
	{

	}

	public static PlayerStateBehavior_Shoot getInstance ()
	{
		if (instance == null) {
			instance = new PlayerStateBehavior_Shoot ();
		}
		return instance;
	}

	public override void enter (Player owner)
	{

		base.enter (owner);

		// The flags are cleared first because the dunk and layup helpers set them, and the
		// root-motion step and OnShoot read them afterwards.
		owner.shoot_is_dunk = false;
		owner.shoot_is_layup = false;

		if (owner.teamType == TeamType.USER) {
			Instance<Court>.instance.count_PauseData_User [(int)PauseDataType.SHOTS]++;
		} else {
			Instance<Court>.instance.count_PauseData_Com [(int)PauseDataType.SHOTS]++;
		}

		if (!DSS.IsCanDunk (owner) && !DSS.IsCanLayUp (owner)) {
			playAnimation_Shoot (owner);

		} else if (!DSS.IsCanDunk (owner) && DSS.IsCanLayUp (owner)) {

			// The dice is in [0,100). A user fast break always takes the layup. Otherwise a roll
			// below percent_shootlayup_shoot gives a jump shot: with 30, a roll of 25 shoots.
			float i_dice = Random.Range (0f, 100f);

			if (owner.IsFastBreak () && owner.teamType == TeamType.USER) {

				checkIsMirror (owner, false);
				playAnimation_Layup (owner);
			} else if (i_dice < owner.team.percent_shootlayup_shoot) {

				playAnimation_Shoot (owner);
			} else {

				checkIsMirror (owner, false);
				playAnimation_Layup (owner);
			}

		} else if (DSS.IsCanDunk (owner) && !DSS.IsCanLayUp (owner)) {

			float i_dice = Random.Range (0f, 100f);

			if (owner.IsFastBreak () && owner.teamType == TeamType.USER) {

				checkIsMirror (owner, true);
				playAnimation_Dunk (owner);
			} else if (i_dice < owner.team.percent_shootdunk_shoot) {

				playAnimation_Shoot (owner);
			} else {

				checkIsMirror (owner, true);
				playAnimation_Dunk (owner);
			}


		} else if (DSS.IsCanDunk (owner) && DSS.IsCanLayUp (owner)) {

			// The two percentages act as cumulative bounds. With 20 and 50, a roll of 10 shoots,
			// 35 lays up and 70 dunks.
			float i_dice = Random.Range (0f, 100f);

			if (owner.IsFastBreak () && owner.teamType == TeamType.USER) {

				checkIsMirror (owner, true);
				playAnimation_Dunk (owner);
			} else if (i_dice < owner.team.percent_shootdunklayup_shoot) {

				playAnimation_Shoot (owner);
			} else if (i_dice >= owner.team.percent_shootdunklayup_shoot && i_dice < owner.team.percent_shootdunklayup_layup) {

				checkIsMirror (owner, false);
				playAnimation_Layup (owner);
			} else {

				checkIsMirror (owner, true);
				playAnimation_Dunk (owner);
			}

		} else {

			LogUtils.Error ("not find shoot way");
		}

		owner.LookAt (owner.getOffenseBasketPos ());

		// Dunks and layups switch on root motion. A computer player also starts the rootMotionCom
		// coroutine, which exit stops.
		if (owner.shoot_is_layup || owner.shoot_is_dunk) {
			owner.isRootMotion = true;

			if (owner.teamType == TeamType.COMPUTER) {
				owner.StartCoroutine ("rootMotionCom");
			}
		}

		owner.getBallInHand ();
		Instance<Ball>.instance.OnShoot (owner, owner.shoot_is_dunk, owner.shoot_is_layup, Instance<Court>.instance.isInState (CourtStateFreeThrow.getInstance ()));

		if (owner.teamType == TeamType.USER) {
			Instance<UIGame>.instance.isLockPauseBtn = false;
			Instance<UIGame>.instance.isLockPassBtn = true;
			Instance<UIGame>.instance.isLockShootBtn = true;
			Instance<UIGame>.instance.isLockJoystick = true;
		}

		// The tutorial shot steps lock every button, including pause, overriding the user locks
		// above.
		if (TutorialController.preTutorialType == TutorialType.Game_LayUp || TutorialController.preTutorialType == TutorialType.Game_Shoot) {

			Instance<UIGame>.instance.isLockPauseBtn = true;
			Instance<UIGame>.instance.isLockPassBtn = true;
			Instance<UIGame>.instance.isLockShootBtn = true;
			Instance<UIGame>.instance.isLockJoystick = true;
		}

	}

	public override void fixedUpdate (Player owner)
	{

		base.fixedUpdate (owner);

		// Once the animation finishes, the player goes idle.
		if (!owner.IsPlayingAnimation ()) {

			owner.do_idle ();
		} else if (owner.shoot_is_dunk || owner.shoot_is_layup) {

			if (owner.shoot_is_dunk) {

				// A dunker steps forward at half speed while outside the move's radius. NORMAL
				// uses 2.975625, which is 1.725 squared.
				if (MathHelper.getSqrDistance (owner.getPosition (), owner.getOffenseDirection () == OffenseDirection.RIGHT ? Global.posBallIn_Right_Ground : Global.posBallIn_Left_Ground) > owner.shoot_target_sqr_distance) {

					GameHelper.MoveTo (owner, owner.myTransform.forward + owner.getPosition (), Global.NormalMoveSpeed_Player * 0.5f, true);
				}

			} else if (owner.shoot_is_layup) {

				// A far layup moves forward at a third of normal speed until it is inside the
				// radius. A near layup backs off at a quarter speed until it reaches the radius,
				// so both end on the same ring.
				if (owner.shoot_layup_is_far) {

					if (MathHelper.getSqrDistance (owner.getPosition (), owner.getOffenseDirection () == OffenseDirection.RIGHT ? Global.posBallIn_Right_Ground : Global.posBallIn_Left_Ground) > owner.shoot_target_sqr_distance) {

						GameHelper.MoveTo (owner, owner.myTransform.forward + owner.getPosition (), Global.NormalMoveSpeed_Player * 0.333f, true);
					}
				} else {

					if (MathHelper.getSqrDistance (owner.getPosition (), owner.getOffenseDirection () == OffenseDirection.RIGHT ? Global.posBallIn_Right_Ground : Global.posBallIn_Left_Ground) < owner.shoot_target_sqr_distance) {

						GameHelper.MoveTo (owner, -owner.myTransform.forward + owner.getPosition (), Global.NormalMoveSpeed_Player * 0.25f, false);
					}
				}
			}
		}


		if (owner.shoot_is_dunk) {
		
			// While the ball is in its shoot state, a big dunker sinks 0.02 per step down to
			// -HeightOffest_Big. After that it rises back, but only while its right hand is more
			// than 0.2 below the rim height.
			if (owner.heightType == HeightType.BIG) {
			
				if (Instance<Ball>.instance.isInState (BallState_Shoot.getInstance ())) {
					if (owner.myTransform.position.y > -Global.HeightOffest_Big) {
					
						owner.myTransform.position = MathHelper.setOffestY (owner.getPosition (), -0.02f);
					}
				} else {
					if (owner.myTransform.position.y < Global.HeightOffest_Big) {
					
						if (owner.trans_RightHand.position.y < Global.posBallIn_Left_Basketry.y - 0.2f) {
							owner.myTransform.position = MathHelper.setOffestY (owner.getPosition (), 0.02f);
						}
					}
				}
			} else if (owner.heightType == HeightType.SMALL) {
			
				// Small players do the opposite, rising during the shot.
				if (Instance<Ball>.instance.isInState (BallState_Shoot.getInstance ())) {
					if (owner.myTransform.position.y < Global.HeightOffest_Small) {
					
						owner.myTransform.position = MathHelper.setOffestY (owner.getPosition (), 0.02f);
					}
				} else {
					if (owner.myTransform.position.y > -Global.HeightOffest_Small) {

						if (owner.trans_RightHand.position.y < Global.posBallIn_Left_Basketry.y - 0.2f) {
							owner.myTransform.position = MathHelper.setOffestY (owner.getPosition (), -0.02f);
						}
					}
				}
			}
		}

		RaycastHit _hit;

		if (owner.isRootMotion) {
		
			// The ray runs from the root bone toward the basket, both at height 1, and reaches 0.9
			// ahead. A player whose collider's parent it hits is moved toward the basket at normal
			// speed.
			if (Physics.Raycast (MathHelper.setY (owner.trans_RootBone.position, 1f), MathHelper.setY (owner.getOffenseBasketPos (), 1f) - MathHelper.setY (owner.trans_RootBone.position, 1f), out _hit, 0.9f)) {
			
				Player playerHit = _hit.transform.parent.GetComponent<Player> ();
			
				if (playerHit != null) {
				
					GameHelper.MoveTo (playerHit, owner.getOffenseBasketPos (), Global.NormalMoveSpeed_Player, false);
				}
			}
		}
	}

	public override void exit (Player owner)
	{

		base.exit (owner);

		owner.isRootMotion = false;

		if (owner.teamType == TeamType.COMPUTER) {
		
			if (owner.ojShadow != null) {
				owner.ojShadow.transform.localPosition = Vector3.zero ;
			}
		
			owner.StopCoroutine ("rootMotionCom");
		}

		// The position is taken from the root bone at ground level, so the distance covered by the
		// animation is kept after it ends.
		owner.setPositon (MathHelper.setY (owner.trans_RootBone.position, 0f));
		owner.LookAt (owner.getOffenseDirection () == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground);
		owner.setNormalAnimation ();
		owner.shoot_is_dunk = false;
		owner.shoot_is_layup = false;

		if (owner.teamType == TeamType.USER) {

			// User buttons unlock on exit except during a free throw. The tutorial check below can
			// lock them again.
			if (!Instance<Court>.instance.isInState (CourtStateFreeThrow.getInstance ())) {
				Instance<UIGame>.instance.isLockPauseBtn = false;
				Instance<UIGame>.instance.isLockPassBtn = false;
				Instance<UIGame>.instance.isLockShootBtn = false;
				Instance<UIGame>.instance.isLockJoystick = false;
			}
		}

		if (TutorialController.preTutorialType == TutorialType.Game_LayUp || TutorialController.preTutorialType == TutorialType.Game_Shoot) {

			Instance<UIGame>.instance.isLockPauseBtn = true;
			Instance<UIGame>.instance.isLockPassBtn = true;
			Instance<UIGame>.instance.isLockShootBtn = true;
			Instance<UIGame>.instance.isLockJoystick = true;
		}
	}

	/// <summary>
	/// For dunks, mirroring depends on court side: x &gt; 0 under LEFT offense or x &lt; 0 under
	/// RIGHT. Layups mirror on a 50% roll.
	/// </summary>
	private void checkIsMirror (Player owner, bool isDunk)
	{

		if (isDunk) {

			if ((owner.getOffenseDirection () == OffenseDirection.LEFT && owner.getPosition ().x > 0f)
				|| (owner.getOffenseDirection () == OffenseDirection.RIGHT && owner.getPosition ().x < 0f)) {

				owner.setMirrorAnimation ();
			}   	


		} else {

			if (Random.Range (0f, 100f) < 50f) {

				owner.setMirrorAnimation ();
			}
		}
	}

	/// <summary>
	/// A squared distance up to 1.21 means within 1.1 of the basket's ground point. There,
	/// percent_shoot_close decides between the close shot, mirrored by side, and the early shot.
	/// Neither path sets the dunk or layup flag.
	/// </summary>
	private void playAnimation_Shoot (Player owner)
	{

		float sqrDistance = Vector3.SqrMagnitude ((owner.getOffenseDirection () == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground) - owner.getPosition ());

		if (sqrDistance <= 1.21f) {

			if (MathHelper.isInPercent (owner.team.percent_shoot_close)) {

				if ((owner.getOffenseDirection () == OffenseDirection.LEFT && owner.getPosition ().x < 0f)
					|| (owner.getOffenseDirection () == OffenseDirection.RIGHT && owner.getPosition ().x > 0f)) {
				
					owner.setMirrorAnimation ();
				}
				owner.playAnimation (AnimationName.player_shoot_close, 1f, 0.5f);
				return;

			} else {

				owner.playAnimation (AnimationName.player_shoot_early, 1f, 0.5f);
				return;
			} 

		} else {

			owner.playAnimation (AnimationName.player_shoot_early, 1f, 0.5f);

			return;
		} 
	}

	private void playAnimation_Dunk (Player owner)
	{

		// This collects dunk types 0 to 7 that are both in range and owned by the player, then
		// picks one uniformly.
		List <DunkType> _list = new List<DunkType> ();

		for (int i = 0; i < 8; i++) {

			if (DSS.IsInDunkArea (owner, (DunkType)i) && owner.isHaveDunkType ((DunkType)i)) {

				_list.Add ((DunkType)i);
			}
		}

		DunkType _type = _list [Random.Range (0, _list.Count)];

		switch (_type) {

		case DunkType.NORMAL:

			owner.playAnimation (AnimationName.player_shoot_dunk, 0.8f, 0.5f);
			// Each move sets its own squared stop radius for fixedUpdate. For example, CROSSLEG's
			// 15.210001 is about 3.9 squared.
			owner.shoot_target_sqr_distance = 2.975625f;
			break;

		case DunkType.TWOHAND:

			owner.playAnimation (AnimationName.player_shoot_dunk_close_twohand, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 1.265625f;
			break;

		case DunkType.ONEHAND:

			owner.playAnimation (AnimationName.player_shoot_dunk_close_onehand, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 1.21f;
			break;

		case DunkType.CROSSLEG:

			owner.playAnimation (AnimationName.player_shoot_dunk_crossleg, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 15.210001f;
			break;

		case DunkType.TURNAROUND:

			owner.playAnimation (AnimationName.player_shoot_dunk_turnaround, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 11.730624f;
			break;

		case DunkType.BACK:

			owner.playAnimation (AnimationName.player_shoot_dunk_back, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 22.325624f;
			break;

		case DunkType.CROSSLEG2:

			owner.playAnimation (AnimationName.player_shoot_dunk_crossleg2, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 15.405624f;
			break;

		case DunkType.ONEHAND_FAR:

			owner.playAnimation (AnimationName.player_shoot_dunk_far_onehand, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 11.055625f;
			break;
		}

		owner.shoot_is_dunk = true;
	}

	private void playAnimation_Layup (Player owner)
	{

		List <LayupType> _list = new List<LayupType> ();

		for (int i = 0; i < 5; i++) {

			if (DSS.IsInLayupArea (owner, (LayupType)i) && owner.isHaveLayupType ((LayupType)i)) {

				_list.Add ((LayupType)i);
			}
		}

		// The layup type is picked uniformly from types 0 to 4 that are both in range and owned.
		LayupType _type = _list [Random.Range (0, _list.Count)];

		switch (_type) {

		case LayupType.NORMAL:

			owner.playAnimation (AnimationName.player_shoot_layup, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 24.01f;
			break;

		case LayupType.BACK:

			owner.playAnimation (AnimationName.player_shoot_layup_back, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 16f;
			break;

		case LayupType.EUROSTEP:

			owner.playAnimation (AnimationName.player_shoot_layup_eurostep, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 9f;
			break;

		case LayupType.TURNAROUND:

			owner.playAnimation (AnimationName.player_shoot_layup_turnaround, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 16f;
			break;

		case LayupType.THROW:

			owner.playAnimation (AnimationName.player_shoot_layup_throw, 0.8f, 0.5f);
			owner.shoot_target_sqr_distance = 30.25f;
			break;
		}

		// The far flag is set after the radius, and it makes fixedUpdate move forward or back.
		// With THROW at 30.25 (5.5 squared), a player 4 away gives 16, which is not far, so the
		// player backs off to 5.5.
		owner.shoot_layup_is_far = MathHelper.getSqrDistance (owner.getPosition (), owner.getOffenseDirection () == OffenseDirection.RIGHT ? Global.posBallIn_Right_Ground : Global.posBallIn_Left_Ground) > owner.shoot_target_sqr_distance;

		owner.shoot_is_layup = true;
	}
}
