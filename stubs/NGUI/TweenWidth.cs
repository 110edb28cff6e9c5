// Stand-in for NGUI's TweenWidth: resizes the widget's width from -> to.
using System;

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void Apply(float f)
    {
        GetComponent<UIWidget>().width = (int)Math.Round(from + (to - from) * f);
    }
}
