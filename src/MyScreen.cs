using UnityEngine;

/// <summary>
/// The phone's class and the layout width factor, both taken from the screen size. The UI is laid
/// out for 800 x 480; factor scales x positions for wider or narrower screens.
/// </summary>
public class MyScreen
{
    public static float factor = Screen.width * 480f / (Screen.height * 800f);
    public static PhoneType phoneType = Screen.width >= 1280 ? PhoneType.HIGH : Screen.width >= 800 ? PhoneType.MIDDLE : PhoneType.LOW;
    public static bool isSuperLowPhone = Screen.width < 480;
}
