/*
 * JSON model for broadcast messages whose "type" field picks the subclass: "response" gives
 * BroadcastResponse with a TransId, and "event" gives BroadcastEvent with a Name. Both keep the
 * raw Data node.
 */
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.VideoServer.Internal.Dolby
{
    [JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
    [JsonDerivedType(typeof(BroadcastResponse), "response")]
    [JsonDerivedType(typeof(BroadcastEvent), "event")]
    internal class BroadcastMessage
    {
        public JsonNode Data { get; set; }
    }

    internal class BroadcastResponse : BroadcastMessage
    {
        public int TransId { get; set; }
    }

    internal class BroadcastEvent : BroadcastMessage
    {
        public string Name { get; set; }
    }
}
