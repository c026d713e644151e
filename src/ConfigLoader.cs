using System.Collections.Generic;

/// <summary>
/// The ban list and whitelist of the server's ban file. An entry whose key is exactly an enabled
/// or disabled key is a main entry; one whose key starts with such a key and goes on (another form
/// of the same key, such as an indexed one) is an extra entry. Save Bans writes them all back
/// under the plain keys.
/// </summary>
public sealed class ConfigLoader
{
    private AppStorage storage;

    private List<ConfigLoader.ValueEntry> bans;

    private List<ConfigLoader.ValueEntry> extraBans;

    private List<ConfigLoader.FlagEntry> whitelist;

    private List<ConfigLoader.FlagEntry> extraWhitelist;

    private IniDocument document;

    public ConfigLoader(AppStorage storage)
    {
        this.storage = storage;
    }

    public List<ConfigLoader.ValueEntry> GetBans()
    {
        return this.bans;
    }

    public List<ConfigLoader.ValueEntry> GetExtraBans()
    {
        return this.extraBans;
    }

    public List<ConfigLoader.FlagEntry> GetWhitelist()
    {
        return this.whitelist;
    }

    public List<ConfigLoader.FlagEntry> GetExtraWhitelist()
    {
        return this.extraWhitelist;
    }

    public IniDocument GetDocument()
    {
        return this.document;
    }

    public void Reload()
    {
        this.bans = new List<ConfigLoader.ValueEntry>();
        this.extraBans = new List<ConfigLoader.ValueEntry>();
        this.whitelist = new List<ConfigLoader.FlagEntry>();
        this.extraWhitelist = new List<ConfigLoader.FlagEntry>();
        this.document = new IniDocument(this.storage.GetServerDirectory() + "bans.ini");
        IniDocument.IniSection section = this.document.GetSections()[StringDecoder.DecodeString(-2132920362)];
        if (section == null)
        {
            return;
        }
        string banKey = StringDecoder.DecodeString(-2132920405);
        string disabledBanKey = StringDecoder.DecodeString(-2132920439);
        string whitelistKey = StringDecoder.DecodeString(-2132920424);
        string disabledWhitelistKey = StringDecoder.DecodeString(-2132920449);
        foreach (KeyValuePair<string, string> entry in section.GetEntries())
        {
            string key = entry.Key;
            bool main = key.Equals(banKey) || key.Equals(disabledBanKey) || key.Equals(whitelistKey) || key.Equals(disabledWhitelistKey);
            if (key.StartsWith(banKey) || key.StartsWith(disabledBanKey))
            {
                (main ? this.bans : this.extraBans).Add(new ConfigLoader.ValueEntry(key.StartsWith(banKey), entry.Value));
            }
            else if (key.StartsWith(whitelistKey) || key.StartsWith(disabledWhitelistKey))
            {
                // Save Bans puts a prefix before each address.
                string address = entry.Value.Replace(StringDecoder.DecodeString(-2132920469), string.Empty);
                (main ? this.whitelist : this.extraWhitelist).Add(new ConfigLoader.FlagEntry(key.StartsWith(whitelistKey), address));
            }
        }
    }

    public sealed class ValueEntry
    {
        private bool enabled;

        private string key;

        public ValueEntry(bool enabled, string key)
        {
            this.enabled = enabled;
            this.key = key;
        }

        public bool IsEnabled()
        {
            return this.enabled;
        }

        public string GetKey()
        {
            return this.key;
        }

        /// <summary>
        /// The name column: the same fixed text that imported bans get, until Refresh fetches
        /// the names.
        /// </summary>
        public string GetName()
        {
            return StringDecoder.DecodeString(-2132920389);
        }
    }

    public sealed class FlagEntry
    {
        private bool enabled;

        private string address;

        public FlagEntry(bool enabled, string address)
        {
            this.enabled = enabled;
            this.address = address;
        }

        public bool IsEnabled()
        {
            return this.enabled;
        }

        public string GetAddress()
        {
            return this.address;
        }
    }
}
