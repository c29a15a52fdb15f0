// Starts the game on the Menu and plays it from the commands typed, one a line (see README).
using System;

static class Program {
	static void Main () {
		Host host = new Host();
		host.Frame();
		Console.WriteLine(host.Status());
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Console.WriteLine(host.Run(line));
		}
	}
}
