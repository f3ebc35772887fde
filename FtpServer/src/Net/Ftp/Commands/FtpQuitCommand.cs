/*
 * Ends the session on QUIT, which needs no login and accepts no arguments.
 */
namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the QUIT FTP command.
	/// </summary>
	public class FtpQuitCommand : FtpCommand
	{
		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			get { return false; }
		}

		public override void Handle()
		{
			if (!string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// The reply goes out first, because nothing more can be written once the client is
			// closed.
			Session.SendReply(FtpReplyFactory.Reply221());
			Session.Client.Close();
		}
	}
}
