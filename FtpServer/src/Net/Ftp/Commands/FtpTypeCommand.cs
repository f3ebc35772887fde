/*
 * Handles TYPE. It checks the argument against a case-sensitive grammar, refuses unsupported
 * combinations, and switches the session to binary for every accepted type except ASCII.
 */
using System;
using System.Text.RegularExpressions;

namespace FtpServer.Net.Ftp.Commands
{
    public class FtpTypeCommand : FtpCommand
    {
        public override bool Pipelined
        {
            get { return true; }
        }

        public override bool NeedsAuthentication
        {
            get { return true; }
        }

        public override void Handle()
        {
            // check for argument
            if (String.IsNullOrEmpty(Arguments) || !Regex.IsMatch(Arguments, "^(A( (N|T|C))?|E( (N|T|C))?|I|L \\d{1,3})$")) {
                Session.SendReply(FtpReplyFactory.SyntaxError());
                return;
            }

            // check type
            char typeCode = Arguments[0];
            // Read from the third character only when the argument is exactly three characters
            // long, so it holds the byte size for "L 8". Example: "L 16" has four characters,
            // keeps 'N' and is rejected, as are "A T" and any "E" form. "A" and "A N" select text
            // mode, while "I" and "L 8" select binary.
            char formatControl = 'N';

            // get format control code
            if (Arguments.Length == 3)
                formatControl = Arguments[2];

            // we only support the following features
            if ((typeCode == 'E') || (typeCode == 'L' && formatControl != '8') || (typeCode == 'A' && formatControl != 'N')) {
                Session.SendReply(FtpReplyFactory.ParameterNotImplemented());
                return;
            }

            Session.Binary = !(Arguments[0] == 'A');
            Session.SendReply(FtpReplyFactory.Reply200());
        }
    }
}
