using UnityEngine;

/// <summary>
/// The free-currency video button; it offers coins or gems.
/// </summary>
public class ADButton : MonoBehaviour
{
    public UISprite spriteCurrency;

    public void changeToCoin()
    {
        spriteCurrency.spriteName = "sprite_coingroup_coin";
    }

    public void changeToGem()
    {
        spriteCurrency.spriteName = "sprite_coingroup_gem";
    }
}
