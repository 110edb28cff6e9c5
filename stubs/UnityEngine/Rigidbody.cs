// Stand-in for UnityEngine.Rigidbody: velocity and forces, integrated by Physics each fixed step.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		internal Vector3 force;
		internal bool grounded;

		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else if (mode == ForceMode.Impulse) velocity += f / mass;
			else velocity += f;
		}
	}
}
