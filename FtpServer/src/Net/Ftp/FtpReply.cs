/*
 * Builds FTP replies: FtpReply pairs a numeric code with its text, and FtpReplyFactory has one
 * method per reply that takes the text from the project's resources. For the 227 and 257 texts it
 * passes one argument in, using invariant-culture formatting. The first digit of a code gives its
 * class in FTP: 1 preliminary, 2 completion, 3 needs more input, 4 transient failure, 5 permanent
 * failure.
 */
using System.Globalization;
using FtpServer.Properties;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Immutable once built; the constructor checks neither the code range nor a null message.
    /// </summary>
    public class FtpReply
    {
        private int replyCode;
        public int ReplyCode
        {
            get { return replyCode; }
        }

        private string message;
        public string Message
        {
            get { return message; }
        }

        public FtpReply(int replyCode, string message)
        {
            this.replyCode = replyCode;
            this.message = message;
        }
    }

    public static class FtpReplyFactory
    {
        public static FtpReply Greeting()
        {
            var message = Resources.FtpReply_220;
            return new FtpReply(220, message);
        }

        /// <summary>
        /// 500 and 501 both reject the line: 500 when the command is unknown, 501 when its
        /// arguments are bad.
        /// </summary>
        public static FtpReply UnrecognizedCommand()
        {
            var message = Resources.FtpReply_500;
            return new FtpReply(500, message);
        }

        public static FtpReply SyntaxError()
        {
            var message = Resources.FtpReply_501;
            return new FtpReply(501, message);
        }

        public static FtpReply SuperfluousCommand()
        {
            var message = Resources.FtpReply_202;
            return new FtpReply(202, message);
        }

        public static FtpReply CommandNotImplemented()
        {
            var message = Resources.FtpReply_502;
            return new FtpReply(502, message);
        }

        public static FtpReply BadSequence()
        {
            var message = Resources.FtpReply_503;
            return new FtpReply(503, message);
        }

        public static FtpReply ParameterNotImplemented()
        {
            var message = Resources.FtpReply_504;
            return new FtpReply(504, message);
        }

        /// <summary>
        /// 530 answers a command that needs a login; 331 and 332 below are the intermediate replies
        /// asking for a password or an account.
        /// </summary>
        public static FtpReply NeedAuthentication()
        {
            var message = Resources.FtpReply_530;
            return new FtpReply(530, message);
        }

        public static FtpReply NeedPassword()
        {
            var message = Resources.FtpReply_331;
            return new FtpReply(331, message);
        }

        public static FtpReply NeedAccount()
        {
            var message = Resources.FtpReply_332;
            return new FtpReply(332, message);
        }

        public static FtpReply LoginSuccessful()
        {
            var message = Resources.FtpReply_230;
            return new FtpReply(230, message);
        }

        /// <summary>
        /// 150 says a data connection is about to open; a second, final reply follows once the
        /// transfer ends.
        /// </summary>
        public static FtpReply Reply150()
        {
            var message = Resources.FtpReply_150;
            return new FtpReply(150, message);
        }

        public static FtpReply Reply200()
        {
            var message = Resources.FtpReply_200;
            return new FtpReply(200, message);
        }

        public static FtpReply Reply211()
        {
            var message = Resources.FtpReply_211;
            return new FtpReply(211, message);
        }

        public static FtpReply Reply212()
        {
            var message = Resources.FtpReply_212;
            return new FtpReply(212, message);
        }

        public static FtpReply Reply213()
        {
            var message = Resources.FtpReply_213;
            return new FtpReply(213, message);
        }

        public static FtpReply Reply214()
        {
            var message = Resources.FtpReply_214;
            return new FtpReply(214, message);
        }

        public static FtpReply Reply215()
        {
            return new FtpReply(215, Resources.FtpReply_215);
        }

        /// <summary>
        /// 221 closes the control connection; 225 reports an open data connection with no transfer;
        /// 226 closes the data connection after a transfer.
        /// </summary>
        public static FtpReply Reply221()
        {
            var message = Resources.FtpReply_221;
            return new FtpReply(221, message);
        }

        public static FtpReply Reply225()
        {
            var message = Resources.FtpReply_225;
            return new FtpReply(225, message);
        }

        public static FtpReply Reply226()
        {
            var message = Resources.FtpReply_226;
            return new FtpReply(226, message);
        }

        /// <summary>
        /// The argument goes into the resource text as given. In FTP passive replies it has the
        /// form h1,h2,h3,h4,p1,p2 with port = p1*256+p2, so port 50000 is sent as 195,80 (195*256 =
        /// 49920, plus 80).
        /// </summary>
        public static FtpReply Reply227(string ipPort)
        {
            var message = string.Format(CultureInfo.InvariantCulture, Resources.FtpReply_227, ipPort);
            return new FtpReply(227, message);
        }

        public static FtpReply Reply250()
        {
            var message = Resources.FtpReply_250;
            return new FtpReply(250, message);
        }

        /// <summary>
        /// Inserts path into the 257 text, which reports a created or current directory name.
        /// </summary>
        public static FtpReply Reply257(string path)
        {
            var message = string.Format(CultureInfo.InvariantCulture, Resources.FtpReply_257, path);
            return new FtpReply(257, message);
        }

        /// <summary>
        /// 350 asks the client for a follow-up command, as between the two steps of a two-command
        /// action.
        /// </summary>
        public static FtpReply Reply350()
        {
            var message = Resources.FtpReply_350;
            return new FtpReply(350, message);
        }

        /// <summary>
        /// 421 tells the client the service is closing the control connection.
        /// </summary>
        public static FtpReply Reply421()
        {
            var message = Resources.FtpReply_421;
            return new FtpReply(421, message);
        }

        /// <summary>
        /// 425 and 426 report a data connection that could not be opened or that was closed during
        /// a transfer.
        /// </summary>
        public static FtpReply Reply425()
        {
            var message = Resources.FtpReply_425;
            return new FtpReply(425, message);
        }

        public static FtpReply Reply426()
        {
            var message = Resources.FtpReply_426;
            return new FtpReply(426, message);
        }

        /// <summary>
        /// 450, 451 and 452 are transient failures the client may retry; 550, 552 and 553 below are
        /// permanent.
        /// </summary>
        public static FtpReply Reply450()
        {
            var message = Resources.FtpReply_450;
            return new FtpReply(450, message);
        }

        public static FtpReply Reply451()
        {
            var message = Resources.FtpReply_451;
            return new FtpReply(451, message);
        }

        public static FtpReply Reply452()
        {
            var message = Resources.FtpReply_452;
            return new FtpReply(452, message);
        }

        public static FtpReply Reply550()
        {
            var message = Resources.FtpReply_550;
            return new FtpReply(550, message);
        }

        public static FtpReply Reply552()
        {
            var message = Resources.FtpReply_552;
            return new FtpReply(552, message);
        }

        public static FtpReply Reply553()
        {
            var message = Resources.FtpReply_553;
            return new FtpReply(553, message);
        }

    }
}
