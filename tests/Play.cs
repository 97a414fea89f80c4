using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on a scene with typed commands, as a player would, and returns what it printed.
static class Play {
	public static string Run(string scene, params string[] commands) {
		Host.Boot(scene);
		return Then(commands);
	}

	public static string Then(params string[] commands) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			foreach (string c in commands) Host.Command(c);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The point that show gives for a GUI button.
	public static string PointOf(string shown, string button) {
		return Regex.Match(shown, "Button: " + button + " at (\\d+ \\d+)").Groups[1].Value;
	}

	// The screen point that where gives for an object.
	public static string ScreenOf(string name) {
		return Regex.Match(Then("where " + name), "screen (\\d+ \\d+)").Groups[1].Value;
	}

	// Points at the object and holds the left mouse button for the time given.
	public static string Click(string name, string seconds = "0.04") {
		return Then("mouse " + ScreenOf(name), "press Mouse0", "wait " + seconds, "release Mouse0");
	}
}
