// Stand-in for NGUI's TweenPosition: moves transform.localPosition from -> to.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}
