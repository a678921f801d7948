using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the example host on its own data folder: the commands are typed into it as a player
/// would, and what it prints comes back. The folder (save file, settings, cloud) outlives the run, so
/// a second run starts where the first one stopped.
/// </summary>
public sealed class Session : IDisposable
{
    public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "basketball-" + Guid.NewGuid().ToString("N"));

    public Session()
    {
        Directory.CreateDirectory(DataPath);
    }

    public string Run(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(DataPath);
        using (var process = Process.Start(start))
        {
            var error = process.StandardError.ReadToEndAsync();
            foreach (var command in commands.Append("quit"))
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120000), "the host did not stop");
            Assert.True(process.ExitCode == 0 && error.Result.Length == 0, output + error.Result);
            Assert.DoesNotContain("Exception", output);
            return output;
        }
    }

    public PlayerData Save
    {
        get { return GameDataService.Deserialize<PlayerData>(File.ReadAllBytes(Path.Combine(DataPath, "player.gd"))); }
        set { File.WriteAllBytes(Path.Combine(DataPath, "player.gd"), GameDataService.Serialize(value)); }
    }

    /// <summary>
    /// The part of the output after the last `screen` command: what the player sees then.
    /// </summary>
    public static string LastScreen(string output)
    {
        return output.Substring(output.LastIndexOf("> screen", StringComparison.Ordinal));
    }

    public void Dispose()
    {
        Directory.Delete(DataPath, true);
    }
}
