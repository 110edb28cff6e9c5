// Stand-in for UnityEngine.Animation, AnimationState and WrapMode: clips that run in scaled time.
// Clip lengths, loops and events come from the placeholder table Resources/AnimationClips.txt.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState(name);
				return s;
			}
		}

		public bool isPlaying => states.Values.Any(s => s.enabled);
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.enabled;

		/// <summary>Stops the other clips; a clip already playing goes on without rewinding.</summary>
		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values)
				if (s.name != name) s.Stop();
			this[name].enabled = true;
			return true;
		}

		/// <summary>The default clip is the one named after the object.</summary>
		public bool Play() => Play(name);

		public void CrossFade(string name, float fadeLength) => Play(name);

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.Stop();
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values.ToArray())
				if (s.enabled)
					foreach (string method in s.Advance(dt)) gameObject.SendMessage(method);
		}
	}

	public class AnimationState
	{
		static Dictionary<string, (float, bool, (string, float)[])> clips;

		readonly (string method, float time)[] events;

		public string name { get; }
		public float time;
		public float speed = 1;
		public float length { get; }
		public WrapMode wrapMode;
		public bool enabled;

		public float normalizedTime { get => time / length; set => time = value * length; }

		internal AnimationState(string name)
		{
			this.name = name;
			length = 1;
			wrapMode = WrapMode.Once;
			events = new (string, float)[0];
			if (Clips().TryGetValue(name, out var c))
			{
				length = c.Item1;
				wrapMode = c.Item2 ? WrapMode.Loop : WrapMode.Once;
				events = c.Item3;
			}
		}

		// Lines: name length loop|once [method@time ...]; '#' starts a comment line.
		static Dictionary<string, (float, bool, (string, float)[])> Clips()
		{
			if (clips != null) return clips;
			clips = new Dictionary<string, (float, bool, (string, float)[])>();
			string text = (Resources.Load("AnimationClips", typeof(TextAsset)) as TextAsset)?.text ?? "";
			foreach (string[] p in text.Split('\n').Select(l => l.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length >= 3 && p[0][0] != '#'))
				clips[p[0]] = (float.Parse(p[1], CultureInfo.InvariantCulture), p[2] == "loop",
					p.Skip(3).Select(e => e.Split('@')).Select(e => (e[0], float.Parse(e[1], CultureInfo.InvariantCulture))).ToArray());
			return clips;
		}

		internal void Stop()
		{
			enabled = false;
			time = 0;
		}

		/// <summary>Moves time on; returns the events passed. A clip that does not loop stops at its end.</summary>
		internal List<string> Advance(float dt)
		{
			float from = time;
			time += dt * speed;
			var due = events.Where(e => from <= e.time && e.time < time || wrapMode == WrapMode.Loop && e.time < time - length).Select(e => e.method).ToList();
			if (time >= length)
			{
				if (wrapMode == WrapMode.Loop) time %= length;
				else Stop();
			}
			return due;
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
	}
}
