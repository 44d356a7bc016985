using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The engine's part: loads Main as the game starts there, plays the typed commands, then prints
    /// the screen. Usage: [--seed N] [--prefs FILE] [SCRIPT]; commands come from stdin when no
    /// script is given.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--seed")
                    UnityEngine.Random.InitState(int.Parse(args[++i]));
                else if (args[i] == "--prefs")
                    PlayerPrefs.UseFile(args[++i]);
                else
                    script = args[i];
            }
            Scenes.Start();
            TextReader input = script == null ? Console.In : new StreamReader(script);
            for (string line = input.ReadLine(); line != null; line = input.ReadLine())
                Commands.Run(line);
            Console.Write(Commands.Show());
        }
    }
}
