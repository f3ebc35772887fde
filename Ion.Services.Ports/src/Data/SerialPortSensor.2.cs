using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Threading;

namespace Ion.Services.Ports.Data
{
	/// <summary>
	/// Serial port sensor.
	/// </summary>
	public class SerialPortSensor : SerialPort
    {
		/// <summary>
		/// Gets or sets the TCP port.
		/// </summary>
		/// <value>The TCP port.</value>
		[Property
		(
			ComponentAttributeName = "#.tcpport",
			MinValue = 1,
			MaxValue = 65535,
			ReadAccess = CandyBoxUserGroup.User,
			HttpServiceName = "io",
			ServiceName = "SerialPortManager",
			IsCodeDefined = true
		)]
		public override ushort TcpPort { get; set; }

		/// <summary>
		/// Unlike TcpPort, these overrides carry no Property attribute here, so this class declares
		/// no range, access group or component name for them.
		/// </summary>
		public override string Mode { get; set; }

		public override int BaudRate { get; set; }
		public override int DataBits { get; set; }
		public override string StopBits { get; set; }
		public override string Parity { get; set; }
	}
}
