using UnityEngine;

/// <summary>
/// Scene 6: the UITeamManage screen.
/// </summary>
public static class SceneTeamManage
{
	public static void Setup()
	{
		throw new System.NotImplementedException("issue 10");
	}
}
