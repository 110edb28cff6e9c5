using UnityEngine;

public class SceneController
{
    /// <summary>
    /// The scene left by the last loadNextScene.
    /// </summary>
    public static int preLevel;

    public static void loadNextScene(int level)
    {
        preLevel = Application.loadedLevel;
        Application.LoadLevel(level);
    }

    public static void backToPreScene()
    {
        Application.LoadLevel(preLevel);
    }
}
