namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the NOOP FTP command.
	/// </summary>
	public class FtpNoopCommand : FtpCommand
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
			// make sure we got no argument for this one
			if (!string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
			}
			else
			{
				Session.SendReply(FtpReplyFactory.Reply200());
			}
		}
	}
}
