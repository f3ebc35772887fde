using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Ion.Framework.Service;

namespace Ion.Framework;

public interface IConfiguration
{
    event PropertyChangedEventHandler PropertyChanged;

    event PropertyChangedEventHandler ReloadPropertyChanged;

    object this[string name] { get; set; }

    string UniqueId { get; }

    void Export(StreamWriter writer, bool memory);

    List<PropertyDescription> Refresh(PropertyNameList propertyNames);

    void Persist();
    void Persist(bool force);
    /// <summary>
    /// Persists only the named properties and returns their descriptions, unlike the two overloads
    /// above.
    /// </summary>
    List<PropertyDescription> Persist(PropertyNameList propertyNames);

    bool Remove();

    bool Enlist(bool automaticSave);

    /// <summary>
    /// Called when another configuration instance wants to initialize its copy with this instance's properties.
    /// </summary>
    /// <param name="target"></param>
    void CopyConfigurationAttributes(IConfiguration target);

    bool IsEncrypted(string name);

    /// <summary>
    /// Marks one property as encrypted; this interface offers no call to clear the mark.
    /// </summary>
    void SetEncrypted(string name);
}
