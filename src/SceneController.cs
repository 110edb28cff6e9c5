using UnityEngine;

public class SceneController
{
    /// <summary>
    /// The scene left by the last loadNextScene to another scene.
    /// </summary>
    public static int preLevel;

    public static void loadNextScene(int level)
    {
        // The shop's own coin and gem buttons reload the shop: Back still leaves it.
        if (Application.loadedLevel != level)
        {
            preLevel = Application.loadedLevel;
        }
        Application.LoadLevel(level);
    }

    public static void backToPreScene()
    {
        Application.LoadLevel(preLevel);
    }
}
