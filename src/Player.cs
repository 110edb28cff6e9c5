using UnityEngine;
using System.Collections;

/// <summary>
/// One of the ten players: its action state machine (PlayerStateBehavior_*), its AI, its team data,
/// and what the states ask of it (facing, animation, ball in hand). The ten share the state
/// singletons, so every per-player value lives here.
/// </summary>
public class Player : MonoBehaviour
{
    public StateMachine<Player> stateMachine;
    public PlayerAI AI;
    public Team team;
    public TeamType teamType;
    public PlayerType playerType;
    public HeightType heightType;
    public int number;
    public Player paraPlayer;

    public Transform trans_LeftHand;
    public Transform trans_RightHand;
    public Transform trans_RootBone;
    public GameObject ojShadow;
    public Material material_Clothe;
    public Material material_Skin;
    public Material material_Num;

    public bool isMirror;
    public bool isRootMotion;
    public bool isUserRightHand;
    public bool isSingleCrossOver;
    public Vector3 pos_pre;
    public Vector3 bassline_targetPos;
    public Vector3 acceptbasslineball_targetPos;
    public int wait_frame;

    public bool block_is_foul;
    public bool block_is_success;
    public bool catch_is_normal_catch;
    public float defense_handup_time;
    public bool defense_is__will_handup;
    public bool defense_is_handuped;
    public bool dribblerun_is_charging;
    public bool rebound_is_success;
    public bool shoot_is_dunk;
    public bool shoot_is_layup;
    public bool shoot_layup_is_far;
    public float shoot_target_sqr_distance;
    public bool steal_is_success;
    public bool updownup_is_turnaround;

    public Transform myTransform;
    public Animation myAnimation;
    GameObject ojEffect;
    string clip;

    void Awake()
    {
        myTransform = transform;
        myAnimation = GetComponent<Animation>();
        stateMachine = new StateMachine<Player>(this);
        AI = new PlayerAI(this);
    }

    void Update()
    {
        stateMachine.update(Time.deltaTime);
        AI.stateMachine.update(Time.deltaTime);
    }

