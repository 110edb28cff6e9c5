using UnityEngine;

/// <summary>
/// Small vector, random and layout helpers. setX/setY/setZ are extension methods, so both
/// v.setX(1) and MathHelper.setX(v, 1) work; like the others they return a changed copy.
/// </summary>
public static class MathHelper
{
    public static Vector3 setX(this Vector3 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector3 setY(this Vector3 v, float y)
    {
        v.y = y;
        return v;
    }

    public static Vector3 setZ(this Vector3 v, float z)
    {
        v.z = z;
        return v;
    }

    public static Vector3 setOffestX(Vector3 v, float x)
    {
        v.x += x;
        return v;
    }

    public static Vector3 setOffestY(Vector3 v, float y)
    {
        v.y += y;
        return v;
    }

    public static Vector3 setOffsetXYZ(Vector3 v, float x, float y, float z = 0)
    {
        return v + new Vector3(x, y, z);
    }

    public static float getSqrDistance(Vector3 a, Vector3 b)
    {
        return (a - b).sqrMagnitude;
    }

    /// <summary>
    /// Squared distance on the ground plane (y left out).
    /// </summary>
    public static float getSqrDistance_vec2(Vector3 a, Vector3 b)
    {
        return (a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z);
    }

    /// <summary>
    /// True with the given chance in percent.
    /// </summary>
    public static bool isInPercent(float percent)
    {
        return Random.Range(0f, 100f) < percent;
    }

    public static bool isArrayHaveNum(int[] array, int num)
    {
        return System.Array.IndexOf(array, num) >= 0;
    }

    /// <summary>
    /// Seconds as "mm:ss"; 75.4 gives "01:15".
    /// </summary>
    public static string floatToClockFormat(float seconds)
    {
        int s = (int)Mathf.Max(0, seconds);
        return (s / 60).ToString("00") + ":" + (s % 60).ToString("00");
    }

    /// <summary>
    /// Moves a widget placed for the 800 x 480 layout to the same spot on this screen's width.
    /// </summary>
    public static void fitXPos(UIWidget widget)
    {
        widget.transform.localPosition = setX(widget.transform.localPosition, widget.transform.localPosition.x * MyScreen.factor);
    }
}
