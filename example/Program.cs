// Starts one stage (02 to 08) and plays it from the commands typed on standard input, one a line.
using System;

string nn = args.Length > 0 ? args[0] : "02";
Stage stage = Stage.Build(nn);
Console.WriteLine("stage " + nn);
Console.Write(stage.Report());
string line;
while ((line = Console.ReadLine()) != null) {
	if (Console.IsInputRedirected) Console.WriteLine("> " + line);
	Console.Write(stage.Do(line));
}
