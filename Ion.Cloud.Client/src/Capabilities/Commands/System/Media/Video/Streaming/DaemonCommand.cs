/*
 * JSON converters for the stream interfaces, plus a class describing an ICE server. Both
 * converters read any ISubscribeStream or IPublishStream into the one concrete stream class named
 * in Read. They write a value using its runtime type, so properties beyond the interface are
 * included.
 */
using System;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;
using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;

#region structs

public class SubscribeStreamConverter : global::System.Text.Json.Serialization.JsonConverter<ISubscribeStream>
{
    public override ISubscribeStream Read(ref global::System.Text.Json.Utf8JsonReader reader, Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options)
    {
        // Ignores typeToConvert and any type hint in the JSON, so every read yields that one
        // class.
        return global::System.Text.Json.JsonSerializer.Deserialize<DolbyStream>(ref reader, options);
    }

    public override void Write(global::System.Text.Json.Utf8JsonWriter writer, ISubscribeStream value, global::System.Text.Json.JsonSerializerOptions options)
    {
        // Passing value.GetType() instead of the interface type makes the serializer emit the
        // concrete class's properties.
        global::System.Text.Json.JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }
}

public class PublishStreamConverter : global::System.Text.Json.Serialization.JsonConverter<IPublishStream>
{
    public override IPublishStream Read(ref global::System.Text.Json.Utf8JsonReader reader, Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options)
    {
        return global::System.Text.Json.JsonSerializer.Deserialize<DolbyStream>(ref reader, options);
    }

    public override void Write(global::System.Text.Json.Utf8JsonWriter writer, IPublishStream value, global::System.Text.Json.JsonSerializerOptions options)
    {
        global::System.Text.Json.JsonSerializer.Serialize(writer, value, value.GetType(), options);
    }
}

public class IceServer
{
    /// <summary>
    /// Starts as an empty list, so entries can be added without a null check.
    /// </summary>
    public List<string> Urls { get; set; } = new List<string>();
    public string Username { get; set; } = string.Empty;
    public string Credential { get; set; } = string.Empty;
}
#endregion
