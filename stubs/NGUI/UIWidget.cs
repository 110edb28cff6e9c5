// Stand-in for NGUI's UIWidget: keeps its colour, alpha, size and depth.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public UIWidget parent
    {
        get { return transform.parent.GetComponent<UIWidget>(); }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>
    /// Empty here; NGUI's version snaps the widget to pixels.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}
