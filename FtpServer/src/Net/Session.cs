/*
 * Base for a protocol session on one TcpClient. BeginProcess stores the client and runs the
 * derived Process on a thread pool thread. Process then uses the protected helpers, which create
 * the network stream, a line reader and an auto-flushing writer on first use. The asynchronous
 * read, read-line and write helpers pass their completion callback through the async state. End of
 * stream, IOException or ObjectDisposedException in these helpers or in WriteLine calls OnClosed,
 * which raises Closed and then disposes the session.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using FtpServer.Properties;

namespace FtpServer.Net
{
    public abstract class Session : IDisposable
    {
        private TcpClient client;
        private NetworkStream stream;
        private StreamReader reader;
        private StreamWriter writer;


        public event EventHandler Closed
        {
            add { closed += value; }
            remove { closed -= value; }
        }
        private event EventHandler closed;

        /// <summary>
        /// Handlers run before Stop, so they can still read Client; once this returns, the socket
        /// and streams are closed.
        /// </summary>
        protected virtual void OnClosed(EventArgs args)
        {
            if (closed != null)
                closed.Invoke(this, args);

            Stop();
        }

        /// <summary>
        /// Holds the process's current directory until BaseDirectory is set, which FtpServer does
        /// before BeginProcess.
        /// </summary>
        protected string m_BasePath = Environment.CurrentDirectory;
        public virtual string BaseDirectory
        {
            get { return m_BasePath; }
            set { m_BasePath = value;  }
        }

        public TcpClient Client
        {
            get { return client; }
        }

        /// <summary>
        /// Created from Client on first use, so BeginProcess must have run first.
        /// </summary>
        protected NetworkStream Stream
        {
            get
            {
                if (stream == null)
                    stream = client.GetStream();

                return stream;
            }
        }

        /// <summary>
        /// The reader buffers ahead, so bytes it has already taken from Stream are not seen by the
        /// BeginRead helpers.
        /// </summary>
        protected StreamReader Reader
        {
            get
            {
                if (reader == null)
                    reader = new StreamReader(Stream, Encoding.Default);

                return reader;
            }
        }

        /// <summary>
        /// AutoFlush sends each WriteLine at once instead of holding it in the writer's buffer.
        /// </summary>
        protected StreamWriter Writer
        {
            get
            {
                if (writer == null)
                {
                    writer = new StreamWriter(Stream);
                    writer.AutoFlush = true;
                }

                return writer;
            }
        }

        protected Session()
        {
        }

        protected abstract void Process();


        public void BeginProcess(TcpClient tcpClient)
        {
            if (tcpClient == null)
                throw new ArgumentNullException("tcpClient");

            // Rejects a client that is already disconnected, before any state is stored.
            if (!tcpClient.Connected)
                throw new ArgumentException(Resources.TcpClient_InvalidConnection, "tcpClient");

            // Process runs on a pool thread, so BeginProcess returns at once.
            this.client = tcpClient;
            //Do it in the ThreadPool so its faster.
            ThreadPool.QueueUserWorkItem(obj => Process());
        }

        public void Stop()
        {
            Dispose();
        }

        #region Stream Reading
        /// <summary>
        /// amountRead is at least 1, because a zero-byte read becomes OnClosed instead.
        /// </summary>
        protected delegate void ReadCallback(int amountRead);
        protected void BeginRead(byte[] data, ReadCallback callback)
        {
            BeginRead(data, 0, data.Length, callback);
        }

        protected void BeginRead(byte[] data, int length, ReadCallback callback)
        {
            BeginRead(data, 0, length, callback);
        }

        protected void BeginRead(byte[] data, int offset, int length, ReadCallback callback)
        {
            Stream.BeginRead(data, offset, length, new AsyncCallback(BeginRead_Callback), callback);
        }

        private void BeginRead_Callback(IAsyncResult result)
        {
            var callback = result.AsyncState as ReadCallback;
            try
            {
                int amountRead = Stream.EndRead(result);

                // Zero bytes means the peer shut its side, so the session closes and the callback
                // is not called.
                if (amountRead == 0)
                    OnClosed(EventArgs.Empty);
                else
                    callback.Invoke(amountRead);
            }
            catch (IOException)
            {
                OnClosed(EventArgs.Empty);
            }
            catch (ObjectDisposedException)
            {
                OnClosed(EventArgs.Empty);
            }
        }
        #endregion

        #region Line Reading, aka StreamReader

        protected delegate void ReadLineCallback(string line);
        /// <summary>
        /// Blocking variant: at end of stream it closes the session through OnClosed and returns
        /// null, so callers must check for null.
        /// </summary>
        protected string ReadLine()
        {
            var line = Reader.ReadLine();

            if (line == null)
                OnClosed(EventArgs.Empty);

            return line;
        }
        protected void BeginReadLine(ReadLineCallback callback)
        {
            // The zero-length read is the asynchronous step. The line itself is read synchronously
            // through Reader in the callback, which may block until a line ending or end of stream
            // arrives.
            var data = new byte[0];
            Stream.BeginRead(data, 0, 0, new AsyncCallback(BeginReadLine_Callback), callback);
        }

        private void BeginReadLine_Callback(IAsyncResult result)
        {
            var callback = result.AsyncState as ReadLineCallback;
            try
            {
                Stream.EndRead(result);

                var line = Reader.ReadLine();
                // null means end of stream, so the callback only ever gets a non-null line.
                if (line == null)
                    OnClosed(EventArgs.Empty);
                else
                    callback.Invoke(line);
            }
            catch (IOException)
            {
                OnClosed(EventArgs.Empty);
            }
            catch (ObjectDisposedException)
            {
                OnClosed(EventArgs.Empty);
            }
        }
        #endregion

        #region Writting

        protected delegate void WriteCallback();
        protected void BeginWrite(byte[] data, WriteCallback callback)
        {
            BeginWrite(data, 0, data.Length, callback);
        }

        protected void BeginWrite(byte[] data, int length, WriteCallback callback)
        {
            BeginWrite(data, 0, length, callback);
        }

        protected void BeginWrite(byte[] data, int offset, int length, WriteCallback callback)
        {
            Stream.BeginWrite(data, offset, length, new AsyncCallback(BeginWrite_Callback), callback);
        }

        private void BeginWrite_Callback(IAsyncResult result)
        {
            var callback = result.AsyncState as WriteCallback;
            try
            {
                // EndWrite rethrows a send failure, which closes the session instead of calling
                // the callback.
                Stream.EndWrite(result);
                callback.Invoke();
            }
            catch (IOException)
            {
                OnClosed(EventArgs.Empty);
            }
            catch (ObjectDisposedException)
            {
                OnClosed(EventArgs.Empty);
            }
        }
        #endregion

        #region StreamWriter

        /// <summary>
        /// Write failures are caught instead of thrown, so callers learn of a lost connection only
        /// through Closed.
        /// </summary>
        protected void WriteLine(string line)
        {
            try
            {
                Writer.WriteLine(line);
            }
            catch (IOException)
            {
                OnClosed(EventArgs.Empty);
            }
            catch (ObjectDisposedException)
            {
                OnClosed(EventArgs.Empty);
            }
        }

        protected void WriteLine(string lineFormat, params object[] args)
        {
            // Invariant culture keeps numbers independent of the server's culture; for example
            // "{0} {1}" with 227 and "ok" gives "227 ok".
            var line = string.Format(CultureInfo.InvariantCulture, lineFormat, args);
            WriteLine(line);
        }

        #endregion

        /// <summary>
        /// Closes the socket first, then the stream and the text wrappers. Each is null-checked
        /// because it is made lazily and may never exist.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (client != null && client.Connected)
                    client.Close();

                if (stream != null)
                    stream.Dispose();

                if (reader != null)
                    reader.Dispose();

                if (writer != null)
                    writer.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
