/*
 * Switches the data connection to passive mode on the address the control connection came in on.
 * It then tells the client that address and port as six comma-separated numbers.
 */
using System.Net;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the PASV FTP command.
	/// </summary>
	public class FtpPasvCommand : FtpCommand
	{
		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			get { return true; }
		}

		public override void Handle()
		{
			// make sure we got no argument for this one
			if (!string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			var local = (IPEndPoint) Session.Client.Client.LocalEndPoint;
			var endPoint = Session.DataConnection.InitializePassive(local.Address);

			// The port is split into its high and low bytes; port 5001 gives ",19,137" because 19
			// * 256 + 137 = 5001.
			string port = "," + (endPoint.Port >> 8) + "," + (endPoint.Port & 0xFF);
			var address = endPoint.Address.GetAddressBytes();

			Session.SendReply(
				FtpReplyFactory.Reply227(
					address[0] + "," + address[1] + "," + address[2] + "," + address[3] + port
				)
			);
		}
	}
}
