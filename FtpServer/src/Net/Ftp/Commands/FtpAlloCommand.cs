/*
 * Answers ALLO after login: a bare number, or "R " followed by a number, passes the check and is
 * then reported as not implemented. Anything else gets a syntax error.
 */
using System.Text.RegularExpressions;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the ALLO FTP command.
	/// </summary>
	public class FtpAlloCommand : FtpCommand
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
			// validate argument
			if (string.IsNullOrEmpty(Arguments) || !Regex.IsMatch(Arguments, @"^(R )?\d+$"))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// Even a well-formed request reserves nothing; "R 512" matches the pattern but still
			// ends here.
			Session.SendReply(FtpReplyFactory.CommandNotImplemented());
		}
	}
}
