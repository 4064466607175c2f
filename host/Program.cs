// The start from a terminal: options, then commands from standard input (see Ospite.Run).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string lingua = "en", prefs = "playerprefs.txt";
		int seed = Environment.TickCount;
		for(int i = 0; i + 1 < args.Length; i += 2)
		{
			if(args[i] == "--lang") lingua = args[i + 1];
			else if(args[i] == "--prefs") prefs = args[i + 1];
			else if(args[i] == "--seed") seed = int.Parse(args[i + 1]);
			else
			{
				Console.Error.WriteLine("usage: host [--lang it|en|fi|fr] [--prefs FILE] [--seed N] < commands");
				return 2;
			}
		}
		// What the engine writes to the console (ads, Quit) comes back in the listing's log lines.
		TextWriter output = Console.Out;
		Console.SetOut(TextWriter.Null);
		new Ospite(lingua, prefs, seed).Run(Console.In, output);
		return 0;
	}
}
