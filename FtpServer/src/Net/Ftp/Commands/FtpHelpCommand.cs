/*
 * Answers HELP, which works before login, with the not-implemented reply whatever follows it,
 * because Arguments is never read.
 */
namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the HELP FTP command.
	/// </summary>
	public class FtpHelpCommand : FtpCommand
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
			Session.SendReply(FtpReplyFactory.CommandNotImplemented());
		}
	}
}
