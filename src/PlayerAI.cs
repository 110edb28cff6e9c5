/*
 * Runs each player's AI as a state machine of singleton states. PlayerAI holds the per-player
 * data: the pause timer, the target spot and the rebound flag. Its do_* methods switch state only
 * when the requested state differs from the current one. Each state reads the shared Ball, Court
 * and team instances and drives the player through the Player's own do_* actions. Play moves
 * through inbound (baseline, accept, after-baseline), offense (find position, catch, dribble),
 * defense (guard, help, steal, block, rebound) and loose-ball states. Nothing here resets
 * time_Stop on a state change, so a pause set in one state also holds in the next.
 */
using UnityEngine;

/// <summary>
/// A player's AI: a second state machine (the PlayerAIState_* below) that drives the player's
/// actions. Player creates it and runs it each fixed step after its own state.
/// </summary>
public class PlayerAI
{
    public Player player;
    /// <summary>
    /// Its timeInState is read by the dribble and help-defense states as their clocks, and the
    /// dribble state resets it to 0 after each decision.
    /// </summary>
    public StateMachine<PlayerAI> stateMachine;
    /// <summary>
    /// A pause the states count down before acting (a dribble move that beat this defender sets
    /// it).
    /// </summary>
    public float time_Stop;
    /// <summary>
    /// Set false on entering the rebound state and true the first time that state finds no ball to
    /// chase, so the idle-and-pause happens once per entry.
    /// </summary>
    public bool defense_rebound_is_toBall;
    /// <summary>
    /// Where the offense and after-inbound states are taking the player.
    /// </summary>
    public Vector3 targetPos;

    public PlayerAI(Player _player)
    {
        player = _player;
        stateMachine = new StateMachine<PlayerAI>(this);
    }

    public bool isInState(State<PlayerAI> state)
    {
        return stateMachine.isInState(state);
    }

    /// <summary>
    /// The guard means a do_* call repeated every step, as isToChaseBall can make, leaves the
    /// current state alone instead of handing the state machine the state it is already in.
    /// </summary>
    public void changeState(State<PlayerAI> state)
    {
        if (!isInState(state))
        {
            stateMachine.changeState(state);
        }
    }

    /// <summary>
    /// An action clip (shot, pass, catch, steal...) is still playing: the AI waits for it.
    /// </summary>
    public bool isBusy()
    {
        return player.IsPlayingAction();
    }

    /// <summary>
    /// The team's nearest player goes after a loose ball in play.
    /// </summary>
    public bool isToChaseBall()
    {
        // All three must hold: the ball is loose in its rebound state, the court is in play, and
        // this player is the one his team returns as closest to the ball, so one player per team
        // chases. A true result means the state has already been switched, and callers skip their
        // own work for this step.
        if (Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) && Instance<Court>.instance.isInState(CourtStatePlaying.getInstance())
            && player.team.getPlayer_ClosestToTarget(Instance<Ball>.instance.getPosition()) == player)
        {
            do_chase_ball();
            return true;
        }
        return false;
    }

    public void do_idle() { changeState(PlayerAIState_Idle.getInstance()); }
    public void do_jumpball() { changeState(PlayerAIState_JumpBall.getInstance()); }
    public void do_chase_ball() { changeState(PlayerAIState_ChaseBall.getInstance()); }
    public void do_tumble() { changeState(PlayerAIState_Tumble.getInstance()); }
    public void do_quarterend() { changeState(PlayerAIState_QuarterEnd.getInstance()); }
    public void do_baseline() { changeState(PlayerAIState_BaseLine.getInstance()); }
    /// <summary>
    /// The inbound's receiver is the controlled player, whom the others trail up the court.
    /// </summary>
    public void do_acceptbaselineball()
    {
        player.team.player_control = player;
        changeState(PlayerAIState_AcceptBaseLineBall.getInstance());
    }
    public void do_baseline_after() { changeState(PlayerAIState_AfterBaseLine.getInstance()); }
    public void do_offense_findpos() { changeState(PlayerAIState_Offense_FindPos.getInstance()); }
    public void do_offense_catch() { changeState(PlayerAIState_Offense_Catch.getInstance()); }
    public void do_offense_dribble() { changeState(PlayerAIState_Offense_Dribble.getInstance()); }
    public void do_defense_defense() { changeState(PlayerAIState_Defense_Defense.getInstance()); }
    public void do_defense_helpdefense() { changeState(PlayerAIState_Defense_HelpDefense.getInstance()); }
    public void do_defense_grabrebound() { changeState(PlayerAIState_Defense_GrabRebound.getInstance()); }
    public void do_defense_steal() { changeState(PlayerAIState_Defense_Steal.getInstance()); }
    public void do_defense_steal_grab() { changeState(PlayerAIState_Defense_Steal_Grab.getInstance()); }
    public void do_defense_block() { changeState(PlayerAIState_Defense_Block.getInstance()); }
}

