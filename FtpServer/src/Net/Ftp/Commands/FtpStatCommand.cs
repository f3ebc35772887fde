/*
 * Handles STAT only in its no-argument form, answering with Reply211; any argument gets a syntax
 * error. Unlike the other commands here, it reports itself as not pipelined.
 */
using System;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpStatCommand : FtpCommand
    {
        public override bool Pipelined
        {
            get { return false; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        public override void Handle() {
            if (!String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            // we don't implement this command
            Session.SendReply(FtpReplyFactory.Reply211());
        }
    }
}
