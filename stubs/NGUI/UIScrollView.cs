// Stand-in for NGUI's UIScrollView: no dragging; bounds stay empty and reset does nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public Bounds bounds;
    public bool canMoveHorizontally = true;
    public bool canMoveVertically = true;

    public void ResetPosition()
    {
    }
}
