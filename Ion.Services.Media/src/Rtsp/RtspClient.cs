/*
 * Implements a minimal RTSP client that sends OPTIONS over one IPv4 TCP connection, with optional
 * digest authorization. Callers set the host, port and credentials, call OpenConnection, then
 * SendOptionsCmd. A 401 reply's WWW-Authenticate challenge is parsed into the stored mode, realm,
 * nonce, opaque and algorithm, so a repeated call carries an Authorization header. Each request
 * gets a pre-incremented CSeq, is sent as ASCII, and is answered by a single socket Receive.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

using Ion.Framework;
using Ion.Framework.Http.Authentication;

namespace Ion.Services.Media.Rtsp
{
    internal class RtspClient
    {

        public RtspClient()
        {
        }
        public string Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        public ushort Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        public string Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public AuthenticationMode ServerAuthenticationMode
        {
            get { return m_AuthenticationMode; }
            set { m_AuthenticationMode = value; }
        }

        /// <summary>
        /// An existing connection is closed first, so calling this again reconnects. The 1000 ms
        /// send and receive timeouts make later exchanges fail instead of blocking. A failed
        /// connect closes the socket and returns false.
        /// </summary>
        public bool OpenConnection()
        {
            if (IsConnected())
            {
                CloseConnection();
            }

            m_CmdCtrlSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_CmdCtrlSocket.SendTimeout = c_TxTimeout;
            m_CmdCtrlSocket.ReceiveTimeout = c_RxTimeout;
            try
            {
                m_CmdCtrlSocket.Connect(m_Host, m_Port);
            }
            catch (SocketException)
            {
                CloseConnection();
                return false;
            }

            return true;
        }

        public void CloseConnection()
        {
            if (m_CmdCtrlSocket != null)
            {
                m_CmdCtrlSocket.Close();
            }
        }

        private bool IsConnected()
        {
            return (m_CmdCtrlSocket != null && m_CmdCtrlSocket.Connected);
        }


        /// <summary>
        /// allowedCmds is cleared first, so it is empty on every failure path. True means only that
        /// a parseable reply arrived; the caller must check statusCode, which keeps its old value
        /// when parsing fails before the status is read.
        /// </summary>
        public bool SendOptionsCmd(string url, ref int statusCode, Dictionary<string, string> allowedCmds)
        {
            uint CSeq = 0;
            string authenticationString = string.Empty;
            string request = string.Empty;
            string response = String.Empty;

            allowedCmds.Clear();

            if (!GenerateAuthorizationField("OPTIONS", url, out authenticationString))
            {
                return false;
            }

            // Without an Authorization field the header block simply omits that line. Each header
            // ends in CRLF, and an empty line ends the request.
            if (authenticationString == string.Empty)
            {
                request = string.Format("OPTIONS {0} RTSP/1.0\r\nCSeq: {1}\r\nUser-Agent: {2}\r\n\r\n", url, ++m_CSeqNb, m_UserAgent);
            }
            else
            {
                request = string.Format("OPTIONS {0} RTSP/1.0\r\nCSeq: {1}\r\n{2}\r\nUser-Agent: {3}\r\n\r\n", url, ++m_CSeqNb, authenticationString, m_UserAgent);
            }

            if (!SendAndReceiveRequest(request, out response))
            {
                return false;
            }

            if (!ParseRtspResponse(response, ref statusCode, ref CSeq, out authenticationString))
            {
                return false;
            }

            // A 401 only records the challenge; nothing is resent here, so the caller repeats
            // SendOptionsCmd to authenticate.
            if (statusCode == Constants.Rtsp.StatusCode.Unauthorized)
            {
                GetServerAuthenticationInfo(authenticationString);
            }
            else if (statusCode == Constants.Rtsp.StatusCode.Ok)
            {
                ParseOptionsCmdResponse(response, allowedCmds);
            }

            return true;
        }

        /// <summary>
        /// A partial send counts as failure. Only one Receive of at most 5000 bytes is made, so a
        /// reply that is longer or arrives in several segments is cut to what came first. A receive
        /// timeout surfaces as a SocketException and returns false.
        /// </summary>
        private bool SendAndReceiveRequest(string request, out string response)
        {
            int sendBytes = 0;
            byte[] rxBytes = new byte[c_RxBuffer];
            byte[] txBytes = Encoding.ASCII.GetBytes(request);
            int recLength = 0;

            response = null;

            if (!IsConnected())
            {
                return false;
            }

            try
            {
                sendBytes = m_CmdCtrlSocket.Send(txBytes);
            }
            catch (SocketException)
            {
                return false;
            }

            if (sendBytes != txBytes.Length)
            {
                return false;
            }

            try
            {
                recLength = m_CmdCtrlSocket.Receive(rxBytes);
            }
            catch (SocketException)
            {
                return false;
            }

            if (recLength <= 0)
            {
                return false;
            }

            response = Encoding.ASCII.GetString(rxBytes, 0, recLength);

            return true;
        }

        private bool ParseRtspResponse(string response, ref int statusCode, ref uint cSeq, out string authenticationString)
        {
            if (response == null)
            {
                throw new ArgumentNullException();
            }
            authenticationString = string.Empty;
            // The split is on CR and LF as separate characters with empty entries removed, so each
            // CRLF yields no blank lines.
            string[] lines = response.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (lines != null && lines.Length >= 2)
            {
                string[] fields = null;
                fields = lines[0].ToLower().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (fields == null || fields.Length < 3)
                {
                    return false;
                }
                // The status line needs at least three fields, with the first containing the
                // server prefix and the second an integer, for example a reply starting with the
                // version token, then "401 Unauthorized".
                if (fields[0].IndexOf(Constants.Rtsp.ServerPrefix.ToLower()) == -1)
                {
                    return false;
                }
                if (!int.TryParse(fields[1], out statusCode))
                {
                    return false;
                }
                lines[1] = lines[1].ToLower();
                if (lines[1].IndexOf("cseq:") == -1)
                {
                    return false;
                }
                // The CSeq line must split into exactly two fields, so "cseq: 3" yields 3, while
                // "cseq:3" has one field and fails.
                fields = lines[1].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (fields == null || fields.Length != 2)
                {
                    return false;
                }
                if (!uint.TryParse(fields[1], out cSeq))
                {
                    return false;
                }
                string wwwAuthenticateString = "www-authenticate:";
                int wwwAuthPos = -1;
                // Every remaining line is scanned and the last WWW-Authenticate header wins. For a
                // line starting with the header, such as "WWW-Authenticate: Digest realm=...", the
                // position is 0 and the substring is everything after the colon.
                for (int index = 2; index < lines.Length; index++)
                {
                    wwwAuthPos = lines[index].ToLower().IndexOf(wwwAuthenticateString);
                    if (wwwAuthPos != -1)
                    {
                        authenticationString = lines[index].Substring(wwwAuthPos + wwwAuthenticateString.Length, lines[index].Length - wwwAuthenticateString.Length);
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each line is split on spaces, colons and commas, so "Public: DESCRIBE, SETUP" becomes
        /// "public", "describe" and "setup". The verbs are stored lowercase as both key and value,
        /// and a repeated verb overwrites itself. The method always returns true.
        /// </summary>
        private bool ParseOptionsCmdResponse(string response, Dictionary<string, string> allowedCmds)
        {
            string[] lines = response.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] cmds;

            if (lines != null)
            {
                foreach (string line in lines)
                {
                    cmds = line.ToLower().Split(" :,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Public options strings starts with "public:" followed by the verbs sepparated by comas
                    if (cmds != null && cmds.Length >= 2 && cmds[0].Equals(Constants.Rtsp.ReservedTokens.Public))
                    {
                        for (int index = 1; index < cmds.Length; index++)
                        {
                            allowedCmds[cmds[index]] = cmds[index];
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// None succeeds with an empty field. Digest needs a non-empty username; before any
        /// challenge has supplied a nonce, it succeeds with an empty field, so the first request
        /// goes unauthenticated and draws the 401. Any other mode fails, which makes SendOptionsCmd
        /// return false.
        /// </summary>
        private bool GenerateAuthorizationField(string cmdName, string url, out string authorizationField)
        {
            bool success = false;

            authorizationField = string.Empty;
            switch (m_AuthenticationMode)
            {
                case AuthenticationMode.None:
                    {
                        success = true;
                        break;
                    }

                case AuthenticationMode.Digest:
                    {
                        if (m_Username != string.Empty)
                        {
                            if (m_Nonce != string.Empty)
                            {
                                // qop and nc are passed as null, and the cnonce argument carries
                                // the opaque value stored from the challenge.
                                string digest = DigestAuthenticationHelper.Encrypt(realm: m_Realm,
                                                                                   userName: m_Username,
                                                                                   password: m_Password,
                                                                                   method: cmdName,
                                                                                   uri: url,
                                                                                   qop: null,
                                                                                   nonce: m_Nonce,
                                                                                   nc: null,
                                                                                   cnonce: m_Cnonce,
                                                                                   algorithm: m_Algorithm);

                                // The scheme word is the enum name of the mode, for example
                                // Digest.
                                authorizationField = string.Format("Authorization: {0} username=\"{1}\", realm=\"{2}\", nonce=\"{3}\", uri=\"{4}\", response=\"{5}\"",
                                                                   m_AuthenticationMode, m_Username, m_Realm, m_Nonce, url, digest);
                            }
                            success = true;
                        }
                        break;
                    }

                default:
                    {
                        success = false;
                        break;
                    }
            }
            return success;
        }

        /// <summary>
        /// The challenge is split on spaces, commas, equals signs, quotes and line breaks, so
        /// 'Digest realm="x", nonce="abc"' becomes Digest, realm, x, nonce, abc. The first token is
        /// parsed case-insensitively as the mode, and each recognised key consumes the token after
        /// it.
        /// </summary>
        private void GetServerAuthenticationInfo(string authenticationString)
        {
            string[] authenticationStrArray = authenticationString.Split(" ,=\"\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (authenticationStrArray != null)
            {
                try
                {
                    m_AuthenticationMode = (AuthenticationMode)Enum.Parse(m_AuthenticationMode.GetType(), authenticationStrArray[0], true);

                    for (int index = 1; index < authenticationStrArray.Length; index++)
                    {
                        switch (authenticationStrArray[index])
                        {
                            case Constants.Rtsp.Authenticate.Key_Realm:
                                index++;
                                m_Realm = authenticationStrArray[index];
                                break;

                            case Constants.Rtsp.Authenticate.Key_Nonce:
                                index++;
                                m_Nonce = authenticationStrArray[index];
                                break;

                            case Constants.Rtsp.Authenticate.Key_Opaque:
                                index++;
                                m_Cnonce = authenticationStrArray[index];
                                break;

                            // stale and algorithm both skip their value token, but only the
                            // algorithm value is stored, with Md5 passed as the fallback.
                            case "stale":
                            case Constants.Rtsp.Authenticate.Key_Algorithm:
                                index++;
                                if (authenticationStrArray[index - 1] == Constants.Rtsp.Authenticate.Key_Algorithm)
                                {
                                    m_Algorithm = DigestAuthenticationHelper.ParseAlgorithm(authenticationStrArray[index], DigestAlgorithm.Md5);
                                }
                                break;
                            case Constants.Rtsp.Authenticate.Key_Qop:
                                index++;
                                break;
                            // Unrecognised tokens are skipped one at a time.
                            default:
                                continue;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private string m_Host = "";
        private ushort m_Port = Constants.Rtsp.DefaultPort;
        private string m_Username = "admin";
        private string m_Password = "admin";

        /// <summary>
        /// The timeouts are in milliseconds, and the receive buffer size is in bytes.
        /// </summary>
        private const int c_RxTimeout = 1000;
        private const int c_TxTimeout = 1000;

        private const int c_RxBuffer = 5000;

        // If/when other authentication modes are supported, modify this accordingly
        private AuthenticationMode m_AuthenticationMode;

        private Socket m_CmdCtrlSocket;

        /// <summary>
        /// This counter is pre-incremented per request, so the first request on a client sends CSeq
        /// 1.
        /// </summary>
        private uint m_CSeqNb = 0;

        private string m_UserAgent = "IonWatchdogRtspClient";

        private string m_Realm = string.Empty;
        private string m_Nonce = string.Empty;
        private string m_Cnonce = string.Empty;
        private DigestAlgorithm m_Algorithm = DigestAlgorithm.Md5;
    }

}
