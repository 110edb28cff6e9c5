// Stand-in for UnityEngine.Application, Screen and RuntimePlatform: an Android phone with an 800x480 screen.
namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static RuntimePlatform platform => RuntimePlatform.Android;

		/// <summary>Set by Quit; the host may end when it sees it.</summary>
		public static bool quitRequested;

		/// <summary>At the start of the next Engine.Frame: destroys the scene's objects, sets loadedLevel, calls Engine.SceneLoader(index).</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;

		public static void Quit() => quitRequested = true;
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
	}

	public enum RuntimePlatform
	{
		Android = 11,
	}
}
