using System.Linq;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	/// <summary>Plays the commands and returns all that they printed.</summary>
	public static string Run(Stage stage, params string[] lines) => string.Concat(lines.Select(stage.Do));

	/// <summary>Presses button i of the lock counts[i] times.</summary>
	public static string[] Presses(string lockname, params int[] counts) =>
		counts.SelectMany((n, i) => Enumerable.Repeat("press " + lockname + " OnBtn " + i, n)).ToArray();

	/// <summary>Presses the buttons in order, letting each press animation end.</summary>
	public static string[] Order(string lockname, params int[] buttons) =>
		buttons.SelectMany(b => new[] { "press " + lockname + " OnBtn " + b, "wait 0.2" }).ToArray();
}
