using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the CWD FTP command
	/// </summary>
	public class FtpCwdCommand : FtpCommand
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
			// make sure we got an argument for this one
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// make sure the file store directory exists
			var directory = VirtualPath.Combine(Session.WorkingDirectory, VirtualPath.NormalizeDirectory(Arguments));
			if (!Session.FileStore.DirectoryExists(directory))
			{
				Session.SendReply(FtpReplyFactory.Reply550());
				return;
			}

			// change to the directory
			Session.WorkingDirectory = directory;

			Session.SendReply(FtpReplyFactory.Reply250());
		}
	}
}
