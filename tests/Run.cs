using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>Starts the built programs in bin/ under mono, as a user does.</summary>
    static class Run
    {
        public static readonly string Bin = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

        public static (int Code, string Out, string Err) Exe(string exe, string workDir, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + string.Join(" ", System.Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                WorkingDirectory = workDir ?? Bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var p = Process.Start(info))
            {
                string o = p.StandardOutput.ReadToEnd(), e = p.StandardError.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, o, e);
            }
        }
    }
}
