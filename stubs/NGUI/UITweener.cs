// Stand-in for NGUI's UITweener: after its delay, runs from 0 to 1 over its duration in unscaled time
// (NGUI's default), applies each step, then disables itself and calls its onFinished delegates.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float time;

    public void PlayForward()
    {
        enabled = true;
        time = 0;
    }

    public void ResetToBeginning()
    {
        time = 0;
        Apply(0);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    protected void Update()
    {
        time += Time.unscaledDeltaTime;
        if (time < delay) return;
        float f = duration > 0 ? Math.Min((time - delay) / duration, 1f) : 1f;
        if (method == Method.EaseIn) Apply(1f - MathF.Cos(f * MathF.PI / 2));
        else if (method == Method.EaseOut) Apply(MathF.Sin(f * MathF.PI / 2));
        else if (method == Method.EaseInOut) Apply((1f - MathF.Cos(f * MathF.PI)) / 2);
        else Apply(f);
        if (f < 1) return;
        enabled = false;
        foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
    }

    protected abstract void Apply(float f);
}
