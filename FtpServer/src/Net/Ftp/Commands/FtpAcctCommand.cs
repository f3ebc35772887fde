namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the ACCT FTP command.
	/// </summary>
	public class FtpAcctCommand : FtpCommand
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
			// make sure we get a valid argument
			if (string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// make sure last command was either USER or PASS
			if (!(Session.LastCommand is FtpUserCommand) && !(Session.LastCommand is FtpPassCommand))
			{
				Session.SendReply(FtpReplyFactory.BadSequence());
				return;
			}

			// check if the authentication method needs more input
            if (!Session.Authenticator.NeedAccount)
			{
				Session.SendReply(FtpReplyFactory.SuperfluousCommand());
				return;
			}

			// validate the user; after PASS the user name is the one USER stored and the password is the PASS argument
            var passCommand = Session.LastCommand as FtpPassCommand;
            var identity = passCommand == null
                ? Session.Authenticator.Authenticate(Session.LastCommand.Arguments, null, Arguments)
                : Session.Authenticator.Authenticate(Session.Authenticator.Username, passCommand.Arguments, Arguments);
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
