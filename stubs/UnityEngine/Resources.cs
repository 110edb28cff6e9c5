// Stand-in for UnityEngine.Resources and TextAsset: text files from the output's Resources folder, blanks for the rest.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		/// <summary>Resources/&lt;path&gt;.txt as a TextAsset when it exists, else a blank of the type named after the path.</summary>
		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue((path, type), out Object o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
				o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			else
			{
				o = Engine.Blank(type, path, null);
				Engine.objects.Remove(o as GameObject ?? (o as Component)?.gameObject);
			}
			return cache[(path, type)] = o;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
