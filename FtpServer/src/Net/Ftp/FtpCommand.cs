using System;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// State containing retrieving information.
    /// 
    /// On pipelined commands, the state must be overridden to return true if the command can be pipelined
    /// under all usages.
    /// </summary>
    public abstract class FtpCommand
    {
        private FtpSession session;
        protected FtpSession Session
        {
            get { return session; }
        }

        private string arguments;
        public string Arguments
        {
            get { return arguments; }
        }

        /// <summary>
        /// Returns true if this command can be pipelined, false otherwise.
        /// </summary>
        public abstract bool Pipelined { get; }

        /// <summary>
        /// Returns true if this command needs authentication, false otherwise.
        /// </summary>
        public abstract bool NeedsAuthentication { get; }

        /// <summary>
        /// Handle the command.
        /// </summary>
        public abstract void Handle();

        /// <summary>
        /// Must run before Handle, or Session stays null. Arguments are stored as given and may be
        /// null or empty, so subclasses check them.
        /// </summary>
        public virtual void Initialize(FtpSession ftpSession, string commandArguments)
        {
            if (ftpSession == null)
                throw new ArgumentNullException("ftpSession");

            session = ftpSession;
            arguments = commandArguments;
        }
    }
}
