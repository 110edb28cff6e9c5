// Stand-in for UnityEngine.MonoBehaviour: script base with Invoke and coroutines, run by the Engine in scaled time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static void Clear()
		{
			invokes.Clear();
			coroutines.Clear();
		}

		/// <summary>Invokes and coroutines that are due, after Update.</summary>
		internal static void RunDue()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.due > Time.now + 1e-4) continue;
				invokes.Remove(i);
				if (!i.target.destroyed) Engine.Call(i.target, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready) c.Step();
			coroutines.RemoveAll(c => c.done);
		}

		public void Invoke(string methodName, float time) =>
			invokes.Add(new Invocation { target = this, method = methodName, due = Time.now + time });

		public void CancelInvoke() => invokes.RemoveAll(i => i.target == this);
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.target == this && i.method == methodName);
		public bool IsInvoking(string methodName) => invokes.Exists(i => i.target == this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The coroutine starts even when the object is inactive, while Unity refuses and logs
			// an error.
			var c = new Coroutine { owner = this, routine = routine };
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			// A name with no coroutine method gives null without any message, while Unity logs an
			// error.
			if (!(Engine.Call(this, methodName) is IEnumerator e)) return null;
			Coroutine c = StartCoroutine(e);
			c.method = methodName;
			return c;
		}

		public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
		public void StopAllCoroutines() => Stop(c => true);

		void Stop(System.Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == this && match(c)) c.done = true;
		}
	}

	/// <summary>Stand-in for UnityEngine.Coroutine: a running IEnumerator and what it waits for.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		int frame;
		double until;
		Coroutine waitFor;

		internal bool Ready => !done && frame <= Time.frameCount && Time.now >= until - 1e-4 && (waitFor == null || waitFor.done);

		internal void Step()
		{
			bool more = false;
			try
			{
				more = !owner.destroyed && routine.MoveNext();
			}
			catch (System.Exception e)
			{
				Engine.Report(e);
			}
			if (!more)
			{
				done = true;
				return;
			}
			object y = routine.Current;
			frame = Time.frameCount + 1;
			until = y is WaitForSeconds w ? Time.now + w.seconds : 0;
			waitFor = y as Coroutine ?? (y is IEnumerator e2 ? owner.StartCoroutine(e2) : null);
		}
	}

	/// <summary>Stand-in for UnityEngine.WaitForSeconds: a yield that waits in scaled time.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
