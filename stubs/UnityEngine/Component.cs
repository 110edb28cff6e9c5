// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject; Behaviour can be enabled.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }

		public T GetComponent<T>() where T : Component => go.GetComponent<T>();

		/// <summary>
		/// These accessors add a missing Animation or Collider as a blank, where Unity gives null.
		/// </summary>
		public Renderer renderer => go.renderer;
		public Animation animation => go.animation;
		public Rigidbody rigidbody => go.rigidbody;
		public Collider collider => go.collider;
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, started;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && go.activeInHierarchy) Engine.Enabled(this, value);
			}
		}
	}
}
