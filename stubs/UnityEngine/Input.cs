// Stand-in for UnityEngine.Input and KeyCode: keys pressed by the host (Input.PressKey), one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		/// <summary>GetKeyDown (and GetKey) is true in the next frame, GetKeyUp in the frame after.</summary>
		public static void PressKey(KeyCode k) => pressed.Add(k);

		internal static void NextFrame()
		{
			up = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
			up.Clear();
		}

		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKey(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
	}

	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		S = 115,
	}
}
