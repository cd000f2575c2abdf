// Starts the game: dotnet run --project host [-- --prefs FILE] [--seed N], then one command a line.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        var game = new Game(Console.Out, prefs, seed, paced: true);
        string line;
        while ((line = Console.ReadLine()) != null && game.Run(line)) { }
    }
}
