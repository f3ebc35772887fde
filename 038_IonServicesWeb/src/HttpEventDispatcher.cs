using Ion.Framework.Http;
using Ion.Framework.IO;
using Ion.Framework.Logging;
using Ion.Framework.Serialize;
using Ion.Services.Core;
using Wor = Ion.Soap.Common.Wor;
using WsNotification = Ion.Soap.Common.WsNotification;
using WsSecurity = Ion.Soap.Common.WsSecurity;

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
        System.Xml.Linq.XElement GetPendingEvents(int timeout, out string topic, out string dialect);
        int PendingEventCount { get; }
        void SetSynchronizationPoint();
    }

    public interface IWebContext
    {
        IHttpEventDispatcher EventDispatcher { get; set; }
    }
}
