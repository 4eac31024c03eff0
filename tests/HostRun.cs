using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the start (host/) as a player would: a fresh process with its own PlayerPrefs file, fed one
/// command a line, returning what it printed.
/// </summary>
public static class HostRun
{
    public static readonly string RepoRoot = FindRoot();

    private static string FindRoot()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "Game.slnx"))) return dir.FullName;
        throw new InvalidOperationException("no repository root");
    }

    public static string Run(string script, int seed = 1, Dictionary<string, object> prefs = null, string root = null)
    {
        var prefsFile = Path.Combine(Path.GetTempPath(), "bottle-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        if (prefs != null) File.WriteAllText(prefsFile, JsonSerializer.Serialize(prefs));
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--seed", seed.ToString(), "--prefs", prefsFile, "--root", root ?? RepoRoot })
            info.ArgumentList.Add(a);
        using var p = Process.Start(info);
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(script.Replace("\r", ""));
        p.StandardInput.Close();
        if (!p.WaitForExit(120000)) p.Kill();
        File.Delete(prefsFile);
        return output.Result + error.Result;
    }

    /// <summary>The `show` line of one object.</summary>
    public static string Line(string output, string pathEnd) =>
        output.Split('\n').FirstOrDefault(l => l.Contains(" | ") && l.Split(" | ")[0].EndsWith(pathEnd)) ?? throw new Xunit.Sdk.XunitException("no line for " + pathEnd + "\n" + output);

    public static string Text(string output, string pathEnd) => Regex.Match(Line(output, pathEnd), "text \"([^\"]*)\"").Groups[1].Value;

    public static float[] Pos(string output, string pathEnd)
    {
        var m = Regex.Match(Line(output, pathEnd), @"pos \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        return new[] { float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value) };
    }

    /// <summary>The names of the active root objects that start with a prefix, as `roots` lists them.</summary>
    public static List<string> Roots(string output, string prefix) =>
        output.Split('\n').Where(l => l.StartsWith(prefix) && l.Contains(" | active |")).Select(l => l.Split(" | ")[0]).ToList();

    /// <summary>What was printed after the first echo of the given command.</summary>
    public static string After(string output, string command)
    {
        int i = output.IndexOf("> " + command);
        return i < 0 ? throw new Xunit.Sdk.XunitException("no command " + command) : output.Substring(i);
    }
}
