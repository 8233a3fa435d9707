// The host: an example program that does the engine's part. It builds the scenes in code, runs
// the frames and turns typed commands into taps and drags.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Game.Start(prefs, seed);
        while (true)
        {
            Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null || !Game.Execute(line)) break;
        }
    }
}