public class PlayerAIState_Defense_Steal : State<PlayerAI>
{
    public static PlayerAIState_Defense_Steal instance;
    private PlayerAIState_Defense_Steal()
    {

    }
    public static PlayerAIState_Defense_Steal getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Defense_Steal();
        return instance;
    }

    /// <summary>
    /// The steal roll is made once, on entry, and stored on the player in steal_is_success, where
    /// fixedUpdate reads it again.
    /// </summary>
    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        int data_steal = owner.player.getData_Steal();
        // A computer defender gets +20 on his steal rating while his matched opponent is in the
        // up-down-up dribble move. For example, a rating of 60 rolls as 80.
        if (owner.player.paraPlayer.isInState(PlayerStateBehavior_UpDownUp.getInstance()) && owner.player.teamType == TeamType.COMPUTER)
        {
            data_steal += 20;
        }
        owner.player.steal_is_success = DSS.IsStealSuccess(owner.player, data_steal, false);
        owner.player.do_steal();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // Only a computer defender is moved on from here. A user's defender stays in this state
        // until other code calls a do_* on his AI.
        if (owner.player.teamType == TeamType.COMPUTER)
        {
            // Back in the Defense behaviour means the steal action is over, whatever its outcome.
            if (owner.player.isInState(PlayerStateBehavior_Defense.getInstance()))
            {
                owner.do_defense_defense();
                return;
            }

            // A failed steal whose animation has ended returns the player to guarding first.
            // DSS.IsStealFoul then decides whether it was a foul; if so, the event is shown and
            // Court.do_foul is called with this player's team.
            if (owner.player.steal_is_success == false && owner.player.IsPlayingAnimation() == false)
            {
                owner.do_defense_defense();

                if (DSS.IsStealFoul(owner.player.paraPlayer, owner.player))
                {
                    Instance<UIGame>.instance.show_event(owner.player.teamType == TeamType.USER, owner.player.number, "Illegal Defense");
                    Instance<Court>.instance.do_foul(FoulType.STEAL, owner.player.teamType);
                }
            }
        }
    }
}

public class PlayerAIState_Defense_Steal_Grab : State<PlayerAI>
{
    public static PlayerAIState_Defense_Steal_Grab instance;
    private PlayerAIState_Defense_Steal_Grab()
    {

    }
    public static PlayerAIState_Defense_Steal_Grab getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Defense_Steal_Grab();
        return instance;
    }

    /// <summary>
    /// There is no fixedUpdate, so the player stays here until other code switches his AI.
    /// </summary>
    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        owner.player.do_steal_grab();
    }
}

public class PlayerAIState_Defense_Block : State<PlayerAI>
{
    public static PlayerAIState_Defense_Block instance;
    private PlayerAIState_Defense_Block()
    {

    }
    public static PlayerAIState_Defense_Block getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Defense_Block();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        owner.player.do_block();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // Once the block action has ended and the player is back in the Defense behaviour, he goes
        // for the rebound rather than back to his man.
        if (owner.player.isInState(PlayerStateBehavior_Defense.getInstance()))
            owner.do_defense_grabrebound();
    }
}

public class PlayerAIState_Defense_GrabRebound : State<PlayerAI>
{
    public static PlayerAIState_Defense_GrabRebound instance;

    /// <summary>
    /// Ground point under the basket. It is a field of the shared singleton, so it holds the value
    /// set by the latest player to enter this state.
    /// </summary>
    Vector3 pos;

    private PlayerAIState_Defense_GrabRebound()
    { }
    public static PlayerAIState_Defense_GrabRebound getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Defense_GrabRebound();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        // The player's offense direction picks the right or left basket's ground point.
        if (owner.player.getOffenseDirection() == OffenseDirection.RIGHT)
            pos = Global.posBallIn_Right_Ground;
        else
            pos = Global.posBallIn_Left_Ground;

        owner.defense_rebound_is_toBall = false;
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // A pause holds the player still, whether it was set below or carried in from another
        // state.
        if (owner.time_Stop > 0)
        {
            owner.time_Stop -= Time.fixedDeltaTime;
            return;
        }

