using System;
using System.Collections.Generic;
using System.Security.Principal;
using FtpServer.IO;

using FtpServer.Net.Ftp.Commands;

namespace FtpServer.Net.Ftp
{
	/// <summary>
	/// Represents an FTP session.
	/// </summary>
	public class FtpSession : Session
	{
		/// <summary>
		/// Keys compare case-insensitively, so "RETR", "retr" and "Retr" all reach the same
		/// handler.
		/// </summary>
		private Dictionary<string, Type> commands = new Dictionary<string, Type>(StringComparer.InvariantCultureIgnoreCase);
		private IFtpAuthenticator authenticator;
		/// <summary>
		/// One data connection per session, reused by every transfer and listing command; disposed
		/// with the session.
		/// </summary>
		private FtpDataConnection dataConnection = new FtpDataConnection();
		private VirtualFileStore fileStore;
		/// <summary>
		/// Read by PASS and ACCT to check sequence and to take the username from the preceding USER
		/// arguments, or in ACCT the password from the preceding PASS arguments.
		/// </summary>
		private FtpCommand lastCommand;
		/// <summary>
		/// Kept so ABOR can reach a transfer or listing that is still running on its own thread.
		/// </summary>
		private FtpAbortableCommand lastAbortableCommand;
		private IIdentity authenticatedUser;
		/// <summary>
		/// Starts false, so transfers run line by line until the client switches type; REIN resets
		/// it to false.
		/// </summary>
		private bool binary;
		/// <summary>
		/// Virtual path, relative to the file store root rather than to the local disk.
		/// </summary>
		private string workingDirectory = "/";

		/// <summary>
		/// Occurs when a command is about to be processed.
		/// </summary>
		public event EventHandler<DataCancelEventArgs<FtpSession>> CommandProcessing;

		/// <summary>
		/// Occurs when a command has been processed.
		/// </summary>
		public event EventHandler<DataEventArgs<FtpSession>> CommandProcessed;

		/// <summary>
		/// Raises the <see cref="CommandProcessing"/> event.
		/// </summary>
		/// <param name="args">The <see cref="DataCancelEventArgs&lt;FtpSession&gt;"/> which contains the event data.</param>
		protected virtual void OnCommandProcessing(DataCancelEventArgs<FtpSession> args)
		{
			// Checked against null before invoking so a session with no subscribers does not
			// throw.
			if (CommandProcessing != null)
			{
				CommandProcessing(this, args);
			}
		}

