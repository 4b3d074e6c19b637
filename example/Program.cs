using System;

/// <summary>
/// The game's start: dotnet run --project example [--online], then one host command a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(Array.IndexOf(args, "--online") >= 0);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			try
			{
				string said = Host.Run(line);
				if (said != "")
					Console.WriteLine(said);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
			}
		}
	}
}
