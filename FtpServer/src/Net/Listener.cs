/*
 * Wraps a TcpListener in an accept loop. Start begins listening and issues an asynchronous accept;
 * each completed accept raises Connected with the new TcpClient and then issues the next accept.
 * Stop and Dispose clear the active flag under a lock and stop the socket, so the pending accept
 * ends with ObjectDisposedException, which ends the loop. The lock makes the check of active and
 * the next BeginAcceptTcpClient a single step with respect to stopping.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace FtpServer.Net
{
    public sealed class Listener : IDisposable
    {
        private TcpListener listener;
        private bool active;

        public event EventHandler<DataEventArgs<TcpClient>> Connected
        {
            add { connected += value; }
            remove { connected -= value; }
        }
        private event EventHandler<DataEventArgs<TcpClient>> connected;

        private void OnConnected(DataEventArgs<TcpClient> args)
        {
            if (connected != null)
                connected.Invoke(this, args);
        }

        public bool Active
        {
            get { return active; }
            // The wrapped TcpListener can be started again after Stop, so setting Active back to
            // true resumes listening on the same endpoint.
            set
            {
                if (active != value)
                {
                    if (value)
                        Start();
                    else
                        Stop();
                }
            }
        }

        public TcpListener TcpListener
        {
            get { return listener; }
        }

        public Listener(IPAddress address, int port)
            : this(new IPEndPoint(address, port))
        {
        }

        public Listener(IPEndPoint endPoint)
        {
            listener = new TcpListener(endPoint);
        }


        public void Start()
        {
            listener.Start();
            active = true;
            AcceptConnection();
        }

        public void Start(int backlog)
        {
            listener.Start(backlog);
            active = true;
            AcceptConnection();
        }

        public void Stop()
        {
            Dispose();
        }

        private void AcceptConnection()
        {
            lock (syncObject)
            {
                if (active)
                    listener.BeginAcceptTcpClient(AcceptTcpClient, null);
            }
        }

        private void AcceptTcpClient(IAsyncResult result)
        {
            try
            {
                // Runs on an I/O callback thread, and Connected handlers run there too; the next
                // accept is issued only after they return, so connections are raised one at a
                // time.
                TcpClient client = listener.EndAcceptTcpClient(result);
                try
                {
                    OnConnected(new DataEventArgs<TcpClient>(client));
                }
                catch (Exception)
                {
                    // A failing handler must not end the accept loop.
                }
                AcceptConnection();
            }
            catch (ObjectDisposedException)
            {
                //The socket has been closed.
            }
            catch (SocketException)
            {
                // The client went away before it was accepted; keep accepting.
                AcceptConnection();
            }
        }

        //Need to ensure it works in seperate threads.
        private object syncObject = new object();

        public void Dispose()
        {
            lock (syncObject)
            {
                // Cleared under the same lock as AcceptConnection, so no new accept starts once
                // this block has run.
                active = false;
                listener.Stop();
            }
        }
    }
}
