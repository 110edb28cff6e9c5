using UnityEngine;

/// <summary>
/// Scene 8: the UIChooseLevel screen.
/// </summary>
public static class SceneChooseLevel
{
	public static void Setup()
	{
		throw new System.NotImplementedException("issue 8");
	}
}
