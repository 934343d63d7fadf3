// Starts the host on the title screen and plays the commands read from standard input.
using System;

Host.Start(Console.Out);
string line;
while ((line = Console.ReadLine()) != null && !Host.Do(line))
{
}
