/*
 * Completes a two-step rename. It requires the session's last command to be an RNFR with a
 * recorded path and resolves the argument against the working directory. It then normalizes the
 * result and asks the file store to move the source there, sending Reply250 on success and
 * Reply553 otherwise.
 */
using System;
using FtpServer.IO;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpRntoCommand : FtpCommand
    {
        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        public override void Handle() {
            // check for argument
            if (String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            FtpRnfrCommand lastCommand = Session.LastCommand as FtpRnfrCommand;

            if (lastCommand == null || String.IsNullOrEmpty(lastCommand.Path)) {
                Session.SendReply(FtpReplyFactory.BadSequence());
                return;
            }

            // An absolute argument replaces the working directory, because Combine defers to
            // Path.Combine.
            string destinationPath = VirtualPath.NormalizeDirectory(
                VirtualPath.Combine(Session.WorkingDirectory, Arguments));

            // rename
            if (Session.FileStore.Rename(lastCommand.Path, destinationPath))
                Session.SendReply(FtpReplyFactory.Reply250());
            else
                Session.SendReply(FtpReplyFactory.Reply553());
        }
    }
}
