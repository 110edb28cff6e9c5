// Stand-in for NGUI's UICamera: only the camera that draws the interface, made when first asked for.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static Camera cam;

    public static Camera mainCamera
    {
        get
        {
            if (!cam) cam = new GameObject("UICamera").AddComponent<Camera>();
            return cam;
        }
    }
}
