using System;

// The start: builds the scene and reads commands, one a line, until "quit" or the end of input.
UnityEngine.Application.quitting += () => Host.quit = true;
Host.Start();
Print();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    string error = Host.Run(line);
    if (error != null) Console.WriteLine(error);
    Print();
}

static void Print()
{
    foreach (string screenLine in Host.Screen()) Console.WriteLine("  " + screenLine);
}
