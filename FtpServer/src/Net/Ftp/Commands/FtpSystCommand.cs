/*
 * Answers SYST with the fixed Reply215 when no argument is given; any argument draws a syntax
 * error instead. It is flagged as requiring authentication.
 */
using System;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpSystCommand : FtpCommand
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
            if (!String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            Session.SendReply(FtpReplyFactory.Reply215());
        }
    }
}
