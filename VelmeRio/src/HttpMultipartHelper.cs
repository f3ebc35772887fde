/*
 * Reads a multipart response stream asynchronously and reports results through ReadPartResult,
 * with a keepalive timer guarding it. ReadParts builds a ReadPartsContext holding the boundary as
 * UTF-8 bytes and a 512 KiB buffer, starts the timer and issues the first BeginRead.
 * CancelReadParts stops the timer, closes the stream, aborts the request and reports Completed.
 * When the keepalive expires, the read is cancelled and then Error is reported. The two context
 * classes carry request and parsing state between these steps.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Timers;

namespace VelmeRio
{
    delegate void HttpMultipartHelperDelegate(HttpMultipartStatus callStatus, byte[] part);

    // Status of the reply, distinct from machine states
    enum HttpMultipartStatus
    {
        Completed,
        Error,
        Cancelled,
        Multipart,
        Invalid
    };

    partial class HttpMultipartHelper
    {
        /// <summary>
        /// Set by CancelReadParts and cleared by ReadParts.
        /// </summary>
        private bool m_ShouldStop = false;
        private ReadPartsContext m_Context = null;
        
        // keepalive timer guards against a stalled stream
        private readonly int m_KeepAliveTimeout;
        /// <summary>
        /// Created by ReadParts and cleared by CancelReadParts, under m_KeepAliveLock, because
        /// Elapsed runs on a pool thread.
        /// </summary>
        private Timer m_KeepAliveTimer = null;
        private readonly object m_KeepAliveLock = new object();


        /// <summary>
        /// With the client's 500 ms heartbeat the timeout is 1000 ms; a value of zero or less means
        /// ReadParts starts no timer.
        /// </summary>
        public HttpMultipartHelper(int heartbeatMs)
        {
            m_KeepAliveTimeout = 2*heartbeatMs; // keepalive timeout is twice the heartbeat
        }


        public event HttpMultipartHelperDelegate ReadPartResult;


        public void ReadParts(HttpMultipartHelperCallbackContext callbackContext, string boundary, bool useContentLen)
        {
            var httpWebRequest = callbackContext.Request;
            Stream stream = callbackContext.Response.GetResponseStream();
            UTF8Encoding utfEncoding = new UTF8Encoding();

            // Each call replaces the previous context, so the helper tracks one stream at a time.
            m_Context = new ReadPartsContext();
            m_Context.ResetBuffer();
            m_Context.Buffer = null;
            m_Context.DataStream = null;
            m_Context.Boundary = utfEncoding.GetBytes(boundary);
            m_Context.UseContentLen = useContentLen;
            m_Context.Request = httpWebRequest;

            m_ShouldStop = false;

            if (m_KeepAliveTimeout > 0)
            {
                lock (m_KeepAliveLock)
                {
                    // A System.Timers.Timer repeats by default; OnKeepAliveTimeout and
                    // CancelReadParts stop it.
                    m_KeepAliveTimer = new Timer();
                    m_KeepAliveTimer.Interval = m_KeepAliveTimeout;
                    m_KeepAliveTimer.Elapsed += OnKeepAliveTimeout;
                    m_KeepAliveTimer.Start();
                }
            }

            // A new 512 KiB buffer is allocated for each call and stored in the context before the
            // read begins.
            byte[] buffer = new byte[524288];
            m_Context.Buffer = buffer;
            m_Context.DataStream = stream;

            // Only the first read is issued here; ReadPartsAsyncCallback receives the context as
            // its state.
            stream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(ReadPartsAsyncCallback), m_Context);
        }


        /// <summary>
        /// Completed is raised whenever a context exists, even if closing threw; the client treats
        /// it as the stream being lost.
        /// </summary>
        public void CancelReadParts()
        {
            lock (m_KeepAliveLock)
            {
                if (m_KeepAliveTimer != null)
                {
                    m_KeepAliveTimer.Stop();
                    m_KeepAliveTimer = null;
                }
            }

            m_ShouldStop = true;

            if (m_Context != null)
            {
                // Errors from Close and Abort are ignored so the cancel still reaches the
                // Completed notification.
                try
                {
                    m_Context.DataStream.Close();
                    m_Context.Request?.Abort();
                }
                catch
                {
                }

                if (ReadPartResult != null) ReadPartResult(HttpMultipartStatus.Completed, null);
            }
        }


        /// <summary>
        /// Stopping first keeps the timer from firing again. CancelReadParts then reports Completed
        /// before Error is raised here, and the client reconnects on that Error.
        /// </summary>
        private void OnKeepAliveTimeout(object sender, ElapsedEventArgs e)
        {
            lock (m_KeepAliveLock)
            {
                m_KeepAliveTimer?.Stop();
            }
            CancelReadParts();
            ReadPartResult?.Invoke(HttpMultipartStatus.Error, null);
        }
    }


    /// <summary>
    /// Passed as the BeginGetResponse state; MultipartReader records the helper that was current
    /// when the request was made.
    /// </summary>
    class HttpMultipartHelperCallbackContext
    {
        public HttpWebRequest Request { get; set; }
        public HttpWebResponse Response { get; set; }
        public HttpMultipartHelperDelegate CompleteCallback { get; set; }
        public HttpMultipartHelper MultipartReader { get; set; }
        public HttpMultipartHelperDelegate MultipartCallback { get; set; }
    }


    class ReadPartsContext
    {
        public byte[] Buffer { get; set; }
        public byte[] Boundary { get; set; }
        public Stream DataStream { get; set; }
        public bool UseContentLen { get; set; }

        public uint DataSize { get; set; }
        public bool FoundStart { get; set; }
        public bool FoundEnd { get; set; }
        public uint StartIndex { get; set; }
        public uint EndIndex { get; set; }
        public int ContentLen { get; set; }
        public HttpWebRequest Request { get; set; }

        /// <summary>
        /// Clears parse positions and counters but keeps Buffer, Boundary, DataStream and Request.
        /// </summary>
        public void ResetBuffer()
        {
            DataSize = 0;
            FoundEnd = false;
            FoundStart = false;
            StartIndex = 0;
            EndIndex = 0;
            ContentLen = 0;
        }
    }
}
