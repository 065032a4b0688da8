using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs the program as `dotnet run --project Player -- --script FILE` does, in its own process
    /// (the game keeps its state in statics, as a fresh start has them), in a folder of its own:
    /// a copy of Assets/ (config edits apply to the copy), the developer's pook_line/config.txt
    /// beside it, and its own persistent data.
    /// </summary>
    public class PlayerRun
    {
        public readonly string m_dir;
        public string AssetsDir { get { return Path.Combine(m_dir, "Assets"); } }

        public PlayerRun()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "buyu-test-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(RepoRoot(), "Assets"), AssetsDir);
        }

        public static string RepoRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
            {
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            }
            foreach (string d in Directory.GetDirectories(from))
            {
                Copy(d, Path.Combine(to, Path.GetFileName(d)));
            }
        }

        /// <summary> The developer switches GameSet reads (key=value lines). </summary>
        public PlayerRun DevConfig(string text)
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "pook_line"));
            File.WriteAllText(Path.Combine(m_dir, "pook_line", "config.txt"), text);
            return this;
        }

        /// <summary> The Obnenix login panel (infull_type 0); the shipped config takes the LINE type. </summary>
        public PlayerRun Obnenix()
        {
            return Set("Resources/BY/Common/Profiles/centerManager.txt", "infull_type", "0");
        }

        /// <summary> Replaces one key's value in a config file of the copy. </summary>
        public PlayerRun Set(string assetsFile, string key, string value)
        {
            string path = Path.Combine(AssetsDir, assetsFile);
            List<string> lines = new List<string>(File.ReadAllLines(path));
            int i = lines.FindIndex(l => l.StartsWith(key + "="));
            lines[i] = key + "=" + value;
            File.WriteAllLines(path, lines);
            return this;
        }

        /// <summary> Set by a test that expects the program to print an exception. </summary>
        public bool m_bExpectException;

        /// <summary> Runs the script (one command a line) and returns what the program printed; an exception printed fails the test. </summary>
        public string Run(params string[] script)
        {
            string file = Path.Combine(m_dir, "script.txt");
            File.WriteAllLines(file, script);
            ProcessStartInfo psi = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = m_dir,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            psi.ArgumentList.Add("--script");
            psi.ArgumentList.Add(file);
            foreach (string a in m_args)
            {
                psi.ArgumentList.Add(a);
            }
            psi.Environment["TMPDIR"] = m_dir;
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                }
                output += err.Result;
                if (!m_bExpectException)
                {
                    Match thrown = Regex.Match(output, @".*\.\w*Exception\b.*(\n\s+at .*)*");
                    Assert.False(thrown.Success, "the program printed an exception: " + thrown.Value);
                }
                return output;
            }
        }

        private readonly List<string> m_args = new List<string>();

        public PlayerRun Args(params string[] args)
        {
            m_args.AddRange(args);
            return this;
        }
    }
}
