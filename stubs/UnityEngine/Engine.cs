// Stand-in for the Unity player loop: the static driver that the host and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const float Step = 1 / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static float fixedLeft;
		internal static int pendingLevel = -1;

		/// <summary>Every live GameObject.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>The host's scene setup for level i, called at the start of the frame after Application.LoadLevel(i),
		/// once the old scene is destroyed.</summary>
		public static Action<int> SceneLoader;

		/// <summary>Exceptions thrown by scripts the engine called; like Unity, they are logged and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			DestroyAll();
			MonoBehaviour.Clear();
			Physics.inside.Clear();
			Resources.cache.Clear();
			Input.Reset();
			Errors.Clear();
			Time.Reset();
			fixedLeft = 0;
			pendingLevel = -1;
			Application.loadedLevel = 0;
			Application.quitRequested = false;
		}

		/// <summary>One frame of 1/30 s unscaled; a level asked for by Application.LoadLevel is loaded first.</summary>
		public static void Frame()
		{
			if (pendingLevel >= 0)
			{
				int i = pendingLevel;
				pendingLevel = -1;
				DestroyAll();
				Application.loadedLevel = i;
				SceneLoader?.Invoke(i);
			}
			Time.frameCount++;
			// Each frame moves time by exactly 1/30 s, while Unity's frame times follow the real
			// clock.
			Time.realtime += Step;
			Time.unscaledDeltaTime = Step;
			float dt = Step * Time.timeScale;
			Time.now += dt;
			Time.deltaTime = dt;
			Input.NextFrame();
			Each("Start", true);
			fixedLeft += dt;
			while (fixedLeft >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedLeft -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate", false);
				Physics.Simulate();
			}
			Time.deltaTime = dt;
			Each("Update", false);
			MonoBehaviour.RunDue();
			foreach (Behaviour b in behaviours.ToArray())
				if (b is Animation a && Live(a)) a.Advance(dt);
			Each("LateUpdate", false);
			Flush();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / Step - 1e-3); n > 0; n--) Frame();
		}

		static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

		static void Each(string message, bool start)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started != start)
				{
					b.started = true;
					Call(b, message);
				}
		}

		/// <summary>The most derived method of that name, private or not, taking at most argc arguments.</summary>
		internal static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(all).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= argc && !x.IsGenericMethod);
			return methods[(type, name, argc)] = m;
		}

		/// <summary>Sends a message: calls the method if the object has it, logging what it throws.</summary>
		internal static object Call(Object target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name, args.Length);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Take(m.GetParameters().Length).ToArray(), null);
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			// Exceptions are only stored in Errors and never printed, while Unity logs them to the
			// console.
			Errors.Add(e);
		}

		internal static Component Add(GameObject g, Type type, bool wake)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.components.Add(c);
			if (c is Behaviour b) behaviours.Add(b);
			if (wake) Wake(c);
			return c;
		}

		static bool IsGame(Type t) => t.Assembly != typeof(Object).Assembly;

		static void Wake(Component c)
		{
			// Public fields on a game script that are null and of a non-abstract engine type get
			// blank objects, children of the script's object; in Unity they stay unassigned.
			if (IsGame(c.GetType()))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.GetValue(c) == null && typeof(Object).IsAssignableFrom(f.FieldType) && !IsGame(f.FieldType) && !f.FieldType.IsAbstract)
						f.SetValue(c, Blank(f.FieldType, f.Name, c.go));
			if (c is Behaviour b && c.go.activeInHierarchy) Awaken(b);
		}

		static void Awaken(Behaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}

		internal static Object Blank(Type t, string name, GameObject parent)
		{
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
			{
				var o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				return o;
			}
			var g = new GameObject(name);
			g.transform.Attach(parent?.transform);
			if (t == typeof(GameObject)) return g;
			return t == typeof(Transform) ? g.transform : Add(g, t, true);
		}

		/// <summary>Gives owner's public array field `size` blank elements, children of owner's object named field+index.</summary>
		public static void Placeholder(object owner, string field, int size)
		{
			FieldInfo f = owner.GetType().GetField(field);
			Type e = f.FieldType.GetElementType();
			Array a = Array.CreateInstance(e, size);
			for (int i = 0; i < size; i++) a.SetValue(Blank(e, field + i, (owner as Component)?.go), i);
			f.SetValue(owner, a);
		}

		internal static void SetActive(GameObject g, bool value, bool recursive)
		{
			if (!recursive && g.activeSelf == value) return;
			var nodes = new List<GameObject>();
			Tree(g, nodes);
			bool[] before = nodes.Select(n => n.activeInHierarchy).ToArray();
			foreach (GameObject n in recursive ? nodes : new List<GameObject> { g }) n.activeSelf = value;
			for (int i = 0; i < nodes.Count; i++)
				if (nodes[i].activeInHierarchy != before[i]) Activated(nodes[i], !before[i]);
		}

		static void Tree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform c in g.transform.children) Tree(c.go, list);
		}

		static void Activated(GameObject g, bool on)
		{
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour b && !b.destroyed)
				{
					if (on && !b.awoken) Awaken(b);
					else if (b.enabled) Enabled(b, on);
					if (!on && b is MonoBehaviour m) m.StopAllCoroutines();
				}
		}

		internal static void Enabled(Behaviour b, bool on) => Call(b, on ? "OnEnable" : "OnDisable");

		/// <summary>Instantiate: a GameObject or component clones its whole hierarchy, references inside it pointing to the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			// A plain asset is copied field by field and keeps its name, while Unity adds
			// "(Clone)" to the copy's name.
			if (src == null) return original.Copy();
			var map = new Dictionary<Object, Object>();
			var made = new List<(Component from, Component to)>();
			GameObject g = CloneTree(src, map, made);
			g.name = src.name + "(Clone)";
			g.transform.localPosition = src.transform.position;
			g.transform.localRotation = src.transform.rotation;
			foreach (var (from, to) in made) CopyFields(from, to, map);
			foreach (var (_, to) in made) Wake(to);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> made)
		{
			var g = new GameObject(src.name) { activeSelf = src.activeSelf };
			Transform s = src.transform, t = g.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			map[src] = g;
			map[s] = t;
			foreach (Component c in src.components.ToArray())
				if (c != s) made.Add((c, (Component)(map[c] = Add(g, c.GetType(), false))));
			foreach (Transform child in s.children.ToArray()) CloneTree(child.go, map, made).transform.Attach(t);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).on = fb.on;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					// Only public fields of game scripts are copied, with arrays remapped. List
					// fields, [SerializeField] private fields and nested serializable classes are
					// not copied, though Unity clones them.
					if ((f.IsPublic || !IsGame(t)) && !f.IsInitOnly
						&& (ft.IsValueType || ft == typeof(string) || ft.IsArray || typeof(Object).IsAssignableFrom(ft)))
						f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (!(v is Array a)) return v;
			var copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		internal static void Destroy(Object o)
		{
			if (o is GameObject || o is Component) doomed.Add(o);
			else if (o != null) o.destroyed = true;
		}

		static void Flush()
		{
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list)
					if (o is GameObject g) Kill(g);
					else if (!o.destroyed) Kill((Component)o, ((Component)o).go.activeInHierarchy);
			}
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform c in g.transform.children.ToArray()) Kill(c.go);
			bool active = g.activeInHierarchy;
			foreach (Component c in g.components.ToArray()) Kill(c, active);
			g.transform.Attach(null);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Kill(Component c, bool active)
		{
			if (c is Behaviour b)
			{
				if (active && b.enabled && b.awoken) Call(b, "OnDisable");
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.go.components.Remove(c);
		}

		static void DestroyAll()
		{
			doomed.Clear();
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) Kill(g);
		}
	}
}
