using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the RNFR FTP command.
	/// </summary>
	public class FtpRnfrCommand : FtpCommand
	{
		/// <summary>
		/// Kept on this instance so that a following RNTO can read it through the session's last
		/// command.
		/// </summary>
		private string path;

		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			get { return true; }
		}

		public string Path
		{
			get { return path; }
		}

		public override void Handle()
		{
			// make sure we got an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// make sure the file or directory exists
			var path = VirtualPath.Combine(Session.WorkingDirectory, Arguments);
			// Either a file or a directory may be renamed; the path is only stored when it exists.
			if (Session.FileStore.FileExists(path) || Session.FileStore.DirectoryExists(path))
			{
				this.path = path;
				Session.SendReply(FtpReplyFactory.Reply350());
				return;
			}

			Session.SendReply(FtpReplyFactory.Reply550());
		}
	}
}
