using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the PWD FTP command.
	/// </summary>
	public class FtpPwdCommand : FtpCommand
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

			// Reports the virtual path, never the local folder on disk.
			Session.SendReply(FtpReplyFactory.Reply257(Session.WorkingDirectory));
		}
	}
}
