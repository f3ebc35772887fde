// Plain stand-in for the Milestone "ServerCommandWrapper" login library (ConnectionBase, BasicConnection,
// NtlmConnection, LoginInfo, AuthenticationType): the members VelmeRio calls. There is no Milestone
// management server to log in to, so Login always throws and no token is ever valid.
using System;
using System.Threading;

namespace ServerCommandWrapper
{
    /// <summary>
    /// How an NTLM connection authenticates.
    /// </summary>
    public enum AuthenticationType
    {
        Basic,
        Windows,
        WindowsDefault
    }

    /// <summary>
    /// Result of a login: the token that connects to cameras, and how long it lives.
    /// </summary>
    public class LoginInfo
    {
        public string Token { get; set; }
        public DateTime RegistrationTime { get; set; }
        public TimeSpan TimeToLive { get; set; }
    }

    /// <summary>
    /// A session with a management server, shared by the camera connections that use its token.
    /// </summary>
    public abstract class ConnectionBase
    {
        private int m_ConnectionCount;

        protected ConnectionBase(string serverAddress, int port)
        {
            ServerAddress = serverAddress;
            Port = port;
        }

        public string ServerAddress { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// Null until a login succeeds.
        /// </summary>
        public LoginInfo LoginInfo { get; protected set; }

        public int ConnectionCount
        {
            get { return m_ConnectionCount; }
        }

        public event EventHandler OnServerLogout;

        public event EventHandler OnTokenExpire;

        /// <summary>
        /// True while a token is held and has not expired.
        /// </summary>
        public bool IsTokenValid()
        {
            return LoginInfo != null && DateTime.UtcNow < LoginInfo.RegistrationTime + LoginInfo.TimeToLive;
        }

        /// <summary>
        /// Logs in to the management server as the given integration.
        /// </summary>
        public void Login(Guid integrationId, string integrationVersion, string integrationName)
        {
            throw new NotSupportedException(string.Format(
                "No Milestone management server is available to log in to at {0}:{1}.", ServerAddress, Port));
        }

        public void IncrementConnectionCount()
        {
            Interlocked.Increment(ref m_ConnectionCount);
        }

        /// <summary>
        /// The last camera connection to go logs the session out.
        /// </summary>
        public void DecrementConnectionCount()
        {
            if (Interlocked.Decrement(ref m_ConnectionCount) == 0 && LoginInfo != null)
            {
                LoginInfo = null;
                OnServerLogout?.Invoke(this, EventArgs.Empty);
            }
        }

        protected void RaiseTokenExpire()
        {
            OnTokenExpire?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace ServerCommandWrapper.Basic
{
    /// <summary>
    /// Session with a management server that authenticates with a basic user.
    /// </summary>
    public class BasicConnection : ServerCommandWrapper.ConnectionBase
    {
        public BasicConnection(string username, string password, string serverAddress, int port)
            : base(serverAddress, port)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; private set; }

        public string Password { get; private set; }
    }
}

namespace ServerCommandWrapper.Ntlm
{
    /// <summary>
    /// Session with a management server that authenticates with a Windows account.
    /// </summary>
    public class NtlmConnection : ServerCommandWrapper.ConnectionBase
    {
        public NtlmConnection(string domain, ServerCommandWrapper.AuthenticationType authenticationType,
                              string username, string password, string serverAddress, int port)
            : base(serverAddress, port)
        {
            Domain = domain;
            AuthenticationType = authenticationType;
            Username = username;
            Password = password;
        }

        public string Domain { get; private set; }

        public ServerCommandWrapper.AuthenticationType AuthenticationType { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }
    }
}
