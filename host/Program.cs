// The start: does the Unity player's part. Loads SCENE (default 0_Start), then runs the commands
// read from standard input, one a line, until it ends.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Player.Start(args.Length > 0 ? args[0] : "0_Start");
        string line;
        while ((line = Console.ReadLine()) != null) Player.Run(line);
    }
}
