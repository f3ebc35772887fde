using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Configuration corrupted message parameters.
/// </summary>
public class SystemHealthV1ConfigurationCorruptedMessageParams : IContextMessageParameters
{
    /// <summary>
    /// Gets the section name that has been corrupted.
    /// </summary>
    public string ConfigurationSection { get; set; } = string.Empty;

    /// <summary>Returns a textual description of the value of this parameter.</summary>
    public override string ToString() => $"( ConfigurationSection: {ConfigurationSection} )";
}
