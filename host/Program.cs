using System;
using System.Globalization;
using System.IO;

/// <summary>
/// The host: starts the game on a save folder (--data PATH, by default ./save), then turns each
/// line of standard input into the player's input (see README.md) until "quit" or the end.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data")
				dataPath = Path.GetFullPath(args[i + 1]);
		Scene.Start(dataPath);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Commands.Execute(line, Console.Out))
				break;
		return 0;
	}
}
