using System.IO;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the RETR FTP command.
	/// </summary>
	public class FtpRetrCommand : FtpTransferCommand
	{
		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			get { return true; }
		}

		protected override bool HandleImpl()
		{
			// make sure we have an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return true;
			}

			// see if we can open the source file
			Source = Session.FileStore.OpenFile(VirtualPath.Combine(Session.WorkingDirectory, Arguments), FileMode.Open, FileAccess.Read, FileShare.Read);
			if (Source == null)
			{
				Session.SendReply(FtpReplyFactory.Reply550());
				return true;
			}

			// see if we can open the data connection
			Session.SendReply(FtpReplyFactory.Reply150());

			// see if we can open the destination stream
			Destination = Session.DataConnection.Data.GetStream();
			if (Destination == null)
			{
				Session.SendReply(FtpReplyFactory.Reply425());
				return true;
			}

			return false;
		}
	}
}
