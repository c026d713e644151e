using System.Collections.Generic;

public sealed class MemberListLoader
{
    private AppStorage storage;

    private List<string> admins;

    private List<string> donators;

    private IniDocument document;

    public MemberListLoader(AppStorage storage)
    {
        this.storage = storage;
        this.Reload();
    }

    public List<string> GetAdmins()
    {
        return this.admins;
    }

    private void SetAdmins(List<string> names)
    {
        this.admins = names;
    }

    public List<string> GetDonators()
    {
        return this.donators;
    }

    private void SetDonators(List<string> names)
    {
        this.donators = names;
    }

    public IniDocument GetDocument()
    {
        return this.document;
    }

    private void SetDocument(IniDocument document)
    {
        this.document = document;
    }

    /// <summary>
    /// Each call replaces both lists, so lists handed out earlier keep their old contents.
    /// </summary>
    public void Reload()
    {
        this.SetAdmins(new List<string>());
        this.SetDonators(new List<string>());
        IniDocument adminsDocument = new IniDocument(this.storage.GetServerDirectory() + StringDecoder.DecodeString(-2132924616));
        IniDocument.IniSection adminsSection = adminsDocument.GetSections()[StringDecoder.DecodeString(-2132926214)];
        if (adminsSection == null)
        {
            // A missing admins section stops here, before the donators file is read. The
            // donators list stays empty and the document keeps its previous value, null on first
            // load.
            return;
        }
        foreach (KeyValuePair<string, string> entry in adminsSection.GetEntries())
        {
            // Only values are kept. Keys are ignored and duplicate values are kept.
            this.GetAdmins().Add(entry.Value);
        }
        // This document stays reachable through GetDocument. It is set only when the admins section
        // exists.
        this.SetDocument(new IniDocument(this.storage.GetServerDirectory() + StringDecoder.DecodeString(-2132924653)));
        IniDocument.IniSection donatorsSection = this.GetDocument().GetSections()[StringDecoder.DecodeString(-2132926214)];
        if (donatorsSection == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> entry in donatorsSection.GetEntries())
        {
            this.GetDonators().Add(entry.Value);
        }
    }
}
