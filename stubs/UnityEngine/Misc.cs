// Stand-in for small UnityEngine types: StaticBatchingUtility, Rect, Bounds.
namespace UnityEngine
{
	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Unlike Unity, this combines no meshes under root.
		/// </summary>
		public static void Combine(GameObject root) { }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
	}
}
