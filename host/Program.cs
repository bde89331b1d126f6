using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game: dotnet run --project host [music.wav]. Commands come one a line from standard
/// input; the preferences are kept in game.prefs in the working folder.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        AudioClip music = null;
        if (args.Length > 0)
        {
            try { music = Wav.Read(args[0]); }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("cannot read " + args[0] + ": " + e.Message);
                return 1;
            }
        }
        Game.Start("game.prefs", music);
        string line;
        while ((line = Console.ReadLine()) != null && Game.Run(line)) { }
        return 0;
    }
}
