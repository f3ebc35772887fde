using System;
using System.Globalization;
using System.Net;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the PORT FTP command.
	/// </summary>
	public class FtpPortCommand : FtpCommand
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
			// make sure we got an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// split the arguments to get the address to connect on
			var arguments = Arguments.Split(',');
			// Expects "h1,h2,h3,h4,p1,p2": four address bytes then two port bytes.
			if (arguments.Length != 6)
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			var values = new byte[6];
			for (int i = 0; i < values.Length; i++)
			{
				// byte.TryParse rejects values outside 0 to 255 and anything non-numeric.
				if (!byte.TryParse(arguments[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
				{
					Session.SendReply(FtpReplyFactory.SyntaxError());
					return;
				}
			}

			var address = new[]
			{
				values[0],
				values[1],
				values[2],
				values[3]
			};

			// High byte times 256 plus low byte, e.g. "195,80" gives port 50000.
			var port = (values[4] << 8) + values[5];

			var endPoint = new IPEndPoint(new IPAddress(address), port);

			// the data connection may only go back to the client's own address
			var remote = (IPEndPoint) Session.Client.Client.RemoteEndPoint;
			// IPv4 clients on a dual-stack socket appear as mapped IPv6 addresses and are
			// converted before comparing.
			var remoteAddress = remote.Address.IsIPv4MappedToIPv6 ? remote.Address.MapToIPv4() : remote.Address;
			// Refuses to open data connections to any host but the connected client.
			if (!remoteAddress.Equals(endPoint.Address))
			{
				Session.SendReply(FtpReplyFactory.ParameterNotImplemented());
				return;
			}

			// initialize active connection
			Session.DataConnection.InitializeActive(endPoint);

			Session.SendReply(FtpReplyFactory.Reply200());
		}
	}
}
