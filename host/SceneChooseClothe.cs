using UnityEngine;

/// <summary>
/// Scene 3: the UIChooseClothe screen.
/// </summary>
public static class SceneChooseClothe
{
	public static void Setup()
	{
		throw new System.NotImplementedException("issue 6");
	}
}
