/*
 * Streams events to an HTTP client as a multipart push response. SendHeader opens the stream with
 * boundary "event". Each SendEmptyEvent or SendEvent call then writes one part with its own
 * text/xml header, Content-Length and closing boundary line. SendEvent turns raw event text for a
 * few known topics into a UnitEvents XML fragment stamped with Id and the current UTC time, and
 * silently drops all other topics. SendHeader must be called first, because every part relies on
 * the opening boundary it writes.
 */
using System;
using Ion.Framework.Http;
using System.Text;
using Ion.Services.Web.Core;
using System.Net;
using System.Xml;
using Ion.Framework;

namespace Ion.Services.Web.Core
{
    public class HttpLantedorEventDispatcher : IHttpEventDispatcher
    {
        public HttpLantedorEventDispatcher()
        {
            AddPadding = false;
            EventMessageLength = 0;
        }
        
        public int Id { get; set; }
        public bool AddPadding { get; set; }
        public int EventMessageLength { get; set; }
        
        /// <summary>
        /// Always reports push mode; the setter ignores the value.
        /// </summary>
        public HttpEventMode EventMode
        {
            get
            {
                return HttpEventMode.httppush;
            }
            set {} // Mode cannot be changed          
        }

        public void SendHeader(IHttpResponse response)
        {
            response.ContentType = "multipart/text;boundary=event";
            // A length of int.MaxValue keeps the client reading the open-ended stream instead of
            // waiting for a finished body.
            response.AddHeader("Content-Length", (int.MaxValue).ToString());
            response.Status = HttpStatusCode.OK;          
            response.Send("--event\r\n");
        }

        public void SendEmptyEvent(IHttpResponse response)
        {
            // An empty UnitEvents element sent as a part of its own. The time is written with dots
            // between hours, minutes, seconds and milliseconds.
            string eventData = string.Format(
                "<UnitEvents Id='{0}' Timestamp='{1}' />\r\n",
                Id,
                DateTime.UtcNow.ToString("yyyy-MM-ddTHH.mm.ss.fff"));

            response.SendBody("Content-type: text/xml\r\n");
            // The length is the character count of eventData, which matches the byte count only
            // for single-byte text.
            response.SendBody(string.Format("Content-Length: {0}\r\n\r\n", eventData.Length));
            response.SendBody(eventData);
            response.SendBody("--event\r\n");
        }

