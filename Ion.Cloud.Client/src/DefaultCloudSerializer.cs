/*
 * Converts between objects and System.Text.Json nodes using camelCase property names,
 * case-insensitive reading and indented output. Null input returns null, or default for the
 * generic read, without calling the serializer. The single converter writes values typed as
 * IContextMessageParameters with the properties of their runtime type; reading such values throws.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client
{
    public class DefaultCloudSerializer : ICloudSerializer
    {
        private readonly JsonSerializerOptions m_Options;

        public DefaultCloudSerializer()
        {
            m_Options = new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase, 
                WriteIndented = true,
                PropertyNameCaseInsensitive = true,
                Converters =
                {
                    new ConcreteTypeConverter<IContextMessageParameters>(),
                }
            };
        }

        public JsonNode SerializeObject(object value)
        {
            if (value == null)
            {
                return null;
            }
            return JsonSerializer.SerializeToNode(value, m_Options);
        }

        public JsonNode SerializeObject(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            return JsonSerializer.SerializeToNode(value, type, m_Options);
        }

        public object DeserializeObject(JsonNode value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            return JsonSerializer.Deserialize(value, type, m_Options);
        }
        
        public T DeserializeObject<T>(JsonNode value)
        {
            if (value == null)
            {
                // E.g. 0 for int and null for a class.
                return default(T);
            }
            return JsonSerializer.Deserialize<T>(value, m_Options);
        }
    }

    /// <summary>
    /// Serializes by value.GetType() so members of the concrete type are written. Reusing the same
    /// options does not recurse, because JsonConverter&lt;T&gt; only matches the exact type T, not
    /// the concrete type.
    /// </summary>
    internal class ConcreteTypeConverter<T> : JsonConverter<T>
    {
        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Any member declared as IContextMessageParameters therefore cannot be deserialized
            // with these options.
            throw new NotSupportedException();
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }
    }
}