        // Holding the ball in Dribble_Stay reports the rebound to the court every step; the AI
        // state itself is left for other code to change.
        if (owner.player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()))
        {
            Instance<Court>.instance.OnGrabedRebound(owner.player);
        }
        else if (owner.player.paraPlayer.IsOffense())
        {
            owner.do_defense_defense();
            return;
        }
        else if (owner.player.isInState(PlayerStateBehavior_Rebound.getInstance())) { }
        else if (Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) && Instance<Ball>.instance.isGetBall(owner.player.getPosition()))
        {
            // When the ball is within reach, a height above 2.5 makes the player jump for it, and
            // a height below 1.8 grabs it and adds one to the team's rebound count. Between 1.8
            // and 2.5 nothing happens this step, and the player waits for the ball to drop.
            if (Instance<Ball>.instance.getPosition().y > 2.5f)
            {
                owner.player.do_rebound();
            }
            else if (Instance<Ball>.instance.getPosition().y < 1.8f)
            {
                Instance<Court>.instance.OnGrabedRebound(owner.player);
                if (owner.player.teamType == TeamType.USER)
                    Instance<Court>.instance.count_PauseData_User[(int)PauseDataType.REBOUNDS]++;
                else
                    Instance<Court>.instance.count_PauseData_Com[(int)PauseDataType.REBOUNDS]++;
            }
        }
        else if (Vector3.SqrMagnitude(pos - MathHelper.setY(Instance<Ball>.instance.getPosition(), 0)) < Vector3.SqrMagnitude(pos - owner.player.getPosition()))
        {
            GameHelper.MoveTo(owner.player, MathHelper.setY(Instance<Ball>.instance.getPosition(), 0), owner.player.getMoveSpeed());
            owner.player.do_run();
        }
        else if (Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()))
        {
            GameHelper.MoveTo(owner.player, MathHelper.setY(Instance<Ball>.instance.getPosition(), 0), owner.player.getMoveSpeed());
            owner.player.do_run();
        }
        else
        {
            // With no loose ball, the first such step idles and sets a 0.5 s pause; after that the
            // player only keeps facing the basket.
            if (owner.defense_rebound_is_toBall == false)
            {
                owner.defense_rebound_is_toBall = true;
                owner.player.do_idle();
                owner.time_Stop = 0.5f;
            }
            owner.player.LookAt(pos);
        }
    }
}

public class PlayerAIState_Idle : State<PlayerAI>
{
    public static PlayerAIState_Idle instance;
    private PlayerAIState_Idle()
    {

    }
    public static PlayerAIState_Idle getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Idle();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        owner.player.do_idle();
    }
}

public class PlayerAIState_JumpBall : State<PlayerAI>
{
    public static PlayerAIState_JumpBall instance;
    private PlayerAIState_JumpBall()
    {

    }
    public static PlayerAIState_JumpBall getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_JumpBall();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        owner.player.do_jumpball();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // Waits until the jump animation has ended and the ball is no longer flagged isJumpBalled.
        // In an unfinished tutorial other than Game_RealGame the player then idles instead of
        // chasing.
        if (owner.player.IsPlayingAnimation() == false && Instance<Ball>.instance.isJumpBalled == false)
        {
            if (GameData.IsFinishTutorial == false && TutorialController.preTutorialType != TutorialType.Game_RealGame)
                owner.do_idle();
            else
                owner.do_chase_ball();
        }
    }
}

public class PlayerAIState_Tumble : State<PlayerAI>
{
    public static PlayerAIState_Tumble instance;
    private PlayerAIState_Tumble()
    {

    }
    public static PlayerAIState_Tumble getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Tumble();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        owner.player.do_tumble();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // Once the tumble has played out to Idle, the player's side decides what comes next:
        // defense when not on offense, finding a position when on offense.
        if (owner.player.isInState(PlayerStateBehavior_Idle.getInstance()))
        {
            if (!owner.player.IsOffense())
                owner.do_defense_defense();
            else if (owner.player.IsOffense())
                owner.do_offense_findpos();
        }
    }
}

