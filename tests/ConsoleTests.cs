/*
 * Tests the window's opening state, running the game server, saving the log and saving or
 * reloading settings. Each test drives the form through Window.Run. It reaches private members by
 * name with window.Get and waits with window.Until, which polls a condition. The server tests
 * start the executables from the fixture's server folder and read their output from the log box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

public class ConsoleTests
{
    [Fact]
    public void WindowOpensWithEveryTextAndTheListsFilled()
    {
        Window.Run(window =>
        {
            TabControl tabs = window.Get<TabControl>("mainTabControl");
            Assert.Equal(new[] { "Console", "Config", "Members", "Bans", "About" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
            // Controls inside a Panel are flattened one level. Every control that isn't a list, a
            // text box or a grid must have text, and its name is the failure message.
            foreach (Control control in tabs.TabPages.Cast<Control>().SelectMany(page => page.Controls.Cast<Control>()).SelectMany(control => control is Panel ? control.Controls.Cast<Control>() : new[] { control }))
            {
                Assert.True(control is Panel || control is ListView || control is TextBox || control is PropertyGrid || control.Text.Length > 0, control.Name);
            }
            Assert.All(window.Get<ListView>("bansListView").Columns.Cast<ColumnHeader>().Concat(window.Get<ListView>("whitelistListView").Columns.Cast<ColumnHeader>()), column => Assert.NotEmpty(column.Text));
            // The grid edits the very Settings object that storage holds, so grid edits reach
            // Save.
            Assert.Same(window.Storage.GetSettings(), window.Get<PropertyGrid>("settingsPropertyGrid").SelectedObject);
            Assert.NotNull(window.Form.Icon);
            // The counts and names come from the fixture's member and ban files.
            Assert.Equal(new[] { "alice", "bob", "carol" }, window.Get<ListView>("adminsListView").Items.Cast<ListViewItem>().Select(item => item.Text));
            Assert.Equal(new[] { "dave" }, window.Get<ListView>("donatorsListView").Items.Cast<ListViewItem>().Select(item => item.Text));
            Assert.Equal(4, window.Rows("bansListView").Length);
            Assert.Equal(3, window.Rows("whitelistListView").Length);
        });
    }

    [Fact]
    public void StartRunsTheServerWithTheSettingsAndStopEndsIt()
    {
        Window.Run(window =>
        {
            TextBox log = window.Get<TextBox>("logTextBox");
            Button button = window.Get<Button>("startStopButton");
            // The server's output and exit reach the window on its own thread.
            bool offThread = false;
            // InvokeRequired is true when the event is raised off the UI thread, and |= keeps any
            // single true.
            log.TextChanged += (sender, e) => offThread |= log.InvokeRequired;
            button.TextChanged += (sender, e) => offThread |= button.InvokeRequired;
            window.Click("OnStartStopClick");
            Process server = window.Get<Process>("serverProcess");
            window.Until(() => log.Text.Contains("Listening for players"));
            // The arguments follow the settings in file order. The console server adds -console
            // before them and -log stdout after them.
            Assert.Contains("gsrvc.exe started with: -console -ServerName=My Server -Port=27015 -MaxPlayers=32 -ConsoleServer=True -log stdout", log.Text);
            Assert.Equal("Stop server", button.Text);
            window.Click("OnStartStopClick");
            window.Until(() => server.HasExited);
            Assert.Equal("Start server", button.Text);
            Assert.Empty(window.Dialogs);

            // The True/False setting picks the other executable and argument shape.
            Settings settings = window.Storage.GetSettings();
            // The value is set through the descriptor, as the grid would set it, and is not saved.
            // The next start uses the setting in memory.
            TypeDescriptor.GetProperties(settings)["ConsoleServer"].SetValue(settings, false);
            log.Text = string.Empty;
            window.Click("OnStartStopClick");
            window.Until(() => log.Text.Contains("Listening for players"));
            Assert.StartsWith("Console server is off", log.Text);
            // The replace turns CRLF into the platform's newline, so the check passes on either.
            // The line ending right after -ConsoleServer=False shows that no -log stdout follows.
            Assert.Contains("gsrv.exe started with: -windowed -ServerName=My Server -Port=27015 -MaxPlayers=32 -ConsoleServer=False" + Environment.NewLine, log.Text.Replace("\r\n", Environment.NewLine));
            // The setting is set back so that later starts in this test use the console executable
            // again.
            TypeDescriptor.GetProperties(settings)["ConsoleServer"].SetValue(settings, true);

            // A server that ends by itself turns the button back to Start.
            window.Get<Process>("serverProcess").Kill();
            window.Until(() => button.Text == "Start server");
            window.Click("OnStartStopClick");
            window.Until(() => log.Text.Contains("gsrvc.exe started"));
            server = window.Get<Process>("serverProcess");

            // Closing the window ends the server. The runtime raises its exit on another thread, where
            // the test host drops an exception: raised there again, it must not reach the window.
            window.Form.Close();
            window.Until(() => server.HasExited);
            // Process's private OnExited is called on a pool thread. Record.Exception gives null
            // only if nothing escaped that call.
            Assert.Null(Record.Exception(() => Task.Run(() => typeof(Process).GetMethod("OnExited", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(server, null)).Wait()));
            // Every text change of the log and the button was seen on the UI thread.
            Assert.False(offThread);
        });
    }

    [Fact]
    public void SaveLogWritesTheLogToTheChosenFile()
    {
        Window.Run(window =>
        {
            string path = Path.Combine(window.ServerDirectory, "log.txt");
            TextBox log = window.Get<TextBox>("logTextBox");
            window.Click("OnStartStopClick");
            window.Until(() => log.Text.Contains("Listening for players"));
            // Window.Pick answers the save dialog with this path.
            window.Click("OnSaveLogClick", Window.Pick(path));
            Assert.Equal(log.Text, File.ReadAllText(path));
        });
    }

    [Fact]
    public void SettingsSaveToTheFileAndReloadFromIt()
    {
        // The settings file sits in the program's base directory, the data folder of AppStorage.
        // Its text is kept and restored in finally, so the other tests read it unchanged.
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.ini");
        string original = File.ReadAllText(path);
        try
        {
            Window.Run(window =>
            {
                Settings settings = window.Storage.GetSettings();
                PropertyDescriptorCollection rows = TypeDescriptor.GetProperties(settings);
                // ConsoleServer=True parsed as a bool, so the grid shows it as a bool.
                Assert.Equal(typeof(bool), rows["ConsoleServer"].PropertyType);
                rows["ServerName"].SetValue(settings, "Edited Name");
                window.Click("OnSaveSettingsClick");
                Assert.Contains("ServerName=Edited Name", File.ReadAllLines(path));
                // The file is edited behind the window, so only a reload can show the new value.
                // "8" stays a string because it is not True or False.
                File.WriteAllText(path, File.ReadAllText(path).Replace("MaxPlayers=32", "MaxPlayers=8"));
                window.Click("OnReloadSettingsClick");
                Assert.Equal("8", TypeDescriptor.GetProperties(settings)["MaxPlayers"].GetValue(settings));
            });
        }
        finally
        {
            File.WriteAllText(path, original);
        }
    }
}
