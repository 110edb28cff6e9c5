// Stand-in for UnityEngine.Camera: a plain perspective projection onto the 800x480 screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect = (float)Screen.width / Screen.height;
		public float depth;

		/// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = v.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3((1 + v.x / (h * aspect)) * Screen.width / 2, (1 + v.y / h) * Screen.height / 2, v.z);
		}
	}
}
