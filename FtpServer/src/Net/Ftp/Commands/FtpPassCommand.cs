namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the PASS FTP command.
	/// </summary>
	public class FtpPassCommand : FtpCommand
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
			// make sure we got an argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// make sure last command was USER
			if (!(Session.LastCommand is FtpUserCommand))
			{
				Session.SendReply(FtpReplyFactory.BadSequence());
				return;
			}

			// check if the authentication method needs more input
            if (!Session.Authenticator.NeedPassword)
			{
				Session.SendReply(FtpReplyFactory.SuperfluousCommand());
				return;
			}

			// check if the authentication method wants the client to enter an account as well
            if (Session.Authenticator.NeedAccount)
			{
				Session.SendReply(FtpReplyFactory.NeedAccount());
				return;
			}

			// validate the user
            var identity = Session.Authenticator.Authenticate(Session.LastCommand.Arguments, Arguments, null);
			if (identity == null)
			{
				Session.SendReply(FtpReplyFactory.NeedAuthentication());
				return;
			}

			// remember the identity and send reply if the user was authenticated
			Session.AuthenticatedUser = identity;

			Session.SendReply(FtpReplyFactory.LoginSuccessful());
		}
	}
}
