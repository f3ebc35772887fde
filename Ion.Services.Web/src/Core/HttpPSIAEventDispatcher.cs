/*
 * Streams event notifications over one long-lived HTTP response as parts of a multipart/mixed body
 * separated by the "psiaevent" boundary. SendHeader must run first: it sets UTF-8, the multipart
 * content type, status OK and the opening boundary. After that, SendEmptyEvent writes a heartbeat
 * part and SendEvent writes a part for a recognised topic. Each part is a small header block, an
 * EventNotificationAlert XML body and a closing boundary. Both send methods share m_Counter for
 * activePostCount, and both read the device IP and MAC from the system service looked up in the
 * constructor.
 */
using System;
using System.Text;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Services.Core.Common;

namespace Ion.Services.Web.Core
{
    public class HttpPSIAEventDispatcher : IHttpEventDispatcher
    {
        public int Id
        {
            get;
            set;
        }

        #region metadata attributes
        public bool AddPadding
        {
            get;
            set;
        }

        public int EventMessageLength
        {
            get;
            set;
        }

        public HttpEventMode EventMode
        {
            // The getter always returns httppush and the setter discards whatever is assigned, so
            // the mode cannot be changed.
            get { return HttpEventMode.httppush; }
            set { }
        }
        #endregion

        #region private members

        private ISystemService m_SystemService;
        /// <summary>
        /// Running message number shared by heartbeats and real events; it is written into
        /// activePostCount and then advanced.
        /// </summary>
        private long m_Counter;
        #endregion

        #region constructors
        public HttpPSIAEventDispatcher()
        {
            AddPadding = false;
            EventMessageLength = 0;
            // The service is fetched by name and cast here, and both send methods also cast the
            // same object to INetworkConfiguration, so it must implement both interfaces.
            m_SystemService = (ISystemService) Ion.Framework.Core.ServiceManager.GetInstance().GetService("SystemService");
        }
        #endregion
        
        #region event dispatching methods

        public void SendHeader(IHttpResponse response)
        {
            response.Encoding = Encoding.UTF8;
            response.ContentType = "multipart/mixed; boundary=psiaevent";
            // The stream has no known end, so the overall length is advertised as int.MaxValue
            // while each part carries its own Content-Length.
            response.AddHeader("Content-Length", int.MaxValue.ToString());
            response.Status = System.Net.HttpStatusCode.OK;
            // The opening boundary is sent here because every event part ends with a boundary, so
            // each part is framed on both sides.
            response.Send("--psiaevent\r\n");
        }

        public void SendEmptyEvent(IHttpResponse response)
        {
            response.Encoding = Encoding.UTF8;

            // Wraps before the post-increment below: after long.MaxValue - 1 is written, the next
            // call finds long.MaxValue, resets, and writes 0, so long.MaxValue itself is never
            // sent.
            if (m_Counter == long.MaxValue)
            {
                m_Counter = 0;
            }

            StringBuilder eventMessage = new StringBuilder( "<EventNotificationAlert version='1.0' xmlns='urn:psialliance-org'>" );
            eventMessage.AppendFormat( "<ipAddress>{0}</ipAddress>", ((INetworkConfiguration)m_SystemService).IPv4Address );
            eventMessage.AppendFormat( "<macAddress>{0}</macAddress>", m_SystemService.MacAddress );
            // UTC time to the second, with no zone suffix.
            eventMessage.AppendFormat( "<dateTime>{0}</dateTime>", DateTime.UtcNow.ToString( "yyyy-MM-ddTHH:mm:ss" ) );
            eventMessage.AppendFormat( "<activePostCount>{0}</activePostCount>", m_Counter++ );
            eventMessage.AppendFormat( "<eventType>{0}</eventType>", "heartbeat" );
            eventMessage.Append( "</EventNotificationAlert>" );
            response.SendBody( "Content-type: application/xml; charset=\"UTF-8\"\r\n" );
            // The part length is the character count of the XML built above.
            response.SendBody( string.Format( "Content-Length: {0}\r\n\r\n", eventMessage.Length ) );
            response.SendBody( eventMessage.ToString() );
            response.SendBody( "--psiaevent\r\n" );
        }

