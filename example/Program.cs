// The host: does Unity's part for the scripts. It registers a builder for each scene and prefab, loads the
// start scene, runs the player loop and passes the user's commands in, one a line.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Scenes.RegisterAll();
            Engine.LoadScene(args.Length > 0 ? args[0] : "ComposeGameMenu");
            Engine.Step();
            string line;
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit") break;
                if (line.Length == 0 || line.StartsWith("#")) continue;
                try
                {
                    string result = Host.Command(line);
                    if (result.Length > 0) Console.WriteLine(result);
                }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
            if (Engine.quitRequested) Console.WriteLine("(the application quit)");
        }
    }
}
