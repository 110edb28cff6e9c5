// Stand-in for NGUI's TweenAlpha: fades the widget's alpha from -> to.
public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Apply(float f)
    {
        GetComponent<UIWidget>().alpha = from + (to - from) * f;
    }
}