public class PlayerAIState_BaseLine : State<PlayerAI>
{
    public static PlayerAIState_BaseLine instance;
    private PlayerAIState_BaseLine()
    {

    }
    public static PlayerAIState_BaseLine getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_BaseLine();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        // Clears the charge flag, which the dribble state sets each step from the defender's
        // Defense_Back behaviour.
        owner.player.dribblerun_is_charging = false;
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // The thrower first fetches the ball while it lies idle or loose. Once getSqrDistance_vec2
        // to its ground point is under 1.2 (about 1.1 units), he starts the dribble run.
        if (Instance<Ball>.instance.isInState(BallState_Idle.getInstance()) || Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()))
        {
            GameHelper.MoveTo(owner.player, MathHelper.setY(Instance<Ball>.instance.getPosition(), 0), owner.player.getMoveSpeed());
            owner.player.do_run();
            if (MathHelper.getSqrDistance_vec2(owner.player.getPosition(), MathHelper.setY(Instance<Ball>.instance.getPosition(), 0)) < 1.2f)
            {
                owner.player.do_dribble_run();
            }
        }
        else if (Instance<Ball>.instance.isInState(BallState_Dribble_Run.getInstance()))
        {
            // With the ball, the player dribbles to bassline_targetPos. Within squared distance 4,
            // MoveTo is called with false; farther out, its default is used.
            if (MathHelper.getSqrDistance(owner.player.getPosition(), owner.player.bassline_targetPos) < 4)
            {
                if (GameHelper.MoveTo(owner.player, owner.player.bassline_targetPos, owner.player.getMoveSpeed(), false))
                {
                    // On arrival the player stops and faces the closest teammate, and do_baseline
                    // is scheduled 1 s later through Unity's Invoke. The IsInvoking check keeps
                    // that to one pending call, although MoveTo keeps returning true every step.
                    if (owner.player.IsInvoking("do_baseline") == false)
                    {
                        owner.player.do_dribble_stay();
                        owner.player.LookAtSmooth(owner.player.team.getPlayer_ClosestTeammate(owner.player).getPosition());
                        owner.player.Invoke("do_baseline", 1);
                    }
                }
                owner.player.LookAtSmooth(owner.player.team.getPlayer_ClosestTeammate(owner.player).getPosition());
            }
            else
            {
                if (GameHelper.MoveTo(owner.player, owner.player.bassline_targetPos, owner.player.getMoveSpeed()))
                {
                    if (owner.player.IsInvoking("do_baseline") == false)
                    {
                        owner.player.do_dribble_stay();
                        owner.player.LookAtSmooth(owner.player.team.getPlayer_ClosestTeammate(owner.player).getPosition());
                        owner.player.Invoke("do_baseline", 1);
                    }
                }
            }
        }
    }
}

public class PlayerAIState_AcceptBaseLineBall : State<PlayerAI>
{
    public static PlayerAIState_AcceptBaseLineBall instance;
    private PlayerAIState_AcceptBaseLineBall()
    {

    }
    public static PlayerAIState_AcceptBaseLineBall getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_AcceptBaseLineBall();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        // In an unfinished tutorial other than Game_RealGame, a computer receiver redraws his spot
        // until it is at squared distance 2 or more from the para team's ball carrier.
        if (GameData.IsFinishTutorial == false && owner.player.teamType == TeamType.COMPUTER && TutorialController.preTutorialType != TutorialType.Game_RealGame)
            while (MathHelper.getSqrDistance(owner.player.acceptbasslineball_targetPos, owner.player.getParaTeam().getPlayer_ControlBall().getPosition()) < 2)
                owner.player.acceptbasslineball_targetPos = owner.player.team.getAccetpBaseLineBallPos(Global.posBaseLineRight);
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // While a catch is playing, the catch action moves the player. Otherwise he runs to his
        // spot and then idles there, facing the ball.
        if (owner.player.isInState(PlayerStateBehavior_CatchBall.getInstance())) { }
        else if (MathHelper.getSqrDistance(owner.player.getPosition(), owner.player.acceptbasslineball_targetPos) < 4)
        {
            if (GameHelper.MoveTo(owner.player, owner.player.acceptbasslineball_targetPos, owner.player.getMoveSpeed(), false))
            {
                owner.player.do_idle();
                owner.player.LookAtSmooth(MathHelper.setOffestY(Instance<Ball>.instance.getPosition(), 0));
            }
            else
            {
                owner.player.do_run();
            }

            owner.player.LookAtSmooth(MathHelper.setOffestY(Instance<Ball>.instance.getPosition(), 0));
        }
        else
        {
            if (GameHelper.MoveTo(owner.player, owner.player.acceptbasslineball_targetPos, owner.player.getMoveSpeed()))
            {
                owner.player.do_idle();
                owner.player.LookAtSmooth(MathHelper.setOffestY(Instance<Ball>.instance.getPosition(), 0));
            }
            else owner.player.do_run();
        }
    }
}

