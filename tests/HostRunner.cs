using System;
using System.Diagnostics;
using System.IO;

namespace FarseerGames.Tests
{
    /// <summary>
    /// Plays a game through the host (stubs/SilverlightHost) in its own process, as the browser plug-in would:
    /// the game's statics live for one process, so each played session gets a process of its own.
    /// </summary>
    public class HostRunner
    {
        private readonly string storage = Path.Combine(Path.GetTempPath(), "diver-tests-" + Guid.NewGuid().ToString("N"));

        public string Run(string game, params string[] lines)
        {
            Directory.CreateDirectory(storage);
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "SilverlightHost.dll") + " " + game);
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.Environment["SILVERLIGHT_STORAGE"] = storage;
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Write(string.Join("\n", lines) + "\n");
                process.StandardInput.Close();
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(output + error.Result);
                return output;
            }
        }
    }
}
