using UnityEngine;

/// <summary>
/// Scene 5: the UIChooseMode screen.
/// </summary>
public static class SceneChooseMode
{
	public static void Setup()
	{
		throw new System.NotImplementedException("issue 7");
	}
}