public class PlayerAIState_AfterBaseLine : State<PlayerAI>
{
    public static PlayerAIState_AfterBaseLine instance;
    private PlayerAIState_AfterBaseLine()
    {

    }
    public static PlayerAIState_AfterBaseLine getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_AfterBaseLine();
        return instance;
    }


    public override void enter(PlayerAI owner)
    {
        base.enter(owner);

        // A spot is drawn first. If the team is already past half court, the player goes straight
        // to finding a position.
        getTargetPos(owner);

        if (owner.player.IsTeamCrossHalfCourt())
        {
            owner.do_offense_findpos();
        }

    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // Until the team crosses half court, each teammate trails the handler. When a spot is
        // reached, a z gap under 1 or over 5 means the handler has moved away, so a new spot is
        // drawn; otherwise the player waits, facing the handler.
        if (owner.player.IsTeamCrossHalfCourt() == false)
        {
            if (MathHelper.getSqrDistance(owner.player.getPosition(), owner.targetPos) < 4)
            {
                if (GameHelper.MoveTo(owner.player, owner.targetPos, owner.player.getMoveSpeed(), false))
                {
                    if (Mathf.Abs(owner.player.getPosition().z - (getTargetPlayer(owner).getPosition().z)) < 1 || Mathf.Abs(owner.player.getPosition().z - (getTargetPlayer(owner).getPosition().z)) > 5)
                    {
                        getTargetPos(owner);
                    }
                    else
                    {
                        owner.player.do_idle();
                        owner.player.LookAtSmooth(getTargetPlayer(owner).getPosition());
                    }
                }
                else
                {
                    owner.player.do_run();
                }

                owner.player.LookAtSmooth(getTargetPlayer(owner).getPosition());
            }
            else
            {
                if (GameHelper.MoveTo(owner.player, owner.targetPos, owner.player.getMoveSpeed()))
                {
                    if (Mathf.Abs(owner.player.getPosition().z - (getTargetPlayer(owner).getPosition().z)) < 1 || Mathf.Abs(owner.player.getPosition().z - (getTargetPlayer(owner).getPosition().z)) > 5)
                    {
                        getTargetPos(owner);
                    }
                    else
                    {
                        owner.player.do_idle();
                        owner.player.LookAt(getTargetPlayer(owner).getPosition());
                    }
                }
                else
                {
                    owner.player.do_run();
                }
            }
        }
        else
        {
            owner.do_offense_findpos();
        }
    }

    void getTargetPos(PlayerAI owner)
    {
        // The x coordinate is drawn across the court's rectCourt.height span. The z coordinate
        // trails the handler by 3 or 4 units, because the int overload of Random.Range excludes 5.
        // It subtracts when attacking right and adds when attacking left; for example, a handler
        // at z = 10 attacking right gives z = 7 or 6.
        if (owner.player.getOffenseDirection() == OffenseDirection.RIGHT)
            owner.targetPos = new Vector3(Random.Range(-Global.rectCourt.height * 0.5f, Global.rectCourt.height * 0.5f), 0, getTargetPlayer(owner).getPosition().z - Random.Range(3, 5));
        else
            owner.targetPos = new Vector3(Random.Range(-Global.rectCourt.height * 0.5f, Global.rectCourt.height * 0.5f), 0, getTargetPlayer(owner).getPosition().z + Random.Range(3, 5));
    }

    Player getTargetPlayer(PlayerAI owner)
    {
        // The computer side falls back to playerPG while nobody on the team has the ball. The user
        // side always uses the team's ball carrier.
        if (owner.player.teamType == TeamType.COMPUTER)
        {
            if (owner.player.team.IsAnyOneControlBall() == false)
                return owner.player.team.playerPG;
            else
                return owner.player.team.getPlayer_ControlBall();
        }
        else
        {
            return owner.player.team.getPlayer_ControlBall();
        }
    }
}

public class PlayerAIState_ChaseBall : State<PlayerAI>
{
    public static PlayerAIState_ChaseBall instance;
    private PlayerAIState_ChaseBall()
    {
    }
    public static PlayerAIState_ChaseBall getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_ChaseBall();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        owner.player.do_run();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // This is the same ladder as the rebound state, without the pause or the rebound count. A
        // ball within reach is jumped for above 2.5, and grabbed at any height up to 2.5.
        if (owner.player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()))
        {
            Instance<Court>.instance.OnGrabedRebound(owner.player);
        }
        else if (owner.player.paraPlayer.IsOffense())
        {
            owner.do_defense_defense();
            return;
        }
        else if (owner.player.isInState(PlayerStateBehavior_Rebound.getInstance())) { }
        else if (Instance<Ball>.instance.isInState(BallState_Rebound.getInstance()) && Instance<Ball>.instance.isGetBall(owner.player.getPosition()))
        {
            if (Instance<Ball>.instance.getPosition().y > 2.5f)
            {
                owner.player.do_rebound();
            }
            else
            {
                Instance<Court>.instance.OnGrabedRebound(owner.player);
            }
        }
        else
        {
            GameHelper.MoveTo(owner.player, MathHelper.setY(Instance<Ball>.instance.getPosition(), 0), owner.player.getMoveSpeed());
            owner.player.do_run();
        }
    }
}