        public void SendEvent(string eventData, string topic, IHttpResponse response)
        {
            var sb = new StringBuilder(string.Format(
                "<UnitEvents Id='{0}' Timestamp='{1}' >\r\n",
                Id,
                DateTime.UtcNow.ToString("yyyy-MM-ddTHH.mm.ss.fff")));

            bool sendEvent = true;

            if (topic == "VideoInput/VideoSignal")
            {
                // Format VideoSignal
                string[] parts = eventData.Split(new char[] {'=', ' ', '<', '>'}, StringSplitOptions.RemoveEmptyEntries);
                // Splitting on '=', space, '<' and '>' with empty entries removed turns text such
                // as "<event source='VideoInput_1' state='off'>" into event, source,
                // 'VideoInput_1', state, 'off'. Splitting the third token on '_', quote and ':'
                // gives VideoInput and 1, so the entity number is 1. The state is "lost" if "off"
                // appears anywhere in the text, otherwise "present".
                sb.AppendFormat("<VideoSignal EntityNbr=\"{0}\" State=\"{1}\" />\r\n", parts[2].Split(new char[] { '_', '\'', ':' }, 
                    StringSplitOptions.RemoveEmptyEntries)[1], eventData.Contains("off") ? "lost" : "present");
            }
            else if (topic == "InputPin/StateChange")
            {
                // Format InputPin
                string[] parts = eventData.Split(new char[] { '=', ' ', '<', '>' }, StringSplitOptions.RemoveEmptyEntries);
                // Tokenized the same way as the video signal case; "off" anywhere in the text maps
                // to open, anything else to close.
                sb.AppendFormat("<InputPin EntityNbr=\"{0}\" State=\"{1}\" />\r\n", parts[2].Split(new char[] { '_', '\'', ':' }, 
                    StringSplitOptions.RemoveEmptyEntries)[1], eventData.Contains("off") ? "open" : "close");
            }
            else if (topic == "VideoInput/MotionEvent")
            {
                // Format ROI
                string entityNbr = null;
                string id = String.Empty;
                string level = String.Empty;
                string motionState = null;

                // The text is encoded with Encoding.Default and parsed as XML with DTDs prohibited
                // and no resolver, so no external entities are loaded.
                using (var stream = new System.IO.MemoryStream(Encoding.Default.GetBytes(eventData)))
                {
                    var readerSettings = new XmlReaderSettings {XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit};
                    XmlReader reader = XmlReader.Create(stream, readerSettings);
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Element names are compared without regard to case. If several event
                            // or roi elements occur, the values from the last ones are kept.
                            if (string.Compare(reader.Name, "event", true) == 0)
                            {
                                entityNbr = reader.GetAttribute("source");
                            }
                            else if (string.Compare(reader.Name, "roi", true) == 0)
                            {
                                id = reader.GetAttribute("id");
                                level = reader.GetAttribute("level");
                                // Reads the roi element's text as the motion state and moves the
                                // reader past that element.
                                motionState = reader.ReadElementContentAsString();
                            }
                        }
                    }
                }      
                // The entity number is the second token of the source attribute split on '_',
                // quote and ':', as in the other cases.
                sb.AppendFormat("<MotionEvent EntityNbr=\"{0}\" ROI=\"{1}\" State=\"{2}\" Level=\"{3}\"/>\r\n", 
                    entityNbr.Split(new char[] { '_', '\'', ':' }, StringSplitOptions.RemoveEmptyEntries)[1], id, motionState, level);  
            }
            else if (topic == "Recorder/RecorderStateChanged")
            {
                string[] parts = eventData.Split(new char[] { '=', ' ', '<', '>' }, StringSplitOptions.RemoveEmptyEntries);
                // The ninth token after splitting decides between started and stopped; the unit is
                // always reported as entity 1.
                if (parts[8] == "on")
                {
                    sb.AppendFormat("<CustomEvent EntityType=\"Unit\" EntityNbr=\"1\" Type=\"Edge recorder started\" Value=\"\" />\r\n");
                }
                else
                {
                    sb.AppendFormat("<CustomEvent EntityType=\"Unit\" EntityNbr=\"1\" Type=\"Edge recorder stopped\" Value=\"\" />\r\n");
                }
            }
            else if (topic == "VideoInput/RecordingStateChanged")
            {
                string[] parts = eventData.Split(new char[] { '=', ' ', '<', '>' }, StringSplitOptions.RemoveEmptyEntries);
                // Uses the same ninth-token test, with the entity number taken from the third
                // token as for video signals.
                if (parts[8] == "on")
                {
                    sb.AppendFormat("<CustomEvent EntityType=\"VideoInput\" EntityNbr=\"{0}\" Type=\"Edge recording started\" Value=\"\" />\r\n", 
                        parts[2].Split(new char[] { '_', '\'', ':' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                }
                else
                {
                    sb.AppendFormat("<CustomEvent EntityType=\"VideoInput\" EntityNbr=\"{0}\" Type=\"Edge recording stopped\" Value=\"\" />\r\n", 
                        parts[2].Split(new char[] { '_', '\'', ':' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                }
            }
            else
            {
                // Topics not listed here produce no output at all, not even an empty event.
                sendEvent = false;
            }

            if (sendEvent)
            {
                sb.Append("</UnitEvents>\r\n");

                response.SendBody("Content-type: text/xml\r\n");
                // sb.Length counts the characters of the whole fragment, including the closing
                // tag.
                response.SendBody(string.Format("Content-Length: {0}\r\n\r\n", sb.Length));
                response.SendBody(sb.ToString());
                response.SendBody("--event\r\n");
            }

        }

        /// <summary>
        /// Does nothing for this dispatcher.
        /// </summary>
        public void SetSynchronizationPoint()
        {
        }
    }

}
