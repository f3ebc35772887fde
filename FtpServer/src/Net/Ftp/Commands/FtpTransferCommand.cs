using System.IO;
using System.Runtime.CompilerServices;

namespace FtpServer.Net.Ftp.Commands
{
	/// <summary>
	/// Represents an FTP data transfer command.
	/// </summary>
	/// <remarks>
	/// This command can be aborted.
	/// </remarks>
	public abstract class FtpTransferCommand : FtpAbortableCommand
	{
		/// <summary>
		/// Bytes copied per read in binary mode.
		/// </summary>
		private const int BufferSize = 4096;
		private Stream source;
		private Stream destination;

		/// <summary>
		/// Gets or sets the source stream.
		/// </summary>
		/// <value>The source.</value>
		protected Stream Source
		{
			get { return source; }
			set { source = value; }
		}

		/// <summary>
		/// Gets or sets the destination stream.
		/// </summary>
		/// <value>The destination.</value>
		protected Stream Destination
		{
			get { return destination; }
			set { destination = value; }
		}

		/// <summary>
		/// Invoke the command handler on the thread.
		/// </summary>
		protected override void HandleLongImpl()
		{
			try
			{
				if (Session.Binary)
				{
					TransferBinary();
				}
				else
				{
					TransferAscii();
				}

				// Both streams are closed before the final reply so the client sees end of data
				// before the status line.
				source.Close();
				destination.Close();

				// An abort only stops the loop between chunks; data already sent stays sent and
				// the client gets 426.
				if (Aborted)
				{
					Session.SendReply(FtpReplyFactory.Reply426());
				}
				else
				{
					Session.SendReply(FtpReplyFactory.Reply226());
				}
			}
			catch (IOException)
			{
				source.Close();
				destination.Close();

				Session.SendReply(FtpReplyFactory.Reply426());
			}
		}

		private void TransferAscii()
		{
			// Text mode rewrites line endings through reader and writer, so byte counts can differ
			// from the source.
			var clientReader = new StreamReader(source);
			var clientWriter = new StreamWriter(destination);

			while (true)
			{
				if (Aborted)
				{
					break;
				}

				var line = clientReader.ReadLine();
				if (line == null)
				{
					break;
				}

				clientWriter.WriteLine(line);
				// Flushed per line so the client receives data as it is produced and an abort
				// takes effect promptly.
				clientWriter.Flush();
			}

			clientReader.Close();
			clientWriter.Close();
		}

		private void TransferBinary()
		{
			var buffer = new byte[BufferSize];

			while (true)
			{
				if (Aborted)
				{
					break;
				}

				var bytesRead = Source.Read(buffer, 0, BufferSize);
				// A read of zero bytes marks the end of the source stream.
				if (bytesRead == 0)
				{
					break;
				}

				destination.Write(buffer, 0, bytesRead);
				destination.Flush();
			}
		}
	}
}
