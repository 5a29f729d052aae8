using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>Starts the game (or the scene named as the argument) and feeds it the player's commands from standard input, one a line, printing what follows.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.Write(GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"), args.Length > 0 ? args[0] : GameHost.FirstScene));
            string line;
            while (!Application.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.Write(GameHost.Command(line));
            }
        }
    }
}
