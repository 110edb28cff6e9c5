using UnityEngine;

public class SceneController
{
    /// <summary>
    /// The scene left by the last loadNextScene to another scene.
    /// </summary>
    public static int preLevel;

    /// <summary>
    /// Saves the progress the screen left made, sets time running (a match's pause stops it), then
    /// loads scene level.
    /// </summary>
    public static void loadNextScene(int level)
    {
        GameData.save();
        Time.timeScale = 1;
        // The shop's own coin and gem buttons reload the shop: Back still leaves it.
        if (Application.loadedLevel != level)
        {
            preLevel = Application.loadedLevel;
        }
        Application.LoadLevel(level);
    }

    public static void backToPreScene()
    {
        GameData.save();
        Time.timeScale = 1;
        Application.LoadLevel(preLevel);
    }
}
