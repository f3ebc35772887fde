using System.IO;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the APPE FTP command.
	/// </summary>
	public class FtpAppeCommand : FtpTransferCommand
	{
		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			get { return true; }
		}

		/// <summary>
		/// Returning true means the command is finished here; false hands over to the long-running
		/// transfer.
		/// </summary>
		protected override bool HandleImpl()
		{
			// make sure we have an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return true;
			}

			// see if we can open destination file
			Destination = Session.FileStore.OpenFile(VirtualPath.Combine(Session.WorkingDirectory, Arguments), FileMode.Append, FileAccess.Write, FileShare.None);
			if (Destination == null)
			{
				Session.SendReply(FtpReplyFactory.Reply553());
				return true;
			}

			// see if we can open the data connection
			Session.SendReply(FtpReplyFactory.Reply150());

			// see if we can open the source stream
			Source = Session.DataConnection.Data.GetStream();
			if (Source == null)
			{
				Session.SendReply(FtpReplyFactory.Reply425());
				return true;
			}

			return false;
		}
	}
}
