using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace obteNix.Tests
{
    /// <summary>
    /// A temporary folder that is both the working folder of a run and the HOME of the programs,
    /// so each test starts from a fresh trial and its own settings.
    /// </summary>
    public sealed class Sandbox : IDisposable
    {
        public static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "obtenix-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>Environment variables set for the programs run from here.</summary>
        public readonly System.Collections.Generic.Dictionary<string, string> Env = new System.Collections.Generic.Dictionary<string, string>();

        static Sandbox()
        {
            // the languages are loaded once a process, as the programs do at their start
            new Settings().LoadLanguages();
        }

        public Sandbox()
        {
            Directory.CreateDirectory(Dir);
        }

        public string this[string relative] => Path.Combine(Dir, relative);

        public string Write(string relative, string text)
        {
            string path = this[relative];
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Runs the console builder as a user would, from this folder.</summary>
        public int RunCmd(out string output, params string[] args)
        {
            return RunCmdAt(null, out output, args);
        }

        /// <summary>Runs the console builder with the clock moved by faketime (e.g. "+22d").</summary>
        public int RunCmdAt(string clockOffset, out string output, params string[] args)
        {
            var psi = new ProcessStartInfo(clockOffset == null ? "mono" : "faketime")
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            var sb = new StringBuilder(clockOffset == null ? "" : "-f " + clockOffset + " mono ");
            sb.Append("\"" + Path.Combine(BinDir, "obteNix.cmd.exe") + "\"");
            foreach (string a in args)
                sb.Append(" \"").Append(a).Append('"');
            psi.Arguments = sb.ToString();
            psi.EnvironmentVariables["HOME"] = Dir;
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var kv in Env)
                psi.EnvironmentVariables[kv.Key] = kv.Value;

            using (Process p = Process.Start(psi))
            {
                string err = null;
                p.ErrorDataReceived += (s, e) => { if (e.Data != null) err += e.Data + "\n"; };
                p.BeginErrorReadLine();
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                output += err;
                return p.ExitCode;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
