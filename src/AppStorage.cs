using System;
using System.IO;

/// <summary>
/// Holds the folders and the objects that the window reads and writes. The server folder holds
/// what the server owns (its ban file and member lists); the data folder is the program's own,
/// with its settings file.
/// </summary>
public sealed class AppStorage
{
    private string serverDirectory;

    private Settings settings;

    private MemberListLoader accessList;

    private ConfigLoader banList;

    public AppStorage(string serverDirectory)
    {
        this.serverDirectory = serverDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        this.settings = new Settings(this.GetDataDirectory() + "settings.ini");
        this.accessList = new MemberListLoader(this);
        this.banList = new ConfigLoader(this);
    }

    public string GetServerDirectory()
    {
        return this.serverDirectory;
    }

    public string GetDataDirectory()
    {
        return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
    }

    public Settings GetSettings()
    {
        return this.settings;
    }

    public MemberListLoader GetAccessList()
    {
        return this.accessList;
    }

    public ConfigLoader GetBanList()
    {
        return this.banList;
    }
}
