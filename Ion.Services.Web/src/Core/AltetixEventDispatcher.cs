/*
 * Streams server-push events as parts of a multipart/x-mixed-replace HTTP response. SendHeader
 * must run first: it sends the headers and the first delimiter. Each later SendEmptyEvent or
 * SendEvent writes one part: its own header lines, an ionrsp XML envelope that carries this
 * dispatcher's Id in an events element, and the next delimiter. Padding depends on AddPadding: the
 * empty event pads only on its first call, tracked by m_FirstEvent, while SendEvent pads toward
 * EventMessageLength.
 */
using System;
using System.Text;
using System.Globalization;

using Ion.Framework.Http;
using Ion.Framework.Core;


namespace Ion.Services.Web.Core
{
	public class AltetixEventDispatcher : IHttpEventDispatcher
	{
		/// <summary>
		/// Cleared only by SendEmptyEvent, so calls to SendEvent leave the one-time padding for the
		/// first empty event.
		/// </summary>
		private bool m_FirstEvent = true;

		public AltetixEventDispatcher()
		{
			AddPadding = false; //by default
			EventMessageLength = 0; //unset
		}

		#region IHttpEventDispatcher Members

		public int Id
		{
			get;
			set;
		}

		public bool AddPadding { get; set; }

		public int EventMessageLength { get; set; }

		public HttpEventMode EventMode { get { return HttpEventMode.httppush; } set { } }

		public void SendHeader(IHttpResponse response)
		{
			// In MIME multipart syntax each delimiter line is two hyphens followed by the declared
			// boundary, which gives the ----event lines written after the headers and after every
			// part.
			response.ContentType = @"multipart/x-mixed-replace;boundary=--event";
			response.Status = System.Net.HttpStatusCode.OK;
			response.SendHeaders();
			response.SendBody("----event\r\n");
		}

		public void SendEmptyEvent(IHttpResponse response)
		{
			StringBuilder content = new StringBuilder();

			content.Append("<?xml version='1.0' encoding='utf-8'?>\r\n");
			var utcNow = DateTime.UtcNow;
			content.Append(string.Format("<ionrsp stat='ok' timestamp='{0}' utctime='{1}'>\r\n", utcNow.ToString(CultureInfo.InvariantCulture), utcNow.ToString(@"HH:mm:ss.fff")));
				content.Append("<system.ion>\r\n");
					content.Append(string.Format("<events id='{0}'>\r\n", this.Id));
					content.Append("</events>\r\n");
				content.Append("</system.ion>\r\n");
			if (m_FirstEvent)
			{
				if (AddPadding)
				{
					for (int i = 0; i < 50; ++i)
					{
						content.Append("<padding>***********************************</padding>\r\n");
					}
				}
				m_FirstEvent = false;
			}
			content.Append("</ionrsp>\r\n");
			content.Append("\r\n");

			var eventData = content.ToString();
			response.SendBody(string.Format("Content-Length: {0}\r\n\r\n", eventData.Length));
			response.SendBody(eventData);
			response.SendBody("----event\r\n");
		}

		public void SendEvent(string eventData, string topic, IHttpResponse response)
		{
			StringBuilder head = new StringBuilder();
			StringBuilder data = new StringBuilder();

			head.Append("Content-Type: text/xml\r\n");
			data.Append("<?xml version='1.0' encoding='utf-8'?>\r\n");
			var utcNow = DateTime.UtcNow;
			data.Append(string.Format("<ionrsp stat='ok' timestamp='{0}' utctime='{1}'>\r\n", utcNow.ToString(CultureInfo.InvariantCulture), utcNow.ToString(@"HH:mm:ss.fff")));
				data.Append("<system.ion>\r\n");
					data.Append(string.Format("<events id='{0}'>\r\n", this.Id));
					data.Append(eventData);
					data.Append("</events>\r\n");
				data.Append("</system.ion>\r\n");
				if (AddPadding && (EventMessageLength > 0))
				{
					// Worked example: with EventMessageLength 1000 and 300 characters built so
					// far, 1000 - 300 - 45 gives 655 asterisks. When the data is already long
					// enough, Math.Max yields 0 and an empty padding element is still added.
					int paddingLength = Math.Max(0, EventMessageLength - data.Length - 45);
					data.Append(@"<padding>");
					data.Append('*', paddingLength);
					data.Append("</padding>\r\n");
				}
			data.Append("</ionrsp>\r\n");
			data.Append("\r\n");

			// Measured before the delimiter is appended, so Content-Length covers only the XML and
			// its trailing blank line.
			head.Append(string.Format("Content-Length: {0}\r\n\r\n", data.Length));

			data.Append("----event\r\n");
            response.SendBody(head.ToString());
			response.SendBody(data.ToString());

		}

		public void SetSynchronizationPoint()
		{
			
		}

		#endregion
	}
}
