// The start: does what the engine does with the main scene (the GameObject "Main" with the Main
// script) and runs the frame loop until the game quits or the given seconds (default 20) pass.
// Usage: Host [seconds]
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		double seconds = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 20;
		new GameObject("Main").AddComponent<Main>();
		Engine.Run(seconds);
		return 0;
	}
}
