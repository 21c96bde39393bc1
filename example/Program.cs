using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The console host: it plays Unity's part for the game's scripts. It builds the scene, runs
    /// the frames and takes the user's taps and swipes as typed commands, one a line:
    /// tap NAME, swipe up|down|left|right, drag NAME DX, network on|off, wait SECONDS.
    /// After each command it prints what the open screen shows.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "host-data");
            var host = new Host(SceneBuilder.Build());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine($"> {line.Trim()}");
                try
                {
                    Console.Write(host.Run(line));
                }
                catch (Exception exception) when (exception is InvalidOperationException || exception is IndexOutOfRangeException || exception is FormatException)
                {
                    Console.WriteLine($"cannot do that: {exception.Message}");
                }
            }

            return 0;
        }
    }
}
