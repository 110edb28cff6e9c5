using UnityEngine;

/// <summary>
/// Runs the guided first play: each do_tutorial step shows its hint and becomes preTutorialType.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public static TutorialType preTutorialType;
    /// <summary>
    /// Set by team management once the card tutorial is done; the main menu then shows the last step.
    /// </summary>
    public static bool willShowEnd;

    /// <summary>
    /// Does nothing once the tutorial is finished.
    /// </summary>
    public void do_tutorial(TutorialType type)
    {
        if (GameData.IsFinishTutorial)
        {
            return;
        }
        throw new System.NotImplementedException("issue 11");
    }
}
