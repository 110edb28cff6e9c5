using UnityEngine;

/// <summary>
/// Scene 7: the UIShop screen.
/// </summary>
public static class SceneShop
{
	public static void Setup()
	{
		throw new System.NotImplementedException("issue 9");
	}
}
