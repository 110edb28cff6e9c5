// Stand-in for NGUI's UIButton: keeps its colour; its normal sprite is shown on the object's sprite.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    string sprite;

    public string normalSprite
    {
        get { return sprite; }
        set { sprite = value; GetComponent<UISprite>().spriteName = value; }
    }
}
