// Stand-in for PellaNia.Archive.exe (the real one is a closed 7-Zip wrapper), written for this
// Debian/Mono machine: drops the key argument, turns '\' into '/' and "*.*" into "*",
// runs 7z from PATH with the rest (adding -t7z for "a") and exits with 7z's exit code.
using System;
using System.Diagnostics;
using System.Text;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: PellaNia.Archive.exe KEY <7z command> [args...]");
            return 7;
        }
        var line = new StringBuilder();
        for (int i = 1; i < args.Length; i++)
        {
            string a = args[i].Replace('\\', '/');
            if (a == "*.*") a = "*";
            line.Append(Quote(a)).Append(' ');
            // .spk/.cpk are unknown extensions to 7z, so name the format when creating
            if (i == 1 && a == "a") line.Append("-t7z ");
        }
        var psi = new ProcessStartInfo("7z", line.ToString().TrimEnd()) { UseShellExecute = false };
        try
        {
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("PellaNia.Archive: cannot run 7z: " + e.Message);
            return 2;
        }
    }

    // No backslashes are left, so double quotes with \" inside suit both Windows and Mono's parser.
    static string Quote(string s)
    {
        return "\"" + s.Replace("\"", "\\\"") + "\"";
    }
}
