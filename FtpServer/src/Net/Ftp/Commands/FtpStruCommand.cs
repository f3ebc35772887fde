/*
 * Handles STRU: the argument must be exactly one of F, R or P in either case, otherwise a syntax
 * error is sent. Only F is accepted, with Reply200; R and P are valid but get
 * parameter-not-implemented.
 */
using System;
using System.Text.RegularExpressions;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpStruCommand : FtpCommand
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
            if (String.IsNullOrEmpty(Arguments) || !Regex.IsMatch(Arguments, "^(F|R|P)$", RegexOptions.IgnoreCase)) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            // The regex guarantees a single character, so this is the whole code.
            char structureCode = Arguments[0];

            if (structureCode == 'F' || structureCode == 'f') {
                Session.SendReply(FtpReplyFactory.Reply200());
            }
            else {
                Session.SendReply(FtpReplyFactory.ParameterNotImplemented());
            }
        }
    }
}