        public void SendEvent(string eventData, string topic, IHttpResponse response)
        {
            if (m_Counter == long.MaxValue)
            {
                m_Counter = 0;
            }

            response.Encoding = Encoding.UTF8;

            StringBuilder eventMessage = new StringBuilder("<EventNotificationAlert version='1.0' xmlns='urn:psialliance-org'>");
            eventMessage.AppendFormat("<ipAddress>{0}</ipAddress>", ((INetworkConfiguration)m_SystemService).IPv4Address);
            eventMessage.AppendFormat("<macAddress>{0}</macAddress>", m_SystemService.MacAddress);
            eventMessage.AppendFormat("<dateTime>{0}</dateTime>", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"));
            // The counter advances here, before the topic check, so an event with an ignored topic
            // still uses up a number.
            eventMessage.AppendFormat("<activePostCount>{0}</activePostCount>", m_Counter++);
            
            if (topic == "VideoInput/VideoSignal") //source.Property vs Topic="Source.Instance/Topic"
            {
                eventMessage.AppendFormat("<eventType>{0}</eventType>", "videoloss");
                // The state is "inactive" whenever the event text contains "off" anywhere
                // (case-sensitive), otherwise "active".
                eventMessage.AppendFormat("<eventState>{0}</eventState>", eventData.Contains("off") ? "inactive" : "active");
                
                string camId = string.Empty;
                string capId = string.Empty;
                string encId = string.Empty;
                string vWinId = string.Empty;

                // Splitting on '=', space, '<' and '>' with empty entries dropped makes the third
                // token the source identifier: "<a b=c>" gives tokens a, b, c, and "c" goes to
                // GenerateId. Text with fewer than three tokens throws IndexOutOfRangeException.
                int PSIACamId = PSIAProtocolHelper.GenerateId(eventData.Split(new char[] { '=', ' ', '<', '>' }, StringSplitOptions.RemoveEmptyEntries)[2], ref camId, ref capId, ref encId, ref vWinId);

                eventMessage.AppendFormat("<channelID>{0}</channelID>", PSIACamId); 
            }
            else if (topic == "InputPin/StateChange")
            {
                eventMessage.AppendFormat("<eventType>{0}</eventType>", "IO");
                eventMessage.AppendFormat("<eventState>{0}</eventState>", eventData.Contains("off") ? "inactive" : "active");

                string inputId = string.Empty;
                string inputState = string.Empty;
                string drivenId = string.Empty;
                string driverId = string.Empty;

                // The same third-token rule as the video case; the id returned by GenerateId is
                // written as the input port.
                int PSIAInputId = PSIAProtocolHelper.GenerateId(eventData.Split(new char[] { '=', ' ', '<', '>' }, StringSplitOptions.RemoveEmptyEntries)[2], ref inputId, ref inputState, ref drivenId, ref driverId);

                eventMessage.AppendFormat("<inputIOPortID>{0}</inputIOPortID>", PSIAInputId);
            }
            else
            {
                // Any other topic ends here without writing anything to the response.
                return;
            }
   
            eventMessage.Append("</EventNotificationAlert>");
            response.SendBody("Content-type: application/xml; charset=\"UTF-8\"\r\n");
            response.SendBody(string.Format("Content-Length: {0}\r\n\r\n", eventMessage.Length));
            response.SendBody(eventMessage.ToString()); 
            response.SendBody("--psiaevent\r\n");
        }
        /// <summary>
        /// Has no body, so calling it has no effect for this dispatcher.
        /// </summary>
        public void SetSynchronizationPoint()
        {
        }
        #endregion
    }
}
