/*
 * Wraps raw message bytes and provides factories for compact UTF-8 JSON, existing byte buffers,
 * and an empty buffer. AsJson parses the bytes back into a JSON node.
 */
using System;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.Json;

namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    internal class Payload
    {
        public ArraySegment<byte> Data { get; private set; }

        private static readonly JsonSerializerOptions s_JsonOptions = new()
        {
            WriteIndented = false,
        };

        public static Payload FromJson(JsonNode json)
        {
            // A null node becomes an empty string, so Data has zero bytes. Calling AsJson on that
            // payload throws, because empty input is not valid JSON.
            var jsonString = json?.ToJsonString(s_JsonOptions) ?? string.Empty;
            return new Payload
            {
                Data = new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonString))
            };
        }

        /// <summary>
        /// The segment is stored as given, without copying, so later writes to its underlying array
        /// show through Data.
        /// </summary>
        public static Payload FromBinary(ArraySegment<byte> data)
        {
            return new Payload
            {
                Data = data
            };
        }

        public static Payload FromBinary(byte[] data)
        {
            return new Payload
            {
                Data = new ArraySegment<byte>(data)
            };
        }

        public static Payload Empty()
        {
            return new Payload
            {
                Data = new ArraySegment<byte>(Array.Empty<byte>())
            };
        }

        public JsonNode AsJson()
        {
            // The bytes are read as UTF-8 JSON, and the call throws when they are empty or not
            // valid JSON.
            return JsonNode.Parse(Data);
        }
    }
}
