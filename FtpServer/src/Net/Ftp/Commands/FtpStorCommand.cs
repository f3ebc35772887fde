/*
 * Prepares a STOR upload. The argument names a file relative to the working directory, which the
 * store creates as Destination before Reply150 is sent; the data connection's stream then becomes
 * Source. HandleImpl returns true after any error reply and false once both streams are set.
 */
using System;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpStorCommand : FtpTransferCommand
    {
        #region FtpCommand Members

        public override bool Pipelined {
            get { return true; }
        }

        public override bool NeedsAuthentication {
            get { return true; }
        }

        #endregion

        protected override bool HandleImpl() {
            // check for argument
            if (String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return true;
            }

            // create file
            Destination = Session.FileStore.CreateFile(VirtualPath.Combine(Session.WorkingDirectory, Arguments));

            // CreateFile returns null for an existing file or denied access, so STOR here does not
            // overwrite an existing file.
            if (Destination == null) {
                Session.SendReply(FtpReplyFactory.Reply553());
                return true;
            }

            // inform client that we are ready
            Session.SendReply(FtpReplyFactory.Reply150());

            // get input stream
            Source = Session.DataConnection.Data.GetStream();

            if (Source == null) {
                Session.SendReply(FtpReplyFactory.Reply425());
                return true;
            }

            return false;
        }
    }
}
