// Stand-in for NGUI's UILabel: keeps its text and outline/shadow settings.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    public string text = "";
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Vector2 effectDistance;
}
