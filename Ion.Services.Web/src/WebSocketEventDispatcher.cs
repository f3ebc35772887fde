/*
 * Sends push events over a WebSocket as XML documents. Each message wraps event data in an ionrsp
 * envelope that carries UTC time and this dispatcher's Id. The IHttpResponse overloads, SendHeader
 * and the synchronization point do nothing, so output happens only through the two WebSocket send
 * methods.
 */
using System;
using System.Text;
using Ion.Framework.Http;
using WebSocketSharp;
using System.Globalization;

namespace Ion.Services.Web
{
    public   class WebSocketEventDispatcher:IHttpEventDispatcher, IWebSocketEventDispatcher
    {

        public int Id { get; set; }
        public bool AddPadding { get; set; }
        public int EventMessageLength { get; set; }
        /// <summary>
        /// The getter always returns websocketpush, and assignments are ignored.
        /// </summary>
        public HttpEventMode EventMode { get { return HttpEventMode.websocketpush;} set { } }

        /// <summary>
        /// The first SendEmptyEvent call clears this, so padding is added at most once per
        /// dispatcher; SendEvent never reads or changes it.
        /// </summary>
        bool m_FirstEvent = true;

        public WebSocketEventDispatcher()
        {
            AddPadding = false;
            EventMessageLength = 0;
        }

        public void SendHeader(IHttpResponse response)
        {
            
        }


        public void SendEmptyEvent(IHttpResponse response)
        {
            
        }

        public void SendEvent(string eventData, string topic, IHttpResponse response)
        {
            
        }

        public void SetSynchronizationPoint()
        {

        }

        public void SendEvent(string eventData, string topic, WebSocket ws)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<?xml version='1.0' encoding='utf-8'?>");

            var time =
                DateTime.UtcNow;

            // timestamp holds the invariant culture's default date-time text, while utctime holds
            // only the time with milliseconds, such as 14:03:07.250.
            sb.Append(string.Format("<ionrsp stat='ok' timestamp='{0}' utctime='{1}'>",
            time.ToString(CultureInfo.InvariantCulture),
            time.ToString("HH:mm:ss.fff")));

            sb.Append("<system.ion>");

            sb.Append(string.Format("<events id='{0}'>", this.Id));


            // eventData is inserted verbatim without escaping, so it must already be well-formed
            // XML for the message to parse.
            sb.Append(eventData);

            sb.Append("</events>");


            sb.Append("</system.ion>");

            sb.Append("</ionrsp>");

            ws.Send(sb.ToString());
        }

        public void SendHeader(WebSocket ws)
        {

        }


        public void SendEmptyEvent(WebSocket ws)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<?xml version='1.0' encoding='utf-8'?>");

            var time =
                DateTime.UtcNow;

            sb.Append(string.Format("<ionrsp stat='ok' timestamp='{0}' utctime='{1}'>",
           time.ToString(CultureInfo.InvariantCulture),
            time.ToString("HH:mm:ss.fff")));

            sb.Append("<system.ion>");

            sb.Append(string.Format("<events id='{0}'>", this.Id));

            sb.Append("</events>");


            sb.Append("</system.ion>");

            // When AddPadding is set, only the first empty event gets 50 filler elements placed
            // after system.ion and before the closing ionrsp tag.
            if (m_FirstEvent)
            {
                if (this.AddPadding)
                {
                    for (int i = 0; i < 50; i++)
                    {
                        sb.Append("<padding>***********************************</padding>");
                    }
                }

                m_FirstEvent = false;
            }

            sb.Append("</ionrsp>");

            string xml = sb.ToString();

            ws.Send(xml);
        }
    }
}
