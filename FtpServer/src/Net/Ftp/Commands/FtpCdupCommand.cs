using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the CDUP FTP command.
	/// </summary>
	public class FtpCdupCommand : FtpCommand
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
			// make sure we got no argument
			if (!string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// up one level
			Session.WorkingDirectory = VirtualPath.NormalizeDirectory(VirtualPath.Combine(Session.WorkingDirectory, ".."));

			Session.SendReply(FtpReplyFactory.Reply250());
		}
	}
}
