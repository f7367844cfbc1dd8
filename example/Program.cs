// The start: the host runs the game from the title scene, one typed command a line.
using System;

var host = new Host(Console.WriteLine);
string line;
while ((line = Console.ReadLine()) != null) host.Do(line);
