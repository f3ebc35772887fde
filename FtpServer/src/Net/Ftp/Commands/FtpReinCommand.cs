namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the REIN FTP command.
	/// </summary>
	public class FtpReinCommand : FtpCommand
	{
		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			// Needs a login, so an unauthenticated client cannot reset.
			get { return true; }
		}

		public override void Handle()
		{
			// make sure client sent no argument
			if (!string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// reset the authentication
			Session.AuthenticatedUser = null;
			Session.Authenticator.Reset();

			// reset the transfer type
			Session.Binary = false;

			// send reply
			Session.SendReply(FtpReplyFactory.Greeting());
		}
	}
}
