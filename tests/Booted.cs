using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh PlayerPrefs file, a seeded Random and the game started as the host
/// starts it (scene 1), unless a test prepares saved data first and calls Boot itself.
/// </summary>
public abstract class Booted : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Booted()
	{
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
