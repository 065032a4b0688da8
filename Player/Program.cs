// The start: does the Unity player's part around the game's scripts. It runs the editor step that
// builds the GameConfig asset, registers the scene builders, loads the first scene and runs frames,
// reading typed commands from stdin or from --script FILE.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string script = null;
            string scene = Scenes.Logo;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--script" && i + 1 < args.Length)
                {
                    script = args[++i];
                }
                else if (args[i] == "--scene" && i + 1 < args.Length)
                {
                    scene = args[++i];
                }
            }
            Commands commands = Start(scene, Console.Out);
            TextReader input = script != null ? new StreamReader(script) : Console.In;
            string line;
            while (!commands.m_bQuit && (line = input.ReadLine()) != null)
            {
                try
                {
                    commands.Run(line);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            commands.Quit();
            return 0;
        }

        /// <summary> Builds the config asset, registers the scenes and loads the first one. </summary>
        public static Commands Start(string scene, TextWriter output)
        {
            Happy_BuYu.Data.BY_ConfGameDataEditor.Build();
            Scenes.Register();
            Application.LoadLevel(scene);
            Commands commands = new Commands(output);
            commands.Wait(EngineHost.FrameStep);
            return commands;
        }
    }
}
