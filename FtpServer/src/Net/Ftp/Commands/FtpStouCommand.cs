using System;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    /// <summary>
    /// STOU takes no argument; it creates a uniquely named file in the working directory.
    /// </summary>
    public class FtpStouCommand : FtpTransferCommand
    {
        #region FtpCommand Members

        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Same contract as STOR: true ends the command, false starts copying Source into
        /// Destination.
        /// </summary>
        protected override bool HandleImpl() {
            // check for argument
            if (!String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return true;
            }

            // create file
            Destination = Session.FileStore.CreateFile(VirtualPath.Combine(Session.WorkingDirectory, Guid.NewGuid().ToString("N")));

            // Null means the target exists or cannot be created, reported as 553.
            if (Destination == null) {
                Session.SendReply(FtpReplyFactory.Reply553());
               return true;
            }

            // inform client that we are ready
            Session.SendReply(FtpReplyFactory.Reply150());

            // get input stream
            Source = Session.DataConnection.Data.GetStream();

            // 425 follows the 150 reply when no data stream is available.
            if (Source == null) {
                Session.SendReply(FtpReplyFactory.Reply425());
                return true;
            }

            return false;
        }
    }
}
