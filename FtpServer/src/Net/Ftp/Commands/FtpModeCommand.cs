using System.Text.RegularExpressions;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the MODE FTP command.
	/// </summary>
	public class FtpModeCommand : FtpCommand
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
			// make sure we got a single char argument
			if (string.IsNullOrEmpty(Arguments) || !Regex.IsMatch(Arguments, @"^(S|B|C)$", RegexOptions.IgnoreCase))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// check what mode the user wants to use
			char type = Arguments[0];
			switch (type)
			{
				case 'S':
				case 's':
					Session.SendReply(FtpReplyFactory.Reply200());
					break;
				default:
					// Block and compressed modes are valid syntax but unsupported.
					Session.SendReply(FtpReplyFactory.ParameterNotImplemented());
					break;
			}
		}
	}
}
