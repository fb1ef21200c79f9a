/*
 * These tests drive the built Android head as a separate dotnet process. They type console lines
 * into it and check both the printed output and the property store it writes. Each test deletes
 * the store first, so a Run sees saved sites only from earlier Runs in the same test. One test
 * also starts the server program on a loopback address.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Xunit;

namespace PelroRo.Tests {

  // Each test runs the app from a cleared store, typing on the device.
  public class AppTests {

    /// <summary>
    /// Enters site 7F000001 named Sede at the first prompt. It then taps the picker, presses
    /// AGGIUNGI and enters 7F000002 named Secondo.
    /// </summary>
    private const string TwoSites = "7F000001\nSede\ntap\nAGGIUNGI\n7F000002\nSecondo\n";

    private static readonly string Store = Path.Combine(AppContext.BaseDirectory, "PropertyStore.forms");

    /// <summary>
    /// File.Delete does not fail when the file is absent, so this also works when the store does
    /// not exist yet.
    /// </summary>
    public AppTests() => File.Delete(Store);

    private static Process Start(string Program, string Arguments = "") {
      // Both standard streams are redirected, so input can be typed in and output captured.
      return Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, Program) + " " + Arguments) { RedirectStandardInput = true, RedirectStandardOutput = true });
    }

    // The input stays open until the web view has made Loads loads.
    private static string Run(string Input, int Loads = 0) {
      ConcurrentQueue<string> Output = new ConcurrentQueue<string>();
      using (Process Device = Start("PelroRoDroid.dll")) {
        Device.OutputDataReceived += (S, E) => Output.Enqueue(E.Data);
        Device.BeginOutputReadLine();
        Device.StandardInput.Write(Input);
        // Polls every 100 ms, for about 10 seconds at most, until Loads lines starting with
        // [webview] have appeared. With Loads 0 it moves straight on.
        for (int I = 0 ; I < 100 && Output.Count(Line => Line?.StartsWith("[webview]") == true) < Loads ; I++) {
          Thread.Sleep(100);
        }
        // Closing input gives the device the end of input. That dismisses any open dialog or
        // prompt and ends the device's main loop, so WaitForExit returns.
        Device.StandardInput.Close();
        Device.WaitForExit();
      }
      // The null that marks the end of output joins as an empty piece, and TrimEnd then removes
      // the trailing newline.
      return string.Join("\n", Output).TrimEnd();
    }

    /// <summary>
    /// Values are stored as JSON text, so a string reads back with its quotes, as in "7F000001".
    /// </summary>
    private static string Stored(string Key) => JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Store))[Key];

    /// <summary>
    /// Splitting on Text yields one piece more than there are matches, so two matches give three
    /// pieces and a count of 2.
    /// </summary>
    private static int Count(string Output, string Text) => Output.Split(Text).Length - 1;

    [Fact]
    public void FirstStartPromptsUntilTheIdentifierIsValidThenSavesAndShowsTheSite() {
      string Output = Run("zz\n7F000001\nSede\n");
      Assert.Contains("[toast] Identificativo non valido", Output);
      // The prompt appears twice: once for the rejected zz and once more after it.
      Assert.Equal(2, Count(Output, "identificativo della sede"));
      Assert.Contains("[picker] Sede (7F000001)\n[webview] file:///android_asset/Splash/Splash.html", Output);
      Assert.Equal("\"7F000001\"", Stored("UrlKey"));
      Assert.Equal("{\"Sede\":\"7F000001\"}", Stored("UrlKeys"));
    }

    [Fact]
    public void RestartShowsTheStoredSiteWithoutPrompting() {
      Run("7F000001\nSede\n");
      string Output = Run("");
      Assert.DoesNotContain("[prompt]", Output);
      Assert.StartsWith("[picker] Sede (7F000001)", Output);
    }

    [Fact]
    public void PushTokenIsStoredAndMessageIsNotified() {
      Run("7F000001\nSede\n");
      Assert.Contains("[notification] Ciao: Prova", Run("token abc\npush Ciao|Prova\n"));
      Assert.Equal("\"abc\"", Stored("DeviceToken"));
    }

    [Fact]
    public void WebViewLoadsTheSplashPageThenTheSitesApplicationWithTheHeaders() {
      Process Server = Start("Server.dll", "127.0.0.3");
      try {
        while (!Server.StandardOutput.ReadLine().Contains("Now listening")) {
        }
        // The first Run waits for two loads: the splash page carrying the headers, then the URL
        // the server returns.
        Assert.Matches(@"\[webview\] file:///android_asset/Splash/Splash.html\n  PelroRoDroid: [\d.]+\n  DeviceToken: \n\[webview\] http://127.0.0.3/Default.aspx\n", Run("7F000003\nSede\n", 2));
        // After token abc is typed, the last load sends it as the DeviceToken header.
        Assert.EndsWith("[webview] http://127.0.0.3/Default.aspx\n  PelroRoDroid: 1.0.0.0\n  DeviceToken: abc", Run("token abc\n", 2));
      }
      finally {
        Server.Kill();
      }
    }

    [Fact]
    public void SiteWhoseServerDoesNotAnswerStaysOnTheSplashPage() {
      string Output = Run("7F000004\nSede\n", 2);
      Assert.Equal(2, Count(Output, "[webview] file:///android_asset/Splash/Splash.html"));
      Assert.DoesNotContain("http://", Output);
    }

    [Fact]
    public void AddingSiteMakesItCurrentAndCancellingKeepsTheAppOpen() {
      string Output = Run(TwoSites + "tap\nAGGIUNGI\nANNULLA\ntap\n");
      Assert.Equal("{\"Sede\":\"7F000001\",\"Secondo\":\"7F000002\"}", Stored("UrlKeys"));
      Assert.Equal("\"7F000002\"", Stored("UrlKey"));
      // The final dialog marks the current site with * and lists three buttons, which shows that
      // the second AGGIUNGI prompt was cancelled without closing the app.
      Assert.EndsWith("[dialog] Selezione sede\n  1 Sede (7F000001)\n  2 Secondo (7F000002) *\n  [OK] [AGGIUNGI] [ANNULLA]", Output);
    }

    [Fact]
    public void SwitchingSiteMakesItCurrentAndLoadsIt() {
      string Output = Run(TwoSites + "tap\n1\nOK\n");
      Assert.Equal("\"7F000001\"", Stored("UrlKey"));
      // Splash.html loads once for each site made current: the first site, the added one, and then
      // the switch back.
      Assert.Equal(3, Count(Output, "Splash.html"));
    }

    [Fact]
    public void ModifyingReplacesTheSelectedEntry() {
      Run(TwoSites + "tap\n1\nOK\nhold\nModifica\n7F000003\nTerzo\n");
      // Modifica replaced the first entry in its position and made it current.
      Assert.Equal("{\"Terzo\":\"7F000003\",\"Secondo\":\"7F000002\"}", Stored("UrlKeys"));
      Assert.Equal("\"7F000003\"", Stored("UrlKey"));
    }

    [Fact]
    public void DeletingMakesTheFirstSiteCurrentAndDeletingTheLastPromptsAgain() {
      Run(TwoSites + "hold\nElimina\n");
      Assert.Equal("{\"Sede\":\"7F000001\"}", Stored("UrlKeys"));
      Assert.Equal("\"7F000001\"", Stored("UrlKey"));
      // Deleting the only remaining site prompts for an identifier again and stores null as
      // UrlKey.
      Assert.EndsWith("identificativo della sede. [AVANTI] [ANNULLA]", Run("hold\nElimina\n"));
      Assert.Equal("null", Stored("UrlKey"));
    }

  } // AppTests

}
