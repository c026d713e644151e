/*
 * Reads the [Settings] section of an ini file into one PropertyItem per entry, in file order. It
 * exposes those items through ICustomTypeDescriptor, so a PropertyGrid lists and edits them as
 * properties. Edits stay in the items until Save writes them back. Reload rebuilds every item from
 * the file and drops unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// The settings that the server is started with, in the [Settings] section of the settings file.
/// The PropertyGrid shows each one as a property: a True/False setting is a bool.
/// </summary>
public sealed class Settings : ICustomTypeDescriptor
{
    private string path;

    private List<PropertyItem> items;

    public Settings(string path)
    {
        this.path = path;
        // Reload runs here so items is set from construction on, even when the file or its section
        // is missing.
        this.Reload();
    }

    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }

    public PropertyItem GetItem(int index)
    {
        return this.items[index];
    }

    public void Reload()
    {
        // A fresh list is built first, so a missing file or section leaves zero settings rather
        // than the previous ones.
        this.items = new List<PropertyItem>();
        IniDocument.IniSection section = new IniDocument(this.path).GetSections()["Settings"];
        if (section == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> entry in section.GetEntries())
        {
            bool value;
            // "ConsoleServer=True" becomes the bool true, which the grid shows as True/False.
            // "MaxPlayers=32" stays the string "32", so each item's PropertyType follows its own
            // value.
            this.items.Add(new PropertyItem(entry.Key, bool.TryParse(entry.Value, out value) ? (object)value : entry.Value));
        }
    }

    public void Save()
    {
        // The file is read again so that its other sections are kept. Add then replaces the old
        // Settings section and appends the new one, so Settings is written last.
        IniDocument document = new IniDocument(this.path);
        IniDocument.IniSection section = new IniDocument.IniSection("Settings");
        foreach (PropertyItem item in this.items)
        {
            // A bool is written by ToString as "True" or "False", which Reload parses back into a
            // bool.
            section.GetEntries().Add(new KeyValuePair<string, string>(item.GetDisplayName(), item.GetValue().ToString()));
        }
        document.GetSections().Add("Settings", section);
        document.Save();
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
        // The attribute filter is ignored, so every item is returned for any filter.
        return new PropertyDescriptorCollection(this.items.ToArray());
    }

    public PropertyDescriptorCollection GetProperties()
    {
        return this.GetProperties(null);
    }

    public AttributeCollection GetAttributes()
    {
        return TypeDescriptor.GetAttributes(this, true);
    }

    public string GetClassName()
    {
        return TypeDescriptor.GetClassName(this, true);
    }

    public string GetComponentName()
    {
        return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
        return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
        return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
        return null;
    }

    public object GetEditor(Type editorBaseType)
    {
        return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents()
    {
        return TypeDescriptor.GetEvents(this, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
        return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public object GetPropertyOwner(PropertyDescriptor descriptor)
    {
        // The grid passes this object to GetValue and SetValue. PropertyItem ignores it, since
        // each item holds its own value.
        return this;
    }
}

/// <summary>
/// One setting, and the property that the PropertyGrid shows for it.
/// </summary>
public sealed class PropertyItem : PropertyDescriptor
{
    /// <summary>
    /// The current value: a bool or a string after Reload, or whatever SetValue last stored.
    /// </summary>
    private object value;

    public PropertyItem(string name, object value) : base(name, null)
    {
        this.value = value;
    }

    public string GetDisplayName()
    {
        return this.Name;
    }

    public object GetValue()
    {
        return this.value;
    }

    public override Type ComponentType
    {
        get
        {
            return typeof(Settings);
        }
    }

    public override bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public override Type PropertyType
    {
        get
        {
            // The type is taken from the value itself, so it is bool or string per entry.
            return this.value.GetType();
        }
    }

    public override bool CanResetValue(object component)
    {
        return false;
    }

    public override object GetValue(object component)
    {
        return this.value;
    }

    public override void ResetValue(object component)
    {
    }

    public override void SetValue(object component, object value)
    {
        // Only the item changes; the file changes only when Settings.Save runs.
        this.value = value;
    }

    public override bool ShouldSerializeValue(object component)
    {
        // Returning false means the grid never marks a value as changed from a default.
        return false;
    }
}
