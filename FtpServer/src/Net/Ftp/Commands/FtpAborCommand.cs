namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the ABOR FTP command.
	/// </summary>
	public class FtpAborCommand : FtpCommand
	{
		/// <summary>
		/// Gets a value indicating whether this command can be pipelined.
		/// </summary>
		/// <value><c>true</c> if this command can be pipelined; otherwise, <c>false</c>.</value>
		public override bool Pipelined
		{
			// Not pipelined, so it does not wait for the running transfer; it must run while that
			// transfer is still going.
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether this command requires authentication.
		/// </summary>
		/// <value>
		///   <c>true</c> if [needs authentication]; otherwise, <c>false</c>.
		/// </value>
		public override bool NeedsAuthentication
		{
			get { return true; }
		}

		/// <summary>
		/// Handles the FTP command.
		/// </summary>
		public override void Handle()
		{
			if (!string.IsNullOrEmpty(Arguments))
			{
				Session.SendReply(FtpReplyFactory.SyntaxError());
				return;
			}

			// Only sets the abort flag; the transfer thread itself sends its own 426 when it
			// notices.
			if (Session.LastAbortableCommand != null)
			{
				Session.LastAbortableCommand.Abort();
			}

			// Sent even when nothing was running.
			Session.SendReply(FtpReplyFactory.Reply226());
		}
	}
}
