/*
 * Turns extension manifest JSON into an ExtensionManifest through a custom converter bound by
 * attribute. The converter reads the "manifest" object first and accepts only Version "1" with a
 * non-empty ExtensionType. It maps that type, ignoring case, to a concrete ExtensionInfo subclass,
 * and then deserializes the "extension" object as that subclass. The converter cannot write JSON.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Ion.Services.Extensions.Common;

[JsonConverter(typeof(ExtensionManifestConverter))]
public class ExtensionManifest
{
    public ManifestData? Manifest { get; set; }

    public ExtensionInfo? Extension { get; set; }

    public static ExtensionManifest? FromJson(string json)
    {
        // The options reach the converter and its nested Deserialize calls, so inner names such as
        // "extensionType" match in any case.
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        return JsonSerializer.Deserialize<ExtensionManifest>(json, options);
    }
}

public class ManifestData
{
    public string? Version { get; set; }

    public string? ExtensionType { get; set; }
}

public class ExtensionInfoVirtualMachineV1 : ExtensionInfo
{
    public VirtualMachineV1?  VirtualMachine { get; set; }
}

public class VirtualMachineV1
{
    public int Core { get; set; }

    public int Memory { get; set; }
}

/// <summary>
/// JsonConverter for ExtensionManifest supporting 1 version, deserializes ManifestData, selects
/// extension-specific info class based on ExtensionType, and assigns the typed object.
/// </summary>
internal class ExtensionManifestConverter : JsonConverter<ExtensionManifest>
{
    /// <summary>
    /// Case-insensitive keys, so "VM" and "vm" both select ExtensionInfoVirtualMachineV1; every
    /// value must derive from ExtensionInfo or the cast below yields null.
    /// </summary>
    private static readonly Dictionary<string,Type> s_ExtensionTypeMap = new(StringComparer.OrdinalIgnoreCase)
    {
        { "vm", typeof(ExtensionInfoVirtualMachineV1) }
    };

    public override ExtensionManifest Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // Parsing consumes the whole value from the reader, as a converter must; an array or null
        // root throws.
        var root = JsonNode.Parse(ref reader) as JsonObject
                   ?? throw new JsonException("JSON root must be an object.");

        // An absent property or a JSON null both end in the JsonException.
        var manifest = root["manifest"]?.Deserialize<ManifestData>(options)
                       ?? throw new JsonException("Missing or invalid 'manifest' property.");

        // The version is an exact string match, so "1.0" is rejected.
        if (manifest.Version != "1" || string.IsNullOrEmpty(manifest.ExtensionType))
        {
            throw new NotSupportedException(
                $"Unsupported manifest: Version '{manifest.Version}', Type '{manifest.ExtensionType}'");
        }

        if (!s_ExtensionTypeMap.TryGetValue(manifest.ExtensionType, out Type? targetType))
        {
            throw new NotSupportedException(
                $"Unknown ExtensionType '{manifest.ExtensionType}'");
        }

        // A JSON null here, or a mapped type that is not an ExtensionInfo, gives the
        // JsonException.
        var extension = root["extension"]?.Deserialize(targetType, options) as ExtensionInfo
                        ?? throw new JsonException("Missing or invalid 'extension' property.");

        return new ExtensionManifest
        {
            Manifest  = manifest,
            Extension = extension
        };
    }

    public override void Write(
        Utf8JsonWriter writer,
        ExtensionManifest value,
        JsonSerializerOptions options)
    {
        // Any attempt to serialize an ExtensionManifest fails here.
        throw new NotImplementedException("This converter does not support writing JSON.");
    }
}
