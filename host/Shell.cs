/*
 * Boots the game by resetting Engine, sending level loads to Scenes.Setup and loading scene 1,
 * then turns each typed line into an action on the loaded scene: a button click, a method call on
 * a shown component, a key press, joystick input or a timed run, each followed by engine frames. A
 * command's thrown error is caught in Command and returned as text. Errors Engine records are
 * cleared before each command and appended after it. Print renders the scene as text: labels,
 * toggles, shown widgets, playing sounds and, during a match, score, clock and ball holder.
 */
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
		// The loader is set before LoadLevel so that the request for scene 1 reaches Scenes.Setup.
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
			// A failed boot is still reported with the recorded errors and the first screen, so
			// the shell stays usable.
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
		// Null separators split on any whitespace, and empty entries are dropped, so a blank line
		// returns "" without touching Engine.Errors.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) {
			return "";
		}
		// Clearing first limits the reported errors to those raised while this command ran.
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
				// A missing button word throws IndexOutOfRangeException and an unknown name throws
				// ArgumentException; both come back through the catch below as text.
				ButtonID id = (ButtonID)Enum.Parse(typeof(ButtonID), words[1]);
				Call(Screen(), "handleClick", id);
				Engine.Frame();
				return "";
			case "call":
				// OBJECT#N is the Nth shown object of that name or type, for the copies of one prefab.
				string[] named = words[1].Split('#');
				// N counts from 1, so "#2" takes the second match, at index 1. ElementAtOrDefault
				// yields null when fewer components match, which the next check reports.
				Component target = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
					.Where(c => (c.gameObject.name == named[0] || c.GetType().Name == named[0]) && Method(c, words[2], words.Length - 3) != null)
					.ElementAtOrDefault(named.Length > 1 ? int.Parse(named[1]) - 1 : 0);
				if(target == null) {
					return "error: no shown " + words[1] + " has a method " + words[2] + " taking " + (words.Length - 3) + " values";
				}
				MethodInfo method = Method(target, words[2], words.Length - 3);
				// Word i + 3 becomes parameter i, so the words after the method name must match
				// its parameters in order.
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
		// Invoke wraps the method's own exception in TargetInvocationException; unwrapping reports
		// the real type and message.
		while(e is TargetInvocationException && e.InnerException != null) {
			e = e.InnerException;
		}
		// TargetSite can be null, and then the null-conditional operators leave the names empty
		// instead of throwing.
		return e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")";
	}

	/// <summary>
	/// The loaded scene's screen: the component that handles its buttons.
	/// </summary>
	static Component Screen()
	{
		// Only the first component with handleClick(ButtonID) is used. First throws when none
		// exists, and Command catches it.
		return Engine.Objects.SelectMany(o => o.GetComponents<Component>())
			.First(c => c.GetType().GetMethod("handleClick", new[] { typeof(ButtonID) }) != null);
	}

	static MethodInfo Method(object target, string name, int count)
	{
		// Overloads are told apart only by parameter count; of two with the same count, the first
		// found is used.
		return target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
	}

	static void Call(object target, string name, params object[] values)
	{
		Method(target, name, values.Length).Invoke(target, values);
	}

	static object Convert(string word, Type type)
	{
		if(type.IsEnum) {
			// Enums are parsed by name first because ChangeType does not convert a string to an
			// enum.
			return Enum.Parse(type, word);
		}
		return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	static string Place(Vector3 position)
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "x {0:0.0} z {1:0.0}", position.x, position.z);
	}

	static string Print()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("scene " + Application.loadedLevel);
		GameObject[] shown = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		foreach(UILabel label in shown.SelectMany(o => o.GetComponents<UILabel>()).Where(l => l.enabled && !string.IsNullOrEmpty(l.text))) {
			// Line breaks inside a label become " / " so that each label prints on one line.
			text.AppendLine("label " + label.gameObject.name + ": " + label.text.Replace("\n", " / "));
		}
		foreach(UIToggle toggle in shown.SelectMany(o => o.GetComponents<UIToggle>()).Where(t => t.enabled)) {
			text.AppendLine("toggle " + toggle.gameObject.name + ": " + toggle.value);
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
			// What the 3D view shows: where the user's player and the ball are, and who holds it.
			Player holder = court.teamUser.players.Concat(court.teamComputer.players).FirstOrDefault(p => p.isBallInHand());
			text.AppendLine("you: " + court.teamUser.player_control.playerType + " at " + Place(court.teamUser.player_control.getPosition())
				+ "; ball " + (holder == null ? "loose at " + Place(Ball.instance.getPosition()) : "held by " + holder.teamType + " " + holder.playerType + " at " + Place(holder.getPosition())));
		}
		// TrimEnd drops the newline left by the last AppendLine.
		return text.ToString().TrimEnd();
	}
}
