// Stand-in for UnityEngine.GameObject: a named, activatable holder of components in the hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.go.activeInHierarchy);

		/// <summary>Old API: whether the object is active in the hierarchy.</summary>
		public bool active => activeInHierarchy;

		public void SetActive(bool value) => Engine.SetActive(this, value, false);
		public void SetActiveRecursively(bool value) => Engine.SetActive(this, value, true);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.Add(this, type, true);

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>An engine or NGUI component the object lacks is added blank; a game one gives null.</summary>
		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			if (c == null && type.Assembly == typeof(Object).Assembly && !type.IsAbstract) c = AddComponent(type);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		/// <summary>Calls the named method on every component of this object that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
	}
}
