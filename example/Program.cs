using System;

/// <summary>
/// Starts the game at the main menu and reads commands, one a line, until the input ends or the
/// game quits.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Host host = new Host(Console.Out);
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			host.Execute(line);
		}
		if (host.Quit)
		{
			Console.WriteLine("quit");
		}
		return 0;
	}
}
