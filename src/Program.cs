using System;
using System.Windows.Forms;

internal static class Program
{
    /// <summary>
    /// The program is started in the game server's folder.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.Run(new MainForm(new AppStorage(Environment.CurrentDirectory)));
    }
}
