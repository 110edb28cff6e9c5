// Stand-in for NGUI's SpringPanel: puts the panel at the target at once instead of springing there.
using UnityEngine;

public static class SpringPanel
{
    public static void Begin(GameObject go, Vector3 pos, float strength)
    {
        go.transform.localPosition = pos;
    }
}