public class PlayerAIState_QuarterEnd : State<PlayerAI>
{
    public static PlayerAIState_QuarterEnd instance;
    private PlayerAIState_QuarterEnd()
    {

    }
    public static PlayerAIState_QuarterEnd getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_QuarterEnd();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        // bassline_targetPos is reused as the walk target. The spot is indexed by playerType in
        // the quarter-end table for the player's offense side.
        owner.player.bassline_targetPos = owner.player.getOffenseDirection() == OffenseDirection.RIGHT ? Global.posQuarterEnd_Right[(int)owner.player.playerType] : Global.posQuarterEnd_Left[(int)owner.player.playerType];

        owner.player.do_walk();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);
        // The player walks at NormalWalkSpeed_Player. On arrival, the Idle check makes the facing
        // and the hand animation happen once instead of every step.
        if (GameHelper.MoveTo(owner.player, owner.player.bassline_targetPos, Global.NormalWalkSpeed_Player))
        {
            if (owner.player.isInState(PlayerStateBehavior_Idle.getInstance()) == false)
            {
                owner.player.LookAt(owner.player.getOffenseDirection() == OffenseDirection.RIGHT ? Global.posQuarterEndLook_Right : Global.posQuarterEndLook_Left);
                owner.player.do_idle();
                owner.player.playAnimation(AnimationName.player_idle_hand, 1, .8f);
            }
        }
        else
        {
            owner.player.do_walk();
        }
    }
}

/// <summary>
/// Offense without the ball: runs to a spot in front of the basket the team attacks, waits there 1
/// to 3 s facing the ball, then picks another. A player who ends up with the ball starts dribbling.
/// </summary>
public class PlayerAIState_Offense_FindPos : State<PlayerAI>
{
    public static PlayerAIState_Offense_FindPos instance;
    private PlayerAIState_Offense_FindPos()
    {

    }
    public static PlayerAIState_Offense_FindPos getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Offense_FindPos();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        getTargetPos(owner);
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);

        // Holding the ball comes first and switches to dribbling. Next, a busy player, one
        // catching, or one sent after a loose ball skips the step; isToChaseBall switches state
        // itself. Then comes the pause, then movement.
        if (owner.player.isBallInHand())
        {
            owner.do_offense_dribble();
        }
        else if (owner.isBusy() || owner.player.isInState(PlayerStateBehavior_CatchBall.getInstance()) || owner.isToChaseBall()) { }
        else if (owner.time_Stop > 0)
        {
            owner.time_Stop -= Time.fixedDeltaTime;
            owner.player.LookAtSmooth(Instance<Ball>.instance.getPosition());
        }
        else if (GameHelper.MoveTo(owner.player, owner.targetPos, owner.player.getMoveSpeed()))
        {
            owner.player.do_idle();
            // The next spot is drawn now, so the player heads to it as soon as the 1 to 3 s pause
            // runs out.
            owner.time_Stop = Random.Range(1f, 3f);
            getTargetPos(owner);
        }
        else
        {
            owner.player.do_run();
        }
    }

    /// <summary>
    /// 2 to 7 units from the ground under the basket, within 75 degrees either side of the line
    /// to half court.
    /// </summary>
    void getTargetPos(PlayerAI owner)
    {
        Vector3 basket = owner.player.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground;
        // The range ±1.3 rad is about ±75°. Cos drives the z offset, and -Sign(basket.z) points it
        // away from the basket. With angle 0 and distance 4, the spot lies 4 units straight out
        // from the basket along z.
        float angle = Random.Range(-1.3f, 1.3f);
        float distance = Random.Range(2f, 7f);
        owner.targetPos = basket + new Vector3(Mathf.Sin(angle) * distance, 0, -Mathf.Sign(basket.z) * Mathf.Cos(angle) * distance);
    }
}

/// <summary>
/// A computer player a pass is coming to; the catch action does the rest and hands over to the
/// dribble state.
/// </summary>
public class PlayerAIState_Offense_Catch : State<PlayerAI>
{
    public static PlayerAIState_Offense_Catch instance;
    private PlayerAIState_Offense_Catch()
    {

    }
    public static PlayerAIState_Offense_Catch getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Offense_Catch();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        // The receiver becomes the team's controlled player. There is no fixedUpdate here.
        owner.player.team.player_control = owner.player;
    }
}

