using UnityEngine;

/// <summary>
/// Scene 2: the UIChooseTeam screen.
/// </summary>
public static class SceneChooseTeam
{
	public static void Setup()
	{
		throw new System.NotImplementedException("issue 6");
	}
}
