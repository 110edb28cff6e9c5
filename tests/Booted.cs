using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: the game's static fields as a new process has them, a fresh PlayerPrefs
/// file, a seeded Random; a test prepares saved data, then starts the game as the host does (Boot).
/// </summary>
public abstract class Booted : IDisposable
{
	static readonly (FieldInfo field, object value)[] fresh = typeof(Court).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	/// <summary>
	/// A copy of an array or list, which the game changes in place; other values as they are.
	/// </summary>
	static object Copy(object value)
	{
		return value is Array array ? array.Clone() : value is IList list ? Activator.CreateInstance(value.GetType(), list) : value;
	}

	protected Booted()
	{
		foreach((FieldInfo field, object value) in fresh) {
			field.SetValue(null, Copy(value));
		}
		PlayerPrefs.UseFile(prefsFile);
		GameData.load();
		UnityEngine.Random.InitState(1);
	}

	protected void Boot()
	{
		Shell.Boot();
	}

	protected string Run(string commands)
	{
		string output = "";
		foreach(string line in commands.Split('\n')) {
			output += Shell.Execute(line) + "\n";
		}
		return output;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefsFile);
	}
}
