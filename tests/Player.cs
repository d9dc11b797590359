using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host as a player would: a new process in its own folder, fed commands.</summary>
static class Player
{
    public static string NewFolder() => Directory.CreateTempSubdirectory("car-game-").FullName;

    /// <summary>
    /// Runs the host with the commands, one a line ("sleep SECONDS" waits here, in real time), then
    /// quits it; gives what it printed. The fixed ad addresses go to the proxy, on this machine.
    /// </summary>
    public static string Play(string commands, string folder = null, string language = "en_US.UTF-8", string proxy = "http://127.0.0.1:9")
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = folder ?? NewFolder(),
        };
        start.Environment["LANG"] = start.Environment["LC_ALL"] = language;
        start.Environment["http_proxy"] = proxy;
        using Process host = Process.Start(start);
        var output = host.StandardOutput.ReadToEndAsync();
        foreach (string line in commands.Split('\n'))
        {
            if (line.StartsWith("sleep ")) Thread.Sleep((int)(float.Parse(line[6..]) * 1000));
            else host.StandardInput.WriteLine(line);
            host.StandardInput.Flush();
        }
        host.StandardInput.WriteLine("quit");
        host.StandardInput.Close();
        Assert.True(host.WaitForExit(60000), "the host did not quit");
        Assert.Equal(0, host.ExitCode);
        return output.Result;
    }

    /// <summary>What each "show" listed, with what was printed after it up to the next one.</summary>
    public static string[] Shows(string output) => output.Split("scene ").Skip(1).ToArray();

    public static Dictionary<string, string> Prefs(string folder) =>
        JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
}
