using UnityEngine;

/// <summary>
/// Scene 2: the UIChooseTeam screen, with the five logos of each side's carousel.
/// </summary>
public static class SceneChooseTeam
{
	public static void Setup()
	{
		Scenes.Common();
		UIChooseTeam ui = Scenes.Root<UIChooseTeam>("UIChooseTeam");
		Engine.Placeholder(ui, "textureTeamLogo_User", 5);
		Engine.Placeholder(ui, "textureTeamLogo_Com", 5);
	}
}
