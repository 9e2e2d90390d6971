// The start: does what the engine does with the main scene (MainScene) and runs the frame loop until the game quits or
// the given seconds (default 20) pass. The player's input comes as lines on standard input (see Player); each acts on
// the next frame and prints what it did; `wait SECONDS` lets the frame loop run on before the next line.
// Usage: Host [seconds]
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		double seconds = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 20;
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				lines.Add(line);
		});
		reader.IsBackground = true;
		reader.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double waitUntil = 0;
		MainScene.Load();
		Engine.Run(seconds, () =>
		{
			string line;
			if (clock.Elapsed.TotalSeconds < waitUntil || !lines.TryTake(out line))
				return;
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			double wait;
			if (words.Length == 2 && words[0] == "wait" && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out wait))
			{
				waitUntil = clock.Elapsed.TotalSeconds + wait;
				Console.WriteLine("waiting " + words[1] + " s");
			}
			else if (words.Length > 0)
				Console.WriteLine(Player.Do(line));
		});
		return 0;
	}
}
