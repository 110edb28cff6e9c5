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
		// As laid out: the centre logo in front, its neighbours behind it, the other two at the back.
		int[] depths = { 50, 49, 48, 48, 49 };
		for(int i = 0; i < 5; i++) {
			ui.textureTeamLogo_User[i].depth = ui.textureTeamLogo_Com[i].depth = depths[i];
		}
	}
}
