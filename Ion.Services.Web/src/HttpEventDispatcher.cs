/*
 * Declares the event delivery modes and the event-push contracts. IHttpEventDispatcher writes a
 * header, empty events and topic-tagged events to an HTTP response. IOnVifHttpEventDispatcher
 * sends to endpoints or hands back pending events, and IWebContext carries a settable dispatcher.
 */
using Ion.Framework.Http;
using Ion.Framework.Logging;
using Ion.Services.Core;

namespace Ion.Services.Web
{
    public enum HttpEventMode { rtsppush, httppush, httponvifpush, pull, websocketpush }

    public interface IHttpEventDispatcher
    {
        int Id { get; set; }
        bool AddPadding { get; set; }
        int EventMessageLength { get; set; }
        HttpEventMode EventMode { get; set; }

        void SendHeader(IHttpResponse response);
        void SendEmptyEvent(IHttpResponse response);
        void SendEvent(string eventData, string topic, IHttpResponse response);
        void SetSynchronizationPoint();
    }

    public interface IOnVifHttpEventDispatcher
    {
        void SendEvent(string eventData, string topic, string notifyClientEndpoint, string subscriberEndpoint);
        /// <summary>
        /// Returns the pending events as one XElement and reports their topic and dialect through
        /// out parameters.
        /// </summary>
        System.Xml.Linq.XElement GetPendingEvents(int timeout, out string topic, out string dialect);
        int PendingEventCount { get; }
        void SetSynchronizationPoint();
    }

    public interface IWebContext
    {
        IHttpEventDispatcher EventDispatcher { get; set; }
    }
}
