namespace Ion.Services.Extensions.Common;

/// <summary>
/// The "extension" part of a manifest common to every extension type; ExtensionManifest binds it
/// to the subclass that the manifest's ExtensionType selects.
/// </summary>
public class ExtensionInfo
{
    public string? Id { get; set; }

    public string? Name { get; set; }

    public string? Version { get; set; }

    public string? Author { get; set; }

    /// <summary>
    /// The controller to load, as "dll_name;fully_qualified_type_name".
    /// </summary>
    public string? Controller { get; set; }
}
