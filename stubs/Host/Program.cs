// The start: a console program that plays the Unity player's part. It creates the first scene's
// one object (a GameObject carrying AppLoader), runs frames, and reads typed commands from
// standard input, one a line; end of input quits the application.
using System;
using UnityEngine;
using SydaTia.Game;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.Out.Flush();
            var loader = new GameObject("AppLoader");
            loader.AddComponent<AppLoader>();
            // One second of frames lets the start flow finish before the first command.
            Engine.Run(1f);

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                CommandInterpreter.Execute(line, Console.Out);
            }

            Engine.Quit();
            return 0;
        }
    }
}
