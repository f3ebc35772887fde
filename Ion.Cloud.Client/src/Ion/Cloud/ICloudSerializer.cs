namespace Ion.Cloud
{
    using System.Text.Json;
    using System.Text.Json.Nodes;
    using System;

    /// <summary>
    /// Provides methods for serializing and deserializing objects to and from JSON.
    /// </summary>
    public interface ICloudSerializer
    {
        /// <summary>
        /// Returns a JsonNode tree rather than a string so callers can embed it in larger
        /// documents.
        /// </summary>
        JsonNode SerializeObject(object value);
        JsonNode SerializeObject(object value, Type type);

        object DeserializeObject(JsonNode value, Type type);
        T DeserializeObject<T>(JsonNode value);
    }
}
