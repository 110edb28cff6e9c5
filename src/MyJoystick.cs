using UnityEngine;

/// <summary>
/// The match's on-screen stick: how far it is pushed, -1..1 each way (x right, y up), and (0, 0)
/// once let go. TeamUser reads it.
/// </summary>
public class MyJoystick : MonoBehaviour
{
    public float x;
    public float y;

    public void set(float _x, float _y)
    {
        x = _x;
        y = _y;
    }

    public void release()
    {
        set(0, 0);
    }
}
