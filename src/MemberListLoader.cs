using System.Collections.Generic;

public sealed class MemberListLoader
{
    private AppStorage storage;

    private List<string> primaryNames;

    private List<string> secondaryNames;

    private IniDocument source;

    public MemberListLoader(AppStorage storage)
    {
        this.storage = storage;
        this.Load();
    }

    public List<string> GetPrimaryNames()
    {
        return this.primaryNames;
    }

    private void SetPrimaryNames(List<string> names)
    {
        this.primaryNames = names;
    }

    public List<string> GetSecondaryNames()
    {
        return this.secondaryNames;
    }

    private void SetSecondaryNames(List<string> names)
    {
        this.secondaryNames = names;
    }

    public IniDocument GetSource()
    {
        return this.source;
    }

    private void SetSource(IniDocument document)
    {
        this.source = document;
    }

    /// <summary>
    /// Each call replaces both lists, so lists handed out earlier keep their old contents.
    /// </summary>
    public void Load()
    {
        this.SetPrimaryNames(new List<string>());
        this.SetSecondaryNames(new List<string>());
        IniDocument primaryDocument = new IniDocument(this.storage.GetServerDirectory() + StringDecoder.DecodeString(-2132924616));
        IniDocument.IniSection primarySection = primaryDocument.GetSections()[StringDecoder.DecodeString(-2132926214)];
        bool missing = primarySection == null;
        if (missing)
        {
            // A missing primary section stops here, before the secondary file is read. The
            // secondary list stays empty and the source keeps its previous value, null on first
            // load.
            return;
        }
        foreach (KeyValuePair<string, string> entry in primarySection.GetEntries())
        {
            // Only values are kept. Keys are ignored and duplicate values are kept.
            this.GetPrimaryNames().Add(entry.Value);
        }
        // This document stays reachable through GetSource. It is set only when the primary section
        // exists.
        this.SetSource(new IniDocument(this.storage.GetServerDirectory() + StringDecoder.DecodeString(-2132924653)));
        IniDocument.IniSection secondarySection = this.GetSource().GetSections()[StringDecoder.DecodeString(-2132926214)];
        missing = secondarySection == null;
        if (missing)
        {
            return;
        }
        foreach (KeyValuePair<string, string> entry in secondarySection.GetEntries())
        {
            this.GetSecondaryNames().Add(entry.Value);
        }
    }
}
