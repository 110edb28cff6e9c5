using UnityEngine;

/// <summary>
/// Runs the guided first play: each do_tutorial step shows its hint and becomes preTutorialType.
/// A step runs only when it is the current one or the one after it in the tutorial's order, so the
/// states may call it on every catch or dribble. The card step, where a restart after the real
/// game picks up, runs from any step; the welcome runs again from a guided step left from the
/// match's pause (any before the lay-up, whose match ends on its own).
/// </summary>
public class TutorialController : MonoBehaviour
{
    public static TutorialType preTutorialType;
    /// <summary>
    /// Set by team management once the card tutorial is done; the main menu then shows the last step.
    /// </summary>
    public static bool willShowEnd;

    static readonly TutorialType[] order = { TutorialType.Main_Welcome, TutorialType.Game_JumpBall, TutorialType.Game_Move, TutorialType.Game_Pass,
        TutorialType.Game_Shoot, TutorialType.Game_Steal, TutorialType.Game_LayUp, TutorialType.Game_RealGame, TutorialType.Main_GetCard, TutorialType.Main_League };

    float timeMoving;

    /// <summary>
    /// Does nothing once the tutorial is finished.
    /// </summary>
    public void do_tutorial(TutorialType type)
    {
        int step = System.Array.IndexOf(order, type) - System.Array.IndexOf(order, preTutorialType);
        // Any dribbler's run calls the lay-up step: it is the user's, after his steal.
        if (GameData.IsFinishTutorial || (step < 0 || step > 1) && type != TutorialType.Main_GetCard
            && (type != TutorialType.Main_Welcome || step <= -System.Array.IndexOf(order, TutorialType.Game_LayUp))
            || type == TutorialType.Game_LayUp && !Instance<Court>.instance.teamUser.IsAnyOneControlBall())
        {
            return;
        }
        preTutorialType = type;
        UIGame ui = Instance<UIGame>.instance;
        switch (type)
        {
            case TutorialType.Main_Welcome:
                showDialog("WELCOME", "Welcome to the court! Let's learn the basics in a practice match.");
                break;
            case TutorialType.Game_RealGame:
                showDialog("WELL DONE", "You know the basics now. Pick a team and play a real game!");
                break;
            case TutorialType.Main_GetCard:
                showDialog("CARDS", "Player cards make your team stronger. Let's buy a card package.");
                break;
            case TutorialType.Main_League:
                showDialog("CHAMPIONSHIP", "Your team is ready. Now fight for the championship!");
                break;
            case TutorialType.Game_JumpBall:
                showHint("Tap SHOOT to jump for the ball", true, false, false);
                ui.showTutorialHandClickShoot();
                break;
            case TutorialType.Game_Move:
                timeMoving = 0;
                showHint("Drag the joystick to move with the ball", false, false, true);
                ui.showTutorialHandDragJoystick();
                break;
            case TutorialType.Game_Pass:
                showHint("Tap PASS to pass the ball to a teammate", false, true, false);
                ui.showTutorialHandClickPass();
                break;
            case TutorialType.Game_Shoot:
                showHint("Tap SHOOT to shoot", true, false, false);
                ui.showTutorialHandClickShoot();
                break;
            case TutorialType.Game_Steal:
                // The catcher's AI is stopped for this step: it waits dribbling on the spot, and the
                // user takes his marker, whom the defense AI keeps within reach while the stick is free.
                Player holder = Instance<Court>.instance.teamComputer.getPlayer_ControlBall();
                holder.do_dribble_stay();
                Instance<Court>.instance.teamUser.player_control = holder.paraPlayer;
                showHint("Move close to the ball handler and tap SHOOT to steal", true, false, true);
                ui.showTutorialHandDragJoystick();
                break;
            case TutorialType.Game_LayUp:
                showHint("Tap SHOOT to lay up", true, false, false);
                ui.showTutorialHandClickShoot();
                break;
        }
    }

    /// <summary>
    /// The main menu's steps: a dialog whose YES is the only button the menu takes.
    /// </summary>
    void showDialog(string title, string content)
    {
        UIMain ui = Instance<UIMain>.instance;
        ui.dialog.show();
        ui.dialog.showYesNo();
        ui.dialog.btnNo.gameObject.SetActiveRecursively(false);
        ui.dialog.hideBtnClose();
        ui.dialog.setTitle(title);
        ui.dialog.setContent(content);
        ui.setAcceptID((int)ButtonID.BTN_DIALOG_YES);
    }

    /// <summary>
    /// The match's steps: the hint, and only the step's controls free. The steps that wait for a tap
    /// stop the match; UIGame.handleClick starts it again on that tap.
    /// </summary>
    void showHint(string text, bool isShoot, bool isPass, bool isJoystick)
    {
        UIGame ui = Instance<UIGame>.instance;
        ui.showTutorialLabel(text);
        ui.isLockPauseBtn = true;
        ui.isLockShootBtn = !isShoot;
        ui.isLockPassBtn = !isPass;
        ui.isLockJoystick = !isJoystick;
        if (!isJoystick)
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// The move step lasts until the user has run with the ball for 2 s, then asks for the pass.
    /// In the steal step a reach that missed locks the joystick: the marker's AI then walks him up
    /// to the ball handler for the next tap. Outside a match (a step left from the pause) it does nothing.
    /// </summary>
    void Update()
    {
        if (preTutorialType != TutorialType.Game_Move && preTutorialType != TutorialType.Game_Steal || Instance<Court>.instance == null)
        {
            return;
        }
        Player player = Instance<Court>.instance.teamUser.player_control;
        if (player.isInState(PlayerStateBehavior_Defense.getInstance()) && player.AI.isInState(PlayerAIState_Idle.getInstance()))
        {
            player.AI.do_defense_defense();
        }
        if (preTutorialType == TutorialType.Game_Move && player.isInState(PlayerStateBehavior_Dribble_Run.getInstance()))
        {
            timeMoving += Time.deltaTime;
            if (timeMoving > 2)
            {
                do_tutorial(TutorialType.Game_Pass);
            }
        }
    }
}