    void FixedUpdate()
    {
        // A ball dropped as a rebound while still parented to this hand is let go.
        if (Instance<Ball>.instance != null && Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) && isBallInHand())
        {
            getBallOutHand();
        }
        stateMachine.fixedUpdate();
        AI.stateMachine.fixedUpdate();
    }

    /// <summary>
    /// Moves the shadow with the root bone while a computer player's layup or dunk carries it.
    /// </summary>
    IEnumerator rootMotionCom()
    {
        while (true)
        {
            ojShadow.transform.position = MathHelper.setY(trans_RootBone.position, 0.01f);
            yield return null;
        }
    }

    public bool isInState(State<Player> state)
    {
        return stateMachine.isInState(state);
    }

    public void changeState(State<Player> state)
    {
        if (!isInState(state))
        {
            stateMachine.changeState(state);
        }
    }

    public void do_idle() { changeState(PlayerStateBehavior_Idle.getInstance()); }
    public void do_run() { changeState(PlayerStateBehavior_Run.getInstance()); }
    public void do_walk() { changeState(PlayerStateBehavior_Walk.getInstance()); }
    public void do_defense() { changeState(PlayerStateBehavior_Defense.getInstance()); }
    public void do_defense_back() { changeState(PlayerStateBehavior_Defense_Back.getInstance()); }
    public void do_dribble_run() { changeState(PlayerStateBehavior_Dribble_Run.getInstance()); }
    public void do_dribble_stay() { changeState(PlayerStateBehavior_Dribble_Stay.getInstance()); }
    public void do_pass() { changeState(PlayerStateBehavior_PassBall.getInstance()); }
    public void do_block() { changeState(PlayerStateBehavior_Block.getInstance()); }
    public void do_steal() { changeState(PlayerStateBehavior_Steal.getInstance()); }
    public void do_steal_grab() { changeState(PlayerStateBehavior_Steal_Grab.getInstance()); }
    public void do_rebound() { changeState(PlayerStateBehavior_Rebound.getInstance()); }
    public void do_tumble() { changeState(PlayerStateBehavior_Tumble.getInstance()); }
    public void do_jumpball() { changeState(PlayerStateBehavior_JumpBall.getInstance()); }
    public void do_opening() { changeState(PlayerStateBehavior_Opening.getInstance()); }
    public void do_freethrow() { changeState(PlayerStateBehavior_FreeThrow.getInstance()); }
    public void do_baseline() { changeState(PlayerStateBehavior_BaseLineThrow.getInstance()); }
    public void do_updownup() { changeState(PlayerStateBehavior_UpDownUp.getInstance()); }

    /// <summary>
    /// The shot starts the state (which hands the ball to Ball.OnShoot), then the court tells both
    /// teams.
    /// </summary>
    public void do_shoot()
    {
        changeState(PlayerStateBehavior_Shoot.getInstance());
        Instance<Court>.instance.OnShoot(this);
    }

    /// <summary>
    /// A pass or inbound reaching this player; a defender cutting it out is already grabbing it.
    /// </summary>
    public void OnCatchBall()
    {
        if (!isInState(PlayerStateBehavior_Steal_Grab.getInstance()))
        {
            changeState(PlayerStateBehavior_CatchBall.getInstance());
        }
    }

    //================================================================================

    public Vector3 getPosition()
    {
        return myTransform.position;
    }

    public void setPositon(Vector3 pos)
    {
        myTransform.position = pos;
    }

    public void setEulerAngles(Vector3 angles)
    {
        myTransform.eulerAngles = angles;
    }

    /// <summary>
    /// Turns to the point on the player's own level, so a player never tilts.
    /// </summary>
    public void LookAt(Vector3 pos)
    {
        myTransform.LookAt(MathHelper.setY(pos, myTransform.position.y));
    }

    /// <summary>
    /// Turns a fifth of the way towards the point each call.
    /// </summary>
    public void LookAtSmooth(Vector3 pos)
    {
        Vector3 dir = MathHelper.setY(pos - myTransform.position, 0).normalized;
        LookAt(myTransform.position + Vector3.Lerp(myTransform.forward, dir, 0.2f));
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Cross-fades into the clip over fade seconds; a negative fade plays it at once.
    /// </summary>
    public void playAnimation(string name, float speed, float fade)
    {
        clip = name;
        myAnimation[name].speed = speed;
        if (fade < 0)
        {
            myAnimation.Play(name);
        }
        else
        {
            myAnimation.CrossFade(name, fade);
        }
    }

    public bool IsPlayingAnimation()
    {
        return myAnimation.isPlaying;
    }

    public bool IsPlayingAnimation(string name)
    {
        return myAnimation.IsPlaying(name);
    }

    /// <summary>
    /// The last clip played is one that plays once (a shot, pass, catch...) and is still running.
    /// </summary>
    public bool IsPlayingAction()
    {
        return clip != null && IsPlayingAnimation(clip) && myAnimation[clip].wrapMode != WrapMode.Loop;
    }

    public void stopAnimation()
    {
        myAnimation.Stop();
    }

    /// <summary>
    /// Mirroring flips the model on x; UpDownUp reads a negative localScale.x as mirrored.
    /// </summary>
    public void setMirrorAnimation()
    {
        isMirror = true;
        myTransform.localScale = new Vector3(-1, 1, 1);
    }

    public void setNormalAnimation()
    {
        isMirror = false;
        myTransform.localScale = Vector3.one;
    }

    //================================================================================

    public bool isBallInHand()
    {
        Transform parent = Instance<Ball>.instance.myTransform.parent;
        return parent == trans_LeftHand || parent == trans_RightHand;
    }

    /// <summary>
    /// The ball goes to the right hand, or the left one while mirrored.
    /// </summary>
    public void getBallInHand()
    {
        Instance<Ball>.instance.getBallInHand(isMirror ? trans_LeftHand : trans_RightHand);
    }

    /// <summary>
    /// Animation event of the shot, pass and inbound clips: the ball leaves the hand.
    /// </summary>
    public void getBallOutHand()
    {
        // The team screen's preview keeps the ball in hand: only a match has a court to release it to.
        if (Instance<Court>.instance != null && isBallInHand())
        {
            Instance<Ball>.instance.getBallOutHand();
        }
    }

    //================================================================================

    public Team getParaTeam()
    {
        return paraPlayer.team;
    }

    public Vector3 getParaPlayerPositon()
    {
        return paraPlayer.getPosition();
    }

    public bool IsOffense()
    {
        return team.getIsOffense();
    }

    public OffenseDirection getOffenseDirection()
    {
        return team.offenseDirection;
    }

    public Vector3 getOffenseBasketPos()
    {
        return getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Basketry : Global.posBallIn_Right_Basketry;
    }

    /// <summary>
    /// Stands in the half this player attacks.
    /// </summary>
    public bool IsCrossHalfCourt()
    {
        return getOffenseDirection() == OffenseDirection.LEFT ? getPosition().z < 0 : getPosition().z > 0;
    }

    public bool IsTeamCrossHalfCourt()
    {
        return team.isCrossHalfCourt;
    }

    /// <summary>
    /// Nobody of the other team is nearer the basket this player attacks.
    /// </summary>
    public bool IsFastBreak()
    {
        Vector3 basket = MathHelper.setY(getOffenseBasketPos(), 0);
        for (int i = 0; i < 5; i++)
        {
            if (MathHelper.getSqrDistance_vec2(getParaTeam().getPlayer(i).getPosition(), basket) < MathHelper.getSqrDistance_vec2(getPosition(), basket))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The matched opponent is guarding this player from within 2 units.
    /// </summary>
    public bool IsBeingDefense()
    {
        return paraPlayer.isInState(PlayerStateBehavior_Defense.getInstance()) && MathHelper.getSqrDistance_vec2(getPosition(), paraPlayer.getPosition()) < 4;
    }

    //================================================================================

    /// <summary>
    /// The team's ratings at its level (GameHelper.getData: 0 speed, 1 shoot, 2 three, 3 pass,
    /// 4 steal, 5 block, 6 rebound, 7 physical); a user's player adds what his coach trained.
    /// </summary>
    public int getData(int index)
    {
        if (teamType == TeamType.USER)
        {
            return Instance<Court>.instance.teamUserData[index] + GameData.CoachAdd[(int)playerType, index];
        }
        return Instance<Court>.instance.teamComData[index];
    }

    /// <summary>
    /// On a 0..9 scale: the run state plays the fast run from 9 and scales its clip by it.
    /// </summary>
    public int getData_Speed() { return getData(0) / 10; }
    public int getData_Pass() { return getData(3); }
    public int getData_Steal() { return getData(4); }
    public int getData_Rebound() { return getData(6); }
    public int getData_Physical() { return getData(7); }

    /// <summary>
    /// Units per second: the normal speed at rating 60, a tenth more or less per 20 points.
    /// </summary>
    public float getMoveSpeed()
    {
        return Global.NormalMoveSpeed_Player * (0.7f + getData(0) * 0.005f);
    }

    public bool isHaveDunkType(DunkType type)
    {
        string[] clips = { AnimationName.player_shoot_dunk, AnimationName.player_shoot_dunk_close_twohand, AnimationName.player_shoot_dunk_close_onehand,
            AnimationName.player_shoot_dunk_crossleg, AnimationName.player_shoot_dunk_turnaround, AnimationName.player_shoot_dunk_back,
            AnimationName.player_shoot_dunk_crossleg2, AnimationName.player_shoot_dunk_far_onehand };
        return isHaveAction(clips[(int)type]);
    }

    public bool isHaveLayupType(LayupType type)
    {
        string[] clips = { AnimationName.player_shoot_layup, AnimationName.player_shoot_layup_back, AnimationName.player_shoot_layup_eurostep,
            AnimationName.player_shoot_layup_turnaround, AnimationName.player_shoot_layup_throw };
        return isHaveAction(clips[(int)type]);
    }

    /// <summary>
    /// The user's team has a move bought or unlocked in team management only; the plain dunk and
    /// layup, and every move of the computer, are always there.
    /// </summary>
    bool isHaveAction(string clip)
    {
        if (teamType == TeamType.USER)
        {
            for (int i = 0; i < GameData.IsUnlockAction.Length; i++)
            {
                if (GameHelper.getActionAnimationName(i) == clip)
                {
                    return GameData.IsUnlockAction[i];
                }
            }
        }
        return true;
    }

    //================================================================================

    public Material getMaterial_Clothe()
    {
        return material_Clothe;
    }

    public void setClothe(Texture texture, int index)
    {
        material_Clothe.mainTexture = texture;
    }

    public void setSkin(int index)
    {
        material_Skin.mainTexture = Resources.Load("Skin/skin" + index, typeof(Texture)) as Texture;
    }

    public void setNum(int num, int textureIndex)
    {
        number = num;
        material_Num.mainTexture = Resources.Load("Number/" + textureIndex, typeof(Texture)) as Texture;
    }

    public void setHair(Transform hair, Vector3 offset)
    {
        hair.parent = myTransform;
        hair.localPosition = offset;
    }

    /// <summary>
    /// The particles of the three special kits (ice, fire, light); not on low or middle phones.
    /// </summary>
    public void getEffect(bool isIce, bool isFire, bool isLight)
    {
        if (ojEffect != null)
        {
            Destroy(ojEffect);
        }
        if (MyScreen.phoneType == PhoneType.LOW || MyScreen.phoneType == PhoneType.MIDDLE || !(isIce || isFire || isLight))
        {
            return;
        }
        ojEffect = Instantiate(Resources.Load("Effect/partical_player_" + (isIce ? "ice" : isFire ? "fire" : "light"), typeof(GameObject))) as GameObject;
        ojEffect.transform.parent = myTransform;
        ojEffect.transform.localPosition = Vector3.zero;
    }
}
