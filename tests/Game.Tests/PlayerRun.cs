using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Game.Tests
{
    /// <summary>
    /// Runs the program as `dotnet run --project Player -- --script FILE` does, in its own process
    /// (the game keeps its state in statics, as a fresh start has them), with its own empty
    /// persistent-data folder; returns what it printed.
    /// </summary>
    public static class PlayerRun
    {
        public static string RepoRoot([CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
        }

        public static string Run(string[] script, params string[] args)
        {
            string dir = Path.Combine(Path.GetTempPath(), "buyu-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "script.txt");
            File.WriteAllLines(file, script);
            ProcessStartInfo psi = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = RepoRoot(),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            psi.ArgumentList.Add("--script");
            psi.ArgumentList.Add(file);
            foreach (string a in args)
            {
                psi.ArgumentList.Add(a);
            }
            psi.Environment["TMPDIR"] = dir;
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                }
                return output + err.Result;
            }
        }
    }
}
