using UnityEngine;

/// <summary>
/// Scene 3: the UIChooseClothe screen, with the player and hair prefabs its two preview players
/// are made of.
/// </summary>
public static class SceneChooseClothe
{
	public static void Setup()
	{
		Scenes.Common();
		UIChooseClothe ui = Scenes.Root<UIChooseClothe>("UIChooseClothe");
		Engine.Placeholder(ui, "prefabHair", 4);
		// The middle panel holds the match length choice, which level mode hides.
		ui.spriteMinTag.transform.parent = ui.label4Min.transform.parent = ui.label8Min.transform.parent = ui.ojMiddle.transform;
		// The prefabs lie under an inactive holder, so only their copies wake.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		ui.prefabPlayer.transform.parent = prefabs.transform;
		Player player = ui.prefabPlayer.AddComponent<Player>();
		// Each copy gets materials of its own.
		player.material_Clothe = player.material_Skin = player.material_Num = null;
	}
}
