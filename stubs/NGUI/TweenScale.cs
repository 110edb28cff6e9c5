// Stand-in for NGUI's TweenScale: scales transform.localScale from -> to.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}
