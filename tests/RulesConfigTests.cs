// Remote config: ZenConfigRequest reads the server's item list (JsonArrayUtility.FromJsonArray) into
// ZenConfigRequest / Configuration fields (AdTest: the job test); served by the ConfigServer stand-in.
using System.Diagnostics;
using System.Globalization;
using CalbeTor;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared "engine" collection runs this serially with the other tests that set the same static
/// Host, culture and Configuration fields.
/// </summary>
[Collection("engine")]
public class RulesConfigTests
{
    [Fact]
    public void ServerItemsSetTheConfiguration()
    {
        string items = Path.GetTempFileName();
        // Five items: Shutdown, MarketId, InterPeriod 42.5, CrazyAdWaitTimes 0.5 and
        // CrazyTimeScore_Mode_7 1.5, which the asserts below expect at index 3 of
        // CrazyTimeScoreRate.
        File.WriteAllText(items, "[{\"conKey\":\"shutdown2d_190713\",\"conValue\":\"yes\"},{\"conKey\":\"marketid\",\"conValue\":\"m7\"}," +
            "{\"conKey\":\"InterPeriod\",\"conValue\":\"42.5\"}," +
            "{\"conKey\":\"CrazyAdWaitTimes\",\"conValue\":\"0.5\"},{\"conKey\":\"CrazyTimeScore_Mode_7\",\"conValue\":\"1.5\"}]");
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ConfigServer.dll"));
        info.ArgumentList.Add("0");
        info.ArgumentList.Add(items);
        using var server = Process.Start(info);
        var culture = CultureInfo.CurrentCulture;
        // Stderr is redirected, so its lines are read asynchronously and dropped to keep that pipe
        // drained while the test runs.
        server.ErrorDataReceived += (s, e) => { };
        server.BeginErrorReadLine();
        try
        {
            ZenConfigRequest.Host = server.StandardOutput.ReadLine().Substring("listening ".Length).TrimEnd('/');
            Engine.Reset();
            // The server's numbers are dotted whatever the device's locale.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            new GameObject("ZenConfigRequest").AddComponent<ZenConfigRequest>();
            // Frames run until Shutdown reads "yes" or 10 s of wall-clock time pass; on timeout
            // the asserts below fail.
            var clock = Stopwatch.StartNew();
            while (ZenConfigRequest.Shutdown != "yes" && clock.Elapsed.TotalSeconds < 10) Engine.Frame();

            Assert.Equal("yes", ZenConfigRequest.Shutdown);
            Assert.Equal("m7", ZenConfigRequest.MarketId);
            Assert.Equal(42.5f, Configuration.InterShowPeriod);
            // The served 0.5 leaves the field at 3.
            Assert.Equal(3f, Configuration.CrazyAdWaitTimes); // values of 1 or less are ignored
            Assert.Equal(new[] { 1f, 1f, 1f, 1.5f, 1f, 1f }, Configuration.CrazyTimeScoreRate);
        }
        finally
        {
            // Every static the test changed goes back to the value the other tests expect,
            // including the same Host that RulesGame.Start sets.
            CultureInfo.CurrentCulture = culture;
            server.Kill();
            File.Delete(items);
            ZenConfigRequest.Shutdown = ZenConfigRequest.MarketId = string.Empty;
            ZenConfigRequest.Host = "http://127.0.0.1:9";
            Configuration.InterShowPeriod = 60f;
            Configuration.CrazyTimeScoreRate[3] = 1f;
        }
    }
}
