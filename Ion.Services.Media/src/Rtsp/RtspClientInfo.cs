/*
 * Links an RTSP client session to its worker thread and, for HTTP tunnelling, to its GET and POST
 * channels. Setting GetChannel routes the session's streaming output, and setting PostChannel
 * gives the session its command socket and stream. WaitUntilSessionClosed blocks a caller until
 * Dispose signals the wait handle, or until the POST channel has been missing for the session
 * timeout.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Rtsp
{
    public class RtspClientInfo : IRtspHttpClientInfo, IDisposable
    {

        #region Construction/Destruction

        public RtspClientInfo(RtspClientSession clientSession, int threadId)
        {
            m_clientSession = clientSession;
            m_ClientThreadId = threadId;
            // The secure-tunnel flag is fixed at construction and is false when no session is
            // given.
            m_IsSecureTunnel = clientSession?.IsSecureConnection ?? false;
        }

        #endregion

        #region Public Properties
        public RtspClientSession ClientSession
        {
            get { return m_clientSession; }
        }

        /// <summary>
        /// The session is stopped before its thread is waited on for up to 5000 ms, and shut down
        /// afterwards. The thread id is then set to -1, so a second call skips the thread stop.
        /// </summary>
        public void CloseClientSession()
        {
            if (m_clientSession != null)
            {
                m_clientSession.Stop();

                if (m_ClientThreadId != -1)
                {
                    ThreadManager.GetInstance().StopThread(m_ClientThreadId, 5000);
                }
                m_clientSession.Shutdown();
                m_ClientThreadId = -1;
            }

        }

        public int ClientThreadId
        {
            get { return m_ClientThreadId; }
        }

        public IHttpStream GetChannel
        {
            get { return m_GetChannelStream; }
            set
            {
                m_GetChannelStream = value;

                if (m_clientSession != null)
                {
                    m_clientSession.StreamingChannel = m_GetChannelStream as Stream;
                }
            }
        }

        public IHttpStream PostChannel
        {
            get { return m_PostChannelStream; }
            set
            {
                m_PostChannelStream = value;

                if (m_clientSession != null)
                {
                    // The value's Socket is read unconditionally, so a non-null value is required
                    // while a session exists.
                    m_clientSession.CmdControlSocket = m_PostChannelStream.Socket;
                    m_clientSession.CommandControlChannel = m_PostChannelStream as Stream;
                }
            }
        }

        public bool IsSecureTunnel
        {
            get { return m_IsSecureTunnel; }
        }

        /// <summary>
        /// The handle is polled every 250 ms, and time accumulates only while the POST channel is
        /// null, resetting whenever one is set. With a 1000 ms session timeout, for example, four
        /// consecutive empty polls return. A present POST channel never times out; only Dispose
        /// ends the wait.
        /// </summary>
        public void WaitUntilSessionClosed()
        {
            const int checkPeriod = 250;
            int counter = 0;
            while (!m_WaitHandle.WaitOne(checkPeriod))
            {
                if (m_PostChannelStream == null)
                {
                    counter += checkPeriod;

                    if (counter >= Constants.SessionTimeoutInMs)
                    {
                        return;
                    }
                }
                else
                {
                    counter = 0;
                }
            }
        }
        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Dispose only signals the wait handle; it neither closes the session nor disposes the
        /// event.
        /// </summary>
        public void Dispose()
        {
            m_WaitHandle.Set();
        }

        #endregion

        #region Private Members
        private readonly RtspClientSession m_clientSession;
        private IHttpStream m_GetChannelStream;
        private IHttpStream m_PostChannelStream;
        private readonly bool m_IsSecureTunnel;

        private int m_ClientThreadId = -1;

        private readonly ManualResetEvent m_WaitHandle = new ManualResetEvent(false);
        #endregion
    }
}
