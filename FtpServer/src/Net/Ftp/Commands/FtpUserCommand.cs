/*
 * Handles USER, which runs before login. It drops any authenticated identity, resets the
 * authenticator, stores the name, and prompts for a password or an account if the authenticator
 * needs one. Only when neither is needed does it authenticate with the name alone, setting the
 * identity on success or replying need-authentication when the result is null.
 */
using System;
using System.Security.Principal;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpUserCommand : FtpCommand
    {
        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return false; }
        }

        public override void Handle()
        {
            // 500 syntax error
            if (String.IsNullOrEmpty(Arguments)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            // Clearing the identity first means that a USER sent mid-session logs out the previous
            // user even if the new login fails.
            Session.AuthenticatedUser = null;
            Session.Authenticator.Reset();
            Session.Authenticator.Username = Arguments;

            if (Session.Authenticator.NeedPassword) {
                Session.SendReply(FtpReplyFactory.NeedPassword());
                return;
            }

            if (Session.Authenticator.NeedAccount) {
                Session.SendReply(FtpReplyFactory.NeedAccount());
                return;
            }

            IIdentity identity = Session.Authenticator.Authenticate(Arguments, null, null);

            if (identity == null) {
                Session.SendReply(FtpReplyFactory.NeedAuthentication());
                return;
            }

            Session.AuthenticatedUser = identity;
            Session.SendReply(FtpReplyFactory.LoginSuccessful());
        }
    }
}
