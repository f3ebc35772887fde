/*
 * Renders SOAP header text from addressing fields the caller sets directly; ToString writes only
 * the fields that have values, in a fixed order inside a soapenv:Header element.
 */
using System;
using System.Text;

namespace Ion.Services.Core.WSDiscovery
{
	class SoapHeader
	{
		public string Action;
		public string MessageID;
		public string RelatesTo;
		public string To;
		/// <summary>
		/// int.MinValue marks an unset sequence value; the AppSequence element is written only when
		/// both InstanceId and MessageNumber differ from it.
		/// </summary>
		public int InstanceId = int.MinValue;
		public int MessageNumber = int.MinValue;

		public override string ToString()
		{
			// With all four strings null, no header is produced at all, even if both sequence
			// fields are set.
			if (Action == null && MessageID == null && RelatesTo == null && To == null)
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder("<soapenv:Header>");
			if (!string.IsNullOrEmpty(Action))
			{
				sb.AppendLine(string.Format("<a:Action soapenv:mustUnderstand='true'>{0}</a:Action>", Action));
			}
			if (!string.IsNullOrEmpty(MessageID))
			{
				sb.AppendLine(string.Format("<a:MessageID>{0}</a:MessageID>", MessageID));
			}
			if (!string.IsNullOrEmpty(RelatesTo))
			{
				sb.AppendLine(string.Format("<a:RelatesTo>{0}</a:RelatesTo>", RelatesTo));
			}
			if (!string.IsNullOrEmpty(To))
			{
				sb.AppendLine(string.Format("<a:To soapenv:mustUnderstand='true'>{0}</a:To>", To));
			}
			if (InstanceId != int.MinValue && MessageNumber != int.MinValue)
			{
				sb.AppendLine(string.Format("<d:AppSequence soapenv:mustUnderstand='true' InstanceId='{0}' MessageNumber='{1}'/>", InstanceId, MessageNumber));
			}
			sb.AppendLine("</soapenv:Header>");
			return sb.ToString();
		}
	}
}