/// <summary>
/// The ball carrier: drives at the basket and, once a second past half court, chooses to shoot
/// (open and in range), pass, or beat his man with a dribble move. An open layup or dunk, or a
/// shot clock under 2 s, is shot at once. The user's carrier is left to the user unless the team
/// is all AI; without the ball the player goes back to offense or to the rebound.
/// </summary>
public class PlayerAIState_Offense_Dribble : State<PlayerAI>
{
    public static PlayerAIState_Offense_Dribble instance;
    private PlayerAIState_Offense_Dribble()
    {

    }
    public static PlayerAIState_Offense_Dribble getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Offense_Dribble();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        owner.player.team.player_control = owner.player;
        getTargetPos(owner);
        // A catch in progress goes to the dribble by itself.
        if (!owner.player.isInState(PlayerStateBehavior_CatchBall.getInstance()))
            owner.player.do_dribble_stay();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);
        Player player = owner.player;

        // A pause, for example one carried in from another state, freezes every decision.
        if (owner.time_Stop > 0)
        {
            owner.time_Stop -= Time.fixedDeltaTime;
            return;
        }
        // Without the ball, once no action or catch is playing, the player returns to offense if
        // his side still attacks and goes for the rebound otherwise.
        if (player.isBallInHand() == false)
        {
            if (owner.isBusy() == false && player.isInState(PlayerStateBehavior_CatchBall.getInstance()) == false)
            {
                if (player.IsOffense())
                    owner.do_offense_findpos();
                else
                    owner.do_defense_grabrebound();
            }
            return;
        }
        // Holding the ball in any other behaviour, for example just after a catch, the player
        // waits for its animation to end and then settles into Dribble_Stay.
        if (player.isInState(PlayerStateBehavior_Dribble_Stay.getInstance()) == false && player.isInState(PlayerStateBehavior_Dribble_Run.getInstance()) == false)
        {
            if (player.IsPlayingAnimation() == false)
                player.do_dribble_stay();
            return;
        }
        // No decisions are made while the court is not in its Playing state.
        if ((player.teamType == TeamType.USER && Instance<Court>.instance.teamUser.isAllAI == false) || Instance<Court>.instance.isInState(CourtStatePlaying.getInstance()) == false)
            return;

        // Each step this copies whether the matched defender is in the Defense_Back behaviour.
        player.dribblerun_is_charging = player.paraPlayer.isInState(PlayerStateBehavior_Defense_Back.getInstance());
        // && binds tighter than ||, so a shot clock under 2 shoots whether guarded or not. A dunk
        // or layup needs the player to be unguarded.
        if (player.team.time_offense < 2 || (DSS.IsCanDunk(player) || DSS.IsCanLayUp(player)) && player.IsBeingDefense() == false)
        {
            player.do_shoot();
            return;
        }
        // Once timeInState passes 1 s it is reset and a decision is rolled past half court. Within
        // squared distance 56 (about 7.5 units) of the basket, he shoots on 50%, or 20% when
        // guarded. Failing that, he passes on 30%. Failing that, a guarded player tries the
        // up-down-up move on 30%. If no option is taken, a new spot is drawn.
        if (owner.stateMachine.timeInState > 1)
        {
            owner.stateMachine.timeInState = 0;
            if (player.IsTeamCrossHalfCourt())
            {
                if (MathHelper.getSqrDistance_vec2(player.getPosition(), player.getOffenseBasketPos()) < 56 && MathHelper.isInPercent(player.IsBeingDefense() ? 20 : 50))
                {
                    player.do_shoot();
                    return;
                }
                if (MathHelper.isInPercent(30))
                {
                    player.do_pass();
                    return;
                }
                if (player.IsBeingDefense() && MathHelper.isInPercent(30))
                {
                    player.do_updownup();
                    return;
                }
            }
            getTargetPos(owner);
        }
        // At the spot the player dribbles in place; otherwise he dribble-runs toward it.
        if (GameHelper.MoveTo(player, owner.targetPos, player.getMoveSpeed()))
            player.do_dribble_stay();
        else
            player.do_dribble_run();
    }

    /// <summary>
    /// 1 to 4 units in front of the basket, up to 3 either side.
    /// </summary>
    void getTargetPos(PlayerAI owner)
    {
        Vector3 basket = owner.player.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground;
        owner.targetPos = basket + new Vector3(Random.Range(-3f, 3f), 0, -Mathf.Sign(basket.z) * Random.Range(1f, 4f));
    }
}

