using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Boots the game on the engine stand-in and carries out the start's typed commands.
/// </summary>
public static class Shell
{
	public static void Boot()
	{
		Engine.Reset();
		Engine.SceneLoader = Scenes.Setup;
		Application.LoadLevel(1);
		Engine.Frame();
	}

	/// <summary>
	/// Boots as the start does and returns the first screen, after any error the boot met.
	/// </summary>
	public static string Start()
	{
		string output = "";
		try {
			Boot();
		} catch(Exception e) {
			output = "error: " + Describe(e) + "\n";
		}
		foreach(Exception e in Engine.Errors) {
			output += "error: " + Describe(e) + "\n";
		}
		return output + Execute("screen");
	}

	/// <summary>
	/// Carries out one command and returns what it prints; an error is reported, not thrown.
	/// </summary>
	public static string Execute(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) {
			return "";
		}
		Engine.Errors.Clear();
		string output = Command(words);
		foreach(Exception e in Engine.Errors) {
			output += (output.Length > 0 ? "\n" : "") + "error: " + Describe(e);
		}
		return output;
	}

	static string Command(string[] words)
	{
		try {
			switch(words[0]) {
			case "click":
				ButtonID id = (ButtonID)Enum.Parse(typeof(ButtonID), words[1]);
				Call(Screen(), "handleClick", id);
				Engine.Frame();
				return "";
			case "call":
				Component target = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
					.First(c => (c.gameObject.name == words[1] || c.GetType().Name == words[1]) && Method(c, words[2], words.Length - 3) != null);
				MethodInfo method = Method(target, words[2], words.Length - 3);
				object[] values = method.GetParameters().Select((p, i) => Convert(words[i + 3], p.ParameterType)).ToArray();
				Call(target, words[2], values);
				Engine.Frame();
				return "";
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				// The key is read in the first frame; a scene it asks for loads in the second.
				Engine.Frame();
				Engine.Frame();
				return "";
			case "joystick":
				UIGame.instance.joystick.set(float.Parse(words[1]), float.Parse(words[2]));
				Engine.Frame();
				return "";
			case "release":
				UIGame.instance.joystick.release();
				Engine.Frame();
				return "";
			case "wait":
				Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				return "";
			case "screen":
				return Print();
			default:
				return "error: unknown command " + words[0];
			}
		} catch(Exception e) {
			return "error: " + Describe(e);
		}
	}

	static string Describe(Exception e)
	{
		while(e is TargetInvocationException && e.InnerException != null) {
			e = e.InnerException;
		}
		return e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")";
	}

	/// <summary>
	/// The loaded scene's screen: the component that handles its buttons.
	/// </summary>
	static Component Screen()
	{
		return Engine.Objects.SelectMany(o => o.GetComponents<Component>())
			.First(c => c.GetType().GetMethod("handleClick", new[] { typeof(ButtonID) }) != null);
	}

	static MethodInfo Method(object target, string name, int count)
	{
		return target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
	}

	static void Call(object target, string name, params object[] values)
	{
		Method(target, name, values.Length).Invoke(target, values);
	}

	static object Convert(string word, Type type)
	{
		if(type.IsEnum) {
			return Enum.Parse(type, word);
		}
		return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	static string Print()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("scene " + Application.loadedLevel);
		GameObject[] shown = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		foreach(UILabel label in shown.SelectMany(o => o.GetComponents<UILabel>()).Where(l => l.enabled && !string.IsNullOrEmpty(l.text))) {
			text.AppendLine("label " + label.gameObject.name + ": " + label.text.Replace("\n", " / "));
		}
		string[] widgets = shown.SelectMany(o => o.GetComponents<UIWidget>()).Where(w => w.enabled && !(w is UILabel))
			.Select(w => w.gameObject.name).Distinct().ToArray();
		text.AppendLine("shown: " + string.Join(", ", widgets));
		string[] sounds = shown.SelectMany(o => o.GetComponents<AudioSource>()).Where(a => a.isPlaying && a.clip != null)
			.Select(a => a.clip.name).Distinct().ToArray();
		text.AppendLine("sound: " + string.Join(", ", sounds));
		if(Court.instance != null && Court.instance.teamUser != null) {
			Court court = Court.instance;
			text.AppendLine("match: " + court.teamUser.Score + " - " + court.teamComputer.Score + ", quarter " + court.quarter_num
				+ ", clock " + court.quarter_timeRemaining.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
		}
		return text.ToString().TrimEnd();
	}
}
