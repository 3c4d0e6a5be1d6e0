// Starts the game on the engine stand-in and reads commands from standard input.
using System;

static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start("PlayerPrefs.txt");
		Console.WriteLine(Commands.Help);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				if (line.Trim() != string.Empty) Commands.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot do '" + line + "': " + e.Message);
			}
		}
	}
}