/// <summary>
/// Guarding the matched opponent: 2 units goal-side of him, 1.2 when he has the ball. In play a
/// computer defender reaches for the ball of a close carrier now and then, a defender cuts out a
/// pass to his man when the pass roll (Ball.isWillStealGrab) allows, and one in a driver's path
/// may set himself to take the charge.
/// </summary>
public class PlayerAIState_Defense_Defense : State<PlayerAI>
{
    public static PlayerAIState_Defense_Defense instance;
    private PlayerAIState_Defense_Defense()
    {

    }
    public static PlayerAIState_Defense_Defense getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Defense_Defense();
        return instance;
    }

    public override void enter(PlayerAI owner)
    {
        base.enter(owner);
        if (owner.isBusy() == false)
            owner.player.do_defense();
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);
        Player player = owner.player;
        Player man = player.paraPlayer;
        Ball ball = Instance<Ball>.instance;

        // The 1.5 s pause set after taking Defense_Back below is counted down here.
        if (owner.time_Stop > 0)
        {
            owner.time_Stop -= Time.fixedDeltaTime;
            return;
        }
        // A playing action, or a switch to chasing the loose ball, skips guarding for this step.
        if (owner.isBusy() || owner.isToChaseBall())
            return;

        if (Instance<Court>.instance.isInState(CourtStatePlaying.getInstance()))
        {
            // Needs a ball in flight to his man, already rolled as stealable and not yet claimed,
            // within squared distance 4 of the defender. Because the pass is claimed only while
            // isStealGrab is false, setting it here keeps any other defender from claiming the
            // same pass.
            if (ball.isInState(BallState_Pass.getInstance()) && ball.pass_player_catch_ball == man && ball.isWillStealGrab && ball.isStealGrab == false
                && MathHelper.getSqrDistance_vec2(ball.getPosition(), player.getPosition()) < 4)
            {
                // The ball now flies to the defender and is not counted as a completed pass.
                ball.isStealGrab = true;
                ball.isCatchedPass = true;
                ball.pass_player_catch_ball = player;
                owner.do_defense_steal_grab();
                return;
            }
            // Against a carrier within squared distance 2, a computer defender tries a steal on a
            // 1-in-150 roll each fixed step; the int overload excludes 150. Against a
            // dribble-running carrier within squared distance 1, any defender has a 1-in-10 roll
            // to set himself in Defense_Back and pause for 1.5 s.
            if (man.isBallInHand() && MathHelper.getSqrDistance_vec2(man.getPosition(), player.getPosition()) < 2)
            {
                if (player.teamType == TeamType.COMPUTER && Random.Range(0, 150) == 0)
                {
                    owner.do_defense_steal();
                    return;
                }
                if (man.isInState(PlayerStateBehavior_Dribble_Run.getInstance()) && MathHelper.getSqrDistance_vec2(man.getPosition(), player.getPosition()) < 1 && Random.Range(0, 10) == 0)
                {
                    player.do_defense_back();
                    owner.time_Stop = 1.5f;
                    return;
                }
            }
        }

        // The target lies on the line from the man toward the basket he attacks, 1.2 units from
        // him with the ball and 2 without. For example, a man at z = 0 facing a basket at z = 10
        // gives target z = 2, or 1.2 with the ball.
        Vector3 basket = man.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground;
        Vector3 target = man.getPosition() + MathHelper.setY(basket - man.getPosition(), 0).normalized * (man.isBallInHand() ? 1.2f : 2f);
        // Beyond squared distance 9 (3 units) the defender runs to the target; closer in, he
        // shuffles there in the defense stance.
        if (MathHelper.getSqrDistance_vec2(player.getPosition(), target) > 9)
        {
            GameHelper.MoveTo(player, target, player.getMoveSpeed());
            player.do_run();
        }
        else
        {
            GameHelper.MoveTo(player, target, player.getMoveSpeed(), false);
            player.do_defense();
        }
    }
}

/// <summary>
/// Help defense: steps in goal-side of the other team's unguarded carrier, for up to 3 s or until
/// nobody carries the ball, then back to the own man.
/// </summary>
public class PlayerAIState_Defense_HelpDefense : State<PlayerAI>
{
    public static PlayerAIState_Defense_HelpDefense instance;
    private PlayerAIState_Defense_HelpDefense()
    {

    }
    public static PlayerAIState_Defense_HelpDefense getInstance()
    {
        if (instance == null)
            instance = new PlayerAIState_Defense_HelpDefense();
        return instance;
    }

    public override void fixedUpdate(PlayerAI owner)
    {
        base.fixedUpdate(owner);
        Player player = owner.player;

        if (owner.time_Stop > 0)
        {
            owner.time_Stop -= Time.fixedDeltaTime;
            return;
        }
        if (owner.isBusy())
            return;
        if (player.getParaTeam().IsAnyOneControlBall() == false || owner.stateMachine.timeInState > 3)
        {
            owner.do_defense_defense();
            return;
        }

        // Uses the same goal-side offset as guarding a carrier, 1.2 units toward the carrier's
        // basket. On arrival the player takes the stance; otherwise he runs.
        Player carrier = player.getParaTeam().getPlayer_ControlBall();
        Vector3 basket = carrier.getOffenseDirection() == OffenseDirection.LEFT ? Global.posBallIn_Left_Ground : Global.posBallIn_Right_Ground;
        if (GameHelper.MoveTo(player, carrier.getPosition() + MathHelper.setY(basket - carrier.getPosition(), 0).normalized * 1.2f, player.getMoveSpeed()))
        {
            player.do_defense();
        }
        else
        {
            player.do_run();
        }
    }
}
