// Stand-in for UnityEngine.Object: the base of everything the engine owns (name, Instantiate, Destroy).
namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value; }

		public static Object Instantiate(Object original) => Engine.Clone(original);

		public static void Destroy(Object obj) => Engine.Destroy(obj);

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		internal Object Copy() => (Object)MemberwiseClone();

		public override string ToString() => name;
	}
}
