using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the MKD FTP command.
	/// </summary>
	public class FtpMkdCommand : FtpCommand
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
			// make sure the user has sent an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// try to create the directory
			var directory = VirtualPath.NormalizeDirectory(VirtualPath.Combine(Session.WorkingDirectory, Arguments));
			if (Session.FileStore.CreateDirectory(directory))
			{
				Session.SendReply(FtpReplyFactory.Reply257(directory));
				return;
			}

			Session.SendReply(FtpReplyFactory.Reply550());
		}
	}
}
