using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Tests
{
    /// <summary>Starts the built programs in bin/ under mono, as a user does, and makes input files.</summary>
    static class Run
    {
        public static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

        public static (int Code, string Out, string Err) Exe(string exe, string workDir, string ini, params string[] args)
        {
            using (var p = Start(exe, workDir, ini, args))
            {
                string o = p.StandardOutput.ReadToEnd(), e = p.StandardError.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, o, e);
            }
        }

        public static Process Start(string exe, string workDir, string ini, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = workDir ?? Bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (ini != null) info.EnvironmentVariables["XDWAPI_INI"] = ini;
            return Process.Start(info);
        }

        /// <summary>A new empty folder.</summary>
        public static string Dir()
        {
            string d = Path.Combine(Path.GetTempPath(), "xdwtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>Runs a command of this machine (ImageMagick, openssl) and returns its output.</summary>
        public static string Cmd(string file, string args)
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(info))
            {
                string o = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return o;
            }
        }

        /// <summary>A PNG of w x h pixels at 150 dpi with the text on it, turned by degrees.</summary>
        public static string Image(string dir, string name, string text, int w = 1600, int h = 400, int degrees = 0)
        {
            string path = Path.Combine(dir, name);
            Cmd("convert", $"-size {w}x{h} -density 150 -units PixelsPerInch xc:white -pointsize 48 -annotate +50+150 \"{text}\" -annotate +50+250 \"{text}\" -rotate {degrees} \"{path}\"");
            return path;
        }

        public static string Hex(byte[] b) => b.Length == 0 ? "-" : BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
        public static string Hex(string s) => Hex(Encoding.UTF8.GetBytes(s));

        /// <summary>The host stand-in's page line for an image file (size in 1/100 mm at 150 dpi).</summary>
        public static string Page(string png, int w = 1600, int h = 400) =>
            $"page {w * 2540 / 150} {h * 2540 / 150} 0 {Hex("png")} {Hex(File.ReadAllBytes(png))}\n";

        /// <summary>Writes a document in the host stand-in's format with the given page lines.</summary>
        public static string Doc(string path, params string[] lines)
        {
            File.WriteAllText(path, "XDWSTUB DOC\n" + string.Concat(lines));
            return path;
        }

        /// <summary>The digest a signature records: FNV-1a 64 of the document's lines other than the sign lines.</summary>
        public static string Digest(string body)
        {
            ulong x = 0xcbf29ce484222325;
            foreach (byte c in Encoding.UTF8.GetBytes(body)) { x ^= c; x *= 0x100000001b3; }
            return x.ToString("x16");
        }
    }
}
