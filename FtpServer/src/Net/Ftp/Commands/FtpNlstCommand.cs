using System.IO;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the NLST FTP command.
	/// </summary>
	public class FtpNlstCommand : FtpAbortableCommand
	{
		private StreamWriter clientWriter;

		public override bool Pipelined
		{
			get { return true; }
		}

		public override bool NeedsAuthentication
		{
			get { return true; }
		}

		protected override bool HandleImpl()
		{
			// make sure it's a directory
			var files = Session.FileStore.List(Session.WorkingDirectory);
			// As with LIST, any argument is ignored and the working directory is listed.
			if (files == null)
			{
				Session.SendReply(FtpReplyFactory.Reply550());
				return true;
			}

			// send reply
			Session.SendReply(FtpReplyFactory.Reply150());

			// open the data connection
			var stream = Session.DataConnection.Data.GetStream();
			if (stream == null)
			{
				Session.SendReply(FtpReplyFactory.Reply425());
				return true;
			}

			// create the writer
			clientWriter = new StreamWriter(stream);

			return false;
		}

		protected override void HandleLongImpl()
		{
			// write the files to the connection
			foreach (var file in Session.FileStore.List(Session.WorkingDirectory))
			{
				if (Aborted)
				{
					break;
				}

				if (file is VirtualDirectory)
				{
					// A trailing slash marks directories so clients can tell them from files.
					clientWriter.WriteLine(file.Name + "/");
				}
				else
				{
					clientWriter.WriteLine(file.Name);
				}
			}

			// close the stream (to inform the client that the listing is finished)
			clientWriter.Close();

			// send reply
			if (Aborted)
			{
				Session.SendReply(FtpReplyFactory.Reply426());
			}
			else
			{
				Session.SendReply(FtpReplyFactory.Reply226());
			}
		}
	}
}
