// Runs the player as a user would: a fresh process with its own prefs file and a command script.
using System.Diagnostics;

public sealed class PlayerRun : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "bb-" + Guid.NewGuid().ToString("N") + ".prefs");

    /// Environment variables of the player process (e.g. LC_ALL for the device language).
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

    /// Runs the script (one command a line) and returns what the player printed on stdout.
    public string Run(string script, params string[] options)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var variable in Environment) info.Environment[variable.Key] = variable.Value;
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        foreach (var option in new[] { "--prefs", Prefs, "--seed", "1" }.Concat(options)) info.ArgumentList.Add(option);
        using var process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(script.Replace("; ", "\n") + "\nquit\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        if (!process.WaitForExit(120000)) { process.Kill(); throw new TimeoutException(output); }
        Log = error.Result;
        return output;
    }

    /// What the run wrote on stderr (Debug.Log and the Android/SDK stand-ins' logs).
    public string Log { get; private set; }

    public void Dispose() { File.Delete(Prefs); }
}