		/// <summary>
		/// Raises the <see cref="CommandProcessed"/> event.
		/// </summary>
		/// <param name="args">The <see cref="DataEventArgs&lt;FtpSession&gt;"/> which contains the event data.</param>
		protected virtual void OnCommandProcessed(DataEventArgs<FtpSession> args)
		{
			if (CommandProcessed != null)
			{
				CommandProcessed(this, args);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the session is set to binary session.
		/// </summary>
		/// <value>
		/// <c>true</c> if this session is binary; otherwise, false.
		/// </value>
		public bool Binary
		{
			get { return this.binary; }
			set { this.binary = value; }
		}

		/// <summary>
		/// Gets the last command.
		/// </summary>
		/// <value>The last.</value>
		public FtpCommand LastCommand
		{
			get { return this.lastCommand; }
		}

		/// <summary>
		/// Gets the last abortable command.
		/// </summary>
		/// <value>The last abortable.</value>
		public FtpAbortableCommand LastAbortableCommand
		{
			get { return this.lastAbortableCommand; }
		}

		/// <summary>
		/// Gets or sets the base directory.
		/// </summary>
		/// <value>The base directory.</value>
		public override string BaseDirectory
		{
			set
			{
				// The store is rebuilt after the base path changes so later commands resolve
				// against the new folder.
				base.BaseDirectory = value;
				this.fileStore = new FileSystemStore(m_BasePath);
			}
		}

		/// <summary>
		/// Gets or sets the working directory.
		/// </summary>
		/// <value>The working directory.</value>
		public string WorkingDirectory
		{
			get { return workingDirectory; }
			set { workingDirectory = value; }
		}

		/// <summary>
		/// Gets the data connection.
		/// </summary>
		/// <value>The data connection.</value>
		public FtpDataConnection DataConnection
		{
			get { return this.dataConnection; }
		}

		/// <summary>
		/// Gets or sets the authenticator.
		/// </summary>
		/// <value>The authenticator.</value>
		public IFtpAuthenticator Authenticator
		{
			get
			{
				return this.authenticator;
			}
			set { this.authenticator = value; }
		}

		/// <summary>
		/// Gets the file store.
		/// </summary>
		/// <value>The file store.</value>
		public VirtualFileStore FileStore
		{
			get { return this.fileStore; }
		}

		/// <summary>
		/// Gets or sets the authenticated user.
		/// </summary>
		/// <value>The authenticated user.</value>
		public IIdentity AuthenticatedUser
		{
			get { return this.authenticatedUser; }
			set { this.authenticatedUser = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FtpSession"/> class.
		/// </summary>
		public FtpSession()
		{
			// register command handlers
			commands.Add("abor", typeof(FtpAborCommand));
			// Several verbs share a handler: "ls" maps to NLST, and the x-prefixed forms map to
			// their plain counterparts.
			commands.Add("acct", typeof(FtpAcctCommand));
			commands.Add("allo", typeof(FtpAlloCommand));
			commands.Add("appe", typeof(FtpAppeCommand));
			commands.Add("cdup", typeof(FtpCdupCommand));
			commands.Add("cwd", typeof(FtpCwdCommand));
			commands.Add("dele", typeof(FtpDeleCommand));
			commands.Add("help", typeof(FtpHelpCommand));
			commands.Add("list", typeof(FtpListCommand));
			commands.Add("mkd", typeof(FtpMkdCommand));
			commands.Add("mode", typeof(FtpModeCommand));
			commands.Add("nlst", typeof(FtpNlstCommand));
			commands.Add("ls", typeof(FtpNlstCommand));
			commands.Add("noop", typeof(FtpNoopCommand));
			commands.Add("pass", typeof(FtpPassCommand));
			commands.Add("pasv", typeof(FtpPasvCommand));
			commands.Add("port", typeof(FtpPortCommand));
			commands.Add("pwd", typeof(FtpPwdCommand));
			commands.Add("quit", typeof(FtpQuitCommand));
			commands.Add("rein", typeof(FtpReinCommand));
			commands.Add("rest", typeof(FtpRestCommand));
			commands.Add("retr", typeof(FtpRetrCommand));
			commands.Add("rmd", typeof(FtpRmdCommand));
			commands.Add("rnfr", typeof(FtpRnfrCommand));
			commands.Add("rnto", typeof(FtpRntoCommand));
			commands.Add("site", typeof(FtpSiteCommand));
			commands.Add("smnt", typeof(FtpSmntCommand));
			commands.Add("stat", typeof(FtpStatCommand));
			commands.Add("stor", typeof(FtpStorCommand));
			commands.Add("stou", typeof(FtpStouCommand));
			commands.Add("stru", typeof(FtpStruCommand));
			commands.Add("syst", typeof(FtpSystCommand));
			commands.Add("type", typeof(FtpTypeCommand));
			commands.Add("user", typeof(FtpUserCommand));
			commands.Add("xcup", typeof(FtpCdupCommand));
			commands.Add("xcwd", typeof(FtpCwdCommand));
			commands.Add("xmkd", typeof(FtpMkdCommand));
			commands.Add("xrmd", typeof(FtpRmdCommand));
			commands.Add("xpwd", typeof(FtpPwdCommand));

			// setup file store
			this.fileStore = new FileSystemStore(m_BasePath);
		}

		/// <summary>
		/// Called when the connection is ready for processing.
		/// </summary>
		protected override void Process()
		{
			// The greeting must go out before the first read; clients wait for it before sending a
			// command.
			SendReply(FtpReplyFactory.Greeting());

			BeginReadLine(new ReadLineCallback(ProcessLine));
		}

		/// <summary>
		/// Called when a line is read from the client.
		/// </summary>
		/// <param name="line">The line being processed.</param>
		protected void ProcessLine(string line)
		{
			// A subscriber can set Cancel to veto this line; then no reply is sent and no further
			// line is read.
			var args = new DataCancelEventArgs<FtpSession>(this);

			OnCommandProcessing(args);

			if (!args.Cancel)
			{
				// filter out telnet commands
				if (line.StartsWith("ÿô"))
				{
					// Drops a two-character prefix so the verb that follows is looked up as usual.
					line = line.Substring(2);
				}

				// find the first whitespace
				string command, arguments;
				// Only the first space splits; the rest stays whole as arguments, so "STOR my
				// file.txt" keeps the name "my file.txt".
				int whitespacePosition = line.IndexOf(' ');
				if (whitespacePosition == -1)
				{
					command = line;
					arguments = string.Empty;
				}
				else
				{
					command = line.Substring(0, whitespacePosition);
					arguments = line.Substring(whitespacePosition + 1);
				}

				// create handler
				Type commandType = null;
				// Unknown verbs, including an empty line, fall through to the unrecognized-command
				// reply.
				if (commands.TryGetValue(command, out commandType))
				{
					// A fresh handler instance per line, so per-command state such as the RNFR
					// path lives only in that instance.
					FtpCommand commandHandler = Activator.CreateInstance(commandType) as FtpCommand;

					// a pipelined command waits for a still running abortable command to finish
					if (commandHandler.Pipelined && lastAbortableCommand != null && lastAbortableCommand.Running)
					{
						// Blocks this session's reading until the running transfer ends, keeping
						// replies in order.
						lastAbortableCommand.Join();
					}

					// handle unauthenticated stuff
					if (commandHandler.NeedsAuthentication && this.authenticatedUser == null)
					{
						// The handler is not run and does not become the last command, so sequence
						// checks still see the earlier one.
						SendReply(FtpReplyFactory.NeedAuthentication());
					}
					else
					{
						// invoke the handler
						commandHandler.Initialize(this, arguments);
						// Runs on the reading thread; abortable commands may move their long part
						// to another thread.
						commandHandler.Handle();

						// remember last command
						this.lastCommand = commandHandler;

						// remember last abortable command
						var abortableCommand = commandHandler as FtpAbortableCommand;
						if (abortableCommand != null)
						{
							// Only replaced, never cleared, so it can refer to a command that has
							// already finished.
							this.lastAbortableCommand = abortableCommand;
						}
					}
				}
				else
				{
					SendReply(FtpReplyFactory.UnrecognizedCommand());
				}

				// Raised whether or not the command was recognized or authorized.
				OnCommandProcessed(new DataEventArgs<FtpSession>(this));

				// start reading next line of input
				BeginReadLine(new ReadLineCallback(ProcessLine));
			}
		}

		/// <summary>
		/// Sends the reply.
		/// </summary>
		/// <param name="reply">The reply.</param>
		public void SendReply(FtpReply reply)
		{
			if(reply == null)
			{
				throw new ArgumentNullException("reply");
			}

			// The message already begins with the code and a space, e.g. "226 Transfer complete",
			// so it is written as it is.
			WriteLine(reply.Message);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					// Release managed objects here.
					if (dataConnection != null)
					{
						// The data connection is released before the base class tears down the
						// control connection.
						dataConnection.Dispose();
					}
				}
			}
			finally
			{
				// Call the base class implementation.
				base.Dispose(disposing);
			}
		}
	}
}
