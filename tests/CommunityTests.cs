/*
 * Runs window and resolver tests against a Python script from stubs/ that answers the program's
 * community web requests. xUnit builds one CommunityStandIn for the whole class and disposes it
 * after the class's tests. Window.Run drives the main form, and Window.Type and Window.Press
 * answer the dialogs that each click opens. window.Dialogs records the title of every dialog
 * shown, in order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The stand-in community service of stubs/, reached as a proxy, as http_proxy points the program
/// at it.
/// </summary>
public sealed class CommunityStandIn : IDisposable
{
    private readonly Process process;

    public CommunityStandIn()
    {
        // Port 0 makes the system pick a free port. The listener is stopped at once to free that
        // port for the script.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        this.process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Window.Root, "stubs", "community.py") + "\" " + port) { UseShellExecute = false });
        // Polls up to 100 times, 100 ms apart (about ten seconds), until the script accepts a
        // connection. If it never does, the loop ends quietly and the tests fail later on.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
        // The proxy is process-wide and is set before any test in the class runs, so every
        // WebRequest the window makes goes to the script.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
    }

    public void Dispose()
    {
        // Kill ends the script once the class's tests are done.
        this.process.Kill();
    }
}

public class CommunityTests : IClassFixture<CommunityStandIn>
{
    [Fact]
    public void AddBanResolvesTheInputToItsKeyAndNameAndRefusesDuplicates()
    {
        Window.Run(window =>
        {
            // STEAM_0:1:5 maps to the key ending 0x0B, since 5 × 2 + 1 = 11. The 64-bit id gives
            // 76561197960266000 − 76561197960265728 = 272 = 0x110.
            window.Click("OnAddBanClick", Window.Type("STEAM_0:1:5"));
            window.Click("OnAddBanClick", Window.Type("76561197960266000"));
            // alice resolves to the same key as STEAM_0:1:5, so a second dialog titled Already
            // listed follows the prompt. For nobody, an Error dialog follows it.
            window.Click("OnAddBanClick", Window.Type("alice"), Window.Press(DialogResult.OK));
            window.Click("OnAddBanClick", Window.Type("nobody"), Window.Press(DialogResult.OK));
            Assert.Equal(new[] { "Add ban", "Add ban", "Add ban", "Already listed", "Add ban", "Error" }, window.Dialogs);
            ListView bans = window.Get<ListView>("bansListView");
            // The first four rows come from the fixture's ban file. Only the two accepted inputs
            // are added after them, each with the name fetched for its key.
            Assert.Equal(new[] { "True 0x011000010000000B Alice", "True 0x0110000100000110 (profile not found)" }, bans.Items.Cast<ListViewItem>().Skip(4).Select(item => item.Text + " " + item.SubItems[1].Text + " " + item.SubItems[2].Text));
            // Both new rows are toggled, then row 5 is deselected. Remove therefore takes only the
            // Alice row and leaves 0x110 last, now disabled.
            window.Select("bansListView", 4, 5);
            window.Click("OnToggleBanClick");
            bans.Items[5].Selected = false;
            window.Click("OnRemoveBanClick");
            Assert.Equal("False 0x0110000100000110", window.Rows("bansListView").Last());
        });
    }

    [Fact]
    public void DownloadMergesTheSharedListBeforeTheRowsShown()
    {
        Window.Run(window =>
        {
            window.Click("OnDownloadBansClick", Window.Press(DialogResult.Yes));
            Assert.Equal(new[] { "True 0x0110000100000005", "True 0x0110000100000ABC", "False 0x011000010000002A", "True 0x0110000100000101", "False 0x0110000100000200" }, window.Rows("bansListView"));
            Assert.Equal(new[] { "True 203.0.113.50", "True 203.0.113.7", "False 203.0.113.8", "True 198.51.100.20" }, window.Rows("whitelistListView"));
        });
    }

    [Fact]
    public void RefreshFetchesEveryBansNameFromItsProfile()
    {
        Window.Run(window => window.Click("OnRefreshNamesClick", Window.Press(DialogResult.Yes)));
        // A profile response that is collected unclosed keeps its connection taken, and Mono allows
        // two a host: collected here, as time between two clicks does, such responses would stop the
        // next refresh.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // Only this second run checks the names. Each of the four fixture bans gets a name, or
        // "(profile not found)" where the script has no profile.
        Window.Run(window =>
        {
            window.Click("OnRefreshNamesClick", Window.Press(DialogResult.Yes));
            Assert.Equal(new[] { "Griefer One", "Camper", "Cheater", "(profile not found)" }, window.Get<ListView>("bansListView").Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text));
        });
    }

    [Fact]
    public void ResolveIdPutsTheConvertedIdOnTheClipboardOrShowsAnError()
    {
        Window.Run(window =>
        {
            window.Get<TextBox>("resolveIdTextBox").Text = "STEAM_0:1:5";
            window.Click("OnResolveIdClick", Window.Press(DialogResult.OK));
            // 76561197960265739 is 76561197960265728 + 11, the same account as STEAM_0:1:5.
            Assert.Equal("76561197960265739", Clipboard.GetText());
            // An empty input gives an Error dialog instead of the ID resolved dialog.
            window.Get<TextBox>("resolveIdTextBox").Text = string.Empty;
            window.Click("OnResolveIdClick", Window.Press(DialogResult.OK));
            Assert.Equal(new[] { "ID resolved", "Error" }, window.Dialogs);
        });
    }

    [Fact]
    public void ResolverConvertsEveryFormOfId()
    {
        Window.OnUiThread(() =>
        {
            // A 64-bit id, a profile link by number, a profile link by name and a bare name all
            // give the STEAM_ form.
            Assert.Equal("STEAM_0:1:5", SteamIdResolver.ResolveSteamId("76561197960265739"));
            Assert.Equal("STEAM_0:1:5", SteamIdResolver.ResolveSteamId("http://steamcommunity.com/profiles/76561197960265739"));
            Assert.Equal("STEAM_0:1:5", SteamIdResolver.ResolveSteamId("http://steamcommunity.com/id/Alice"));
            Assert.Equal("STEAM_0:1:5", SteamIdResolver.ResolveSteamId("Alice"));
            // The STEAM_ form converts the other way, and its prefix is matched in any case.
            Assert.Equal("76561197960265739", SteamIdResolver.ResolveSteamId("steam_0:1:5"));
        });
    }

    [Fact]
    public void ResolverErrorsStartWithTheErrorPrefix()
    {
        Window.OnUiThread(() =>
        {
            // Failures come back as strings that start with "Error: ", not as exceptions.
            Assert.Equal("Error: Empty input.", SteamIdResolver.ResolveSteamId(string.Empty));
            Assert.Equal("Error: The input is too long.", SteamIdResolver.ResolveSteamId(new string('a', 81)));
            Assert.Equal("Error: Malformed ID.", SteamIdResolver.ResolveSteamId("STEAM_0:1"));
            Assert.Equal("Error: Malformed ID.", SteamIdResolver.ResolveSteamId("76561197960265728"));
            Assert.Equal("Error: No profile has that name.", SteamIdResolver.ResolveSteamId("nobody"));
            // A link to any other host is refused before any lookup.
            Assert.Equal("Error: Not a community profile link: http://example.org/id/alice", SteamIdResolver.ResolveSteamId("http://example.org/id/alice"));
            // A community link whose name has no profile reports the link, where the bare name
            // nobody gives No profile has that name.
            Assert.Equal("Error: Not a community profile link: http://steamcommunity.com/id/nobody", SteamIdResolver.ResolveSteamId("http://steamcommunity.com/id/nobody"));
        });
    }
}
