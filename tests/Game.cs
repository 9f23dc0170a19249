using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

// Runs the example (the host with its levels) in a process of its own, so every run starts with fresh statics.
static class Game
{
    public const string Menu = "wait 6.1\n";
    public const string Options = Menu + "tap 600 680\n";
    public const string GalaxySelection = Options + "tap 270 420\ntap 512 680\ntap 512 493\nwait 2.5\n";
    public const string NewGalaxy = GalaxySelection + "tap 678 251\ntap 500 280\ntype Andromeda\ntap 512 518\nwait 0.1\n";
    // In the galaxy editor: pick Bass 1 from the library and drag it onto the star; then Bass 2, dropped on the star's centre.
    public const string AddOne = NewGalaxy + "tap 972 72\ntap 972 72\npress 527 222\nmove 300 300 0.5\nrelease\nwait 0.1\n";
    public const string AddTwo = AddOne + "tap 972 160\npress 527 222\nmove 172 384 0.5\nrelease\nwait 0.1\n";
    public const string Save = "tap 57 700\nwait 0.1\n";

    public static string NewFolder() { return Directory.CreateTempSubdirectory().FullName; }

    public static string[] Run(string commands, string data = null, string culture = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = data ?? NewFolder();
        if (culture != null) start.Environment["LC_ALL"] = culture;
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(commands);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }
    }

    // The output cut at each `show`: [0] is what came before the first.
    public static string[] Shows(string[] output) { return string.Join("\n", output).Split("screen "); }

    // The lines of the last `show` in the output.
    public static string[] LastShow(string[] output)
    {
        int start = Array.FindLastIndex(output, l => l.StartsWith("screen "));
        return output.Skip(start).TakeWhile(l => l != "end").ToArray();
    }
}
