using System;

/// <summary>
/// The start: loads scene 1 as the Unity player would, then takes one typed command a line
/// (see README.md) until `quit` or the end of input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine(Shell.Start());
		string line;
		while((line = Console.ReadLine()) != null) {
			if(line.Trim() == "quit") {
				break;
			}
			string output = Shell.Execute(line);
			if(output.Length > 0) {
				Console.WriteLine(output);
			}
			if(UnityEngine.Application.quitRequested) {
				break;
			}
		}
	}
}
