/*
 * Builds a SOAP header fragment from WS-Addressing fields as a string. It uses the a, soapenv and
 * d prefixes without declaring them, so the enclosing envelope has to declare them.
 */
using System.Text;
using Ion.Framework.Core;

namespace Ion.Framework.UnitDiscovery
{
	class SoapHeader
	{
		public string Action;
		public string MessageID;
		public string RelatesTo;
		public string To;

		/// <summary>
		/// int.MinValue marks a value as unset. AppSequence is emitted only when both InstanceId
		/// and MessageNumber are set.
		/// </summary>
		public int InstanceId = int.MinValue;
		public int MessageNumber = int.MinValue;

		public override string ToString()
		{
			// When all four strings are null, the result is empty even if both sequence numbers
			// are set. An empty but non-null string still yields a header element with no
			// children.
			if( Action == null && MessageID == null && RelatesTo == null && To == null)
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder("<soapenv:Header>");

			if( !string.IsNullOrEmpty(Action))
			{
				sb.AppendLine(string.Format("<a:Action soapenv:mustUnderstand='true'>{0}</a:Action>", Action));
			}
			if(!string.IsNullOrEmpty(MessageID))
			{
				sb.AppendLine(string.Format("<a:MessageID>{0}</a:MessageID>", MessageID));
			}
			if(!string.IsNullOrEmpty(RelatesTo))
			{
				sb.AppendLine(string.Format("<a:RelatesTo>{0}</a:RelatesTo>", RelatesTo));
			}
			if(!string.IsNullOrEmpty(To))
			{
				sb.AppendLine(string.Format("<a:To soapenv:mustUnderstand='true'>{0}</a:To>", To));
			}

			if( InstanceId != int.MinValue && MessageNumber != int.MinValue)
			{
				sb.AppendLine(string.Format("<d:AppSequence soapenv:mustUnderstand='true' InstanceId='{0}' MessageNumber='{1}'/>", InstanceId, MessageNumber));
			}

			sb.AppendLine("</soapenv:Header>");

			return sb.ToString();
		}
	}
}
