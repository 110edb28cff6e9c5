/*
 * Passes error messages to Unity's console log as errors through Debug.LogError.
 */
using UnityEngine;

public class LogUtils
{
    public static void Error(string message)
    {
        Debug.LogError(message);
    }
}
