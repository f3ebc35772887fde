/*
 * Handles SITE: an empty argument draws a syntax error, and any other argument gets a
 * command-not-implemented reply, so no site parameter is ever acted on. It is flagged as needing
 * authentication.
 */
using System;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpSiteCommand : FtpCommand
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

            // site parameters not implemented
            Session.SendReply(FtpReplyFactory.CommandNotImplemented());
        }
    }
}
