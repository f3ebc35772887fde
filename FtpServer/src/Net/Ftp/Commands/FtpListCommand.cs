using System;
using System.Globalization;
using System.IO;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents the FTP LIST command.
	/// </summary>
	public class FtpListCommand : FtpAbortableCommand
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
			// Only the working directory is listed; any path argument is ignored.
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

				// build file string
				var fileString = string.Empty;
				if (file is VirtualDirectory)
				{
					// write directory entry
					fileString += "drwxr-xr-x 1 owner group             0 ";
				}
				else
				{
					// write file entry
					fileString += "-rw-r--r-- 1 owner group ";
					// Sizes are padded to 13 characters so columns line up, e.g. 4096 becomes nine
					// spaces then "4096".
					fileString += ((VirtualFile) file).Length.ToString(CultureInfo.InvariantCulture).PadLeft(13, ' ');
					fileString += " ";
				}

				// write last modified
				// newer than 6 months uses the month and time format
				// older than 6 months instead shows year and month
				if (file.LastModified >= DateTime.Now.AddMonths(-6))
				{
					fileString += file.LastModified.ToString("MMM dd HH:mm", CultureInfo.InvariantCulture);
				}
				else
				{
					fileString += file.LastModified.ToString("MMM dd  yyyy", CultureInfo.InvariantCulture);
				}

				// write the file name and send the line to clients
				fileString += " ";
				fileString += file.Name;
				clientWriter.WriteLine(fileString);
			}

			// close the stream to inform client that the listing is finished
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
