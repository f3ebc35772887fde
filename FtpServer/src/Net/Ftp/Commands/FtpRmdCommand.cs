using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the RMD FTP command.
	/// </summary>
	public class FtpRmdCommand : FtpCommand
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

			// try to delete the directory
			var directory = VirtualPath.NormalizeDirectory(VirtualPath.Combine(Session.WorkingDirectory, Arguments));
			// False asks for a non-recursive delete, so a directory that is not empty fails with
			// 550.
			if (Session.FileStore.DeleteDirectory(directory, false))
			{
				Session.SendReply(FtpReplyFactory.Reply250());
				return;
			}

			Session.SendReply(FtpReplyFactory.Reply550());
		}
	}
}
