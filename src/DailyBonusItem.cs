using UnityEngine;

/// <summary>
/// One day of the daily bonus calendar; its reward shows as a sprite or a texture.
/// </summary>
public class DailyBonusItem : MonoBehaviour
{
    public UISprite spriteReward;
    public UITexture textureReward;

    /// <summary>
    /// Dims the day once its reward is taken.
    /// </summary>
    public void claim()
    {
        spriteReward.alpha = 0.5f;
        textureReward.alpha = 0.5f;
    }
}
