// Stand-in for NGUI's TweenColor: blends the widget's colour from -> to.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Apply(float f)
    {
        GetComponent<UIWidget>().color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
            from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
    }
}
