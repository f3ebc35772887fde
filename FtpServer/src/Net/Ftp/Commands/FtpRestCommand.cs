namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the REST FTP command.
	/// </summary>
	public class FtpRestCommand : FtpCommand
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

			// Offsets are accepted syntactically but ignored; transfers always start from the
			// beginning.
			Session.SendReply(FtpReplyFactory.CommandNotImplemented());
		}
	}
}
