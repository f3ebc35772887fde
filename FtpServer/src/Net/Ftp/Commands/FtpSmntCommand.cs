/*
 * Handles SMNT: an empty argument draws a syntax error and any path gets a command-not-implemented
 * reply, so mounting never happens. It is flagged as needing authentication and as pipelined.
 */
using System;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpSmntCommand : FtpCommand
    {
        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        public override bool Pipelined
        {
            get { return true; }
        }

        public override void Handle() {
            if (String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            // no file system structure mounting is permitted, ever!
            Session.SendReply(FtpReplyFactory.CommandNotImplemented());
        }
    }
}
