// The example's start: builds "Splash" and reads commands, one a line, until input ends or the game quits.
using System;

int seed = int.TryParse(Environment.GetEnvironmentVariable("SEED"), out int s) ? s : 1;
Console.WriteLine(Session.Help);
Session.Start(seed);
string line;
while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Session.Command(line);
}
