using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the DELE FTP command.
	/// </summary>
	public class FtpDeleCommand : FtpCommand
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
			// make sure the client sent an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// check if we can delete the file
			if (Session.FileStore.DeleteFile(VirtualPath.Combine(Session.WorkingDirectory, Arguments)))
			{
				Session.SendReply(FtpReplyFactory.Reply250());
			}
			else
			{
				Session.SendReply(FtpReplyFactory.Reply550());
			}
		}
	}
}
