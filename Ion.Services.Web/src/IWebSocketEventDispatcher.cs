/*
 * Contract for writing a header, an empty event or a topic-tagged event to a WebSocketSharp
 * socket, plus setting a synchronization point.
 */
using Ion.Framework.Http;
using WebSocketSharp;

namespace Ion.Services.Web
{
    public interface IWebSocketEventDispatcher
    {
        void SendEvent(string eventData, string topic, WebSocketSharp.WebSocket ws);
        void SendHeader(WebSocketSharp.WebSocket ws);
        void SendEmptyEvent(WebSocketSharp.WebSocket ws);

        void SetSynchronizationPoint();
    }
}
