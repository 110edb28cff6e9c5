// Stand-in for NGUI's TweenHeight: resizes the widget's height from -> to.
using System;

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void Apply(float f)
    {
        GetComponent<UIWidget>().height = (int)Math.Round(from + (to - from) * f);
    }
}
