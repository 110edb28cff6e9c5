using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene setups: what each of the game's scenes held in the editor, built from code, as
/// Application.LoadLevel asks for it. Each scene has its own file.
/// </summary>
public static class Scenes
{
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Builds scene <paramref name="index"/>; as in Unity, Awake runs once the whole scene is wired.
	/// </summary>
	public static void Setup(int index)
	{
		roots.Clear();
		try {
			Build(index);
		} finally {
			foreach(GameObject root in roots.ToArray()) {
				root.SetActive(true);
			}
		}
	}

	static void Build(int index)
	{
		switch(index) {
		case 1: SceneMain.Setup(); break;
		case 2: SceneChooseTeam.Setup(); break;
		case 3: SceneChooseClothe.Setup(); break;
		case 4: SceneMatch.Setup(); break;
		case 5: SceneChooseMode.Setup(); break;
		case 6: SceneTeamManage.Setup(); break;
		case 7: SceneShop.Setup(); break;
		case 8: SceneChooseLevel.Setup(); break;
		default: throw new ArgumentException("no scene " + index);
		}
	}

	/// <summary>
	/// A root object named <paramref name="name"/> carrying a new <typeparamref name="T"/>.
	/// </summary>
	public static T Root<T>(string name) where T : Component
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		roots.Add(root);
		return root.AddComponent<T>();
	}

	/// <summary>
	/// A new child object of <paramref name="parent"/> carrying a new <typeparamref name="T"/> (its
	/// transform when T is Transform).
	/// </summary>
	public static T Child<T>(Component parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return typeof(T) == typeof(Transform) ? (T)(Component)child.transform : child.AddComponent<T>();
	}

	/// <summary>
	/// What every screen reaches: the sound, the coin bar and the dialog, which is returned.
	/// </summary>
	public static UIDialog Common()
	{
		AudioController audio = Root<AudioController>("AudioController");
		// The clips the editor marked as looping: the music and the crowd.
		foreach(AudioSource source in new[] { audio.music_main, audio.music_ui, audio.sound_audience_playing, audio.sound_audience_playing_intense }) {
			source.loop = true;
		}
		UIDialog dialog = Root<UIDialog>("UIDialog");
		UICoinGroup coinGroup = Root<UICoinGroup>("UICoinGroup");
		coinGroup.dialog = dialog;
		// The hearts' price sits on the dialog's YES button, which the code shows with it.
		coinGroup.labelHeartCost.transform.parent = dialog.btnYes.transform;
		return dialog;
	}
}
