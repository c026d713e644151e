using System.Collections.Generic;
using System.IO;

/// <summary>
/// An ini file: [section] lines, each followed by key=value entries. Order is kept and a key may
/// repeat. A missing file reads as an empty document; Save writes the whole document back.
/// </summary>
public sealed class IniDocument
{
    private string path;

    private IniDocument.SectionList sections = new IniDocument.SectionList();

    public IniDocument(string path)
    {
        this.path = path;
        if (!File.Exists(path))
        {
            return;
        }
        IniDocument.IniSection section = null;
        foreach (string line in File.ReadAllLines(path))
        {
            string trimmed = line.Trim();
            int separator = trimmed.IndexOf('=');
            if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
            {
                string name = trimmed.Substring(1, trimmed.Length - 2).Trim();
                section = new IniDocument.IniSection(name);
                this.sections.Add(name, section);
            }
            else if (section != null && separator > 0)
            {
                section.GetEntries().Add(new KeyValuePair<string, string>(trimmed.Substring(0, separator).Trim(), trimmed.Substring(separator + 1).Trim()));
            }
        }
    }

    public IniDocument.SectionList GetSections()
    {
        return this.sections;
    }

    public void Save()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, IniDocument.IniSection> section in this.sections)
        {
            lines.Add("[" + section.Key + "]");
            foreach (KeyValuePair<string, string> entry in section.Value.GetEntries())
            {
                lines.Add(entry.Key + "=" + entry.Value);
            }
        }
        File.WriteAllLines(this.path, lines);
    }

    /// <summary>
    /// The sections in file order, each under its name.
    /// </summary>
    public sealed class SectionList : List<KeyValuePair<string, IniDocument.IniSection>>
    {
        /// <summary>
        /// Gives null for a missing section.
        /// </summary>
        public IniDocument.IniSection this[string name]
        {
            get
            {
                foreach (KeyValuePair<string, IniDocument.IniSection> section in this)
                {
                    if (section.Key.Equals(name))
                    {
                        return section.Value;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A section of the same name is replaced, so a document read from an existing file is
        /// written with each name once.
        /// </summary>
        public void Add(string name, IniDocument.IniSection section)
        {
            this.RemoveAll(existing => existing.Key.Equals(name));
            this.Add(new KeyValuePair<string, IniDocument.IniSection>(name, section));
        }
    }

    public sealed class IniSection
    {
        private string name;

        private List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public IniSection(string name)
        {
            this.name = name;
        }

        public List<KeyValuePair<string, string>> GetEntries()
        {
            return this.entries;
        }
    }
}
