/*
 * Holds the data channel of an FTP session in one of two modes. In active mode the server connects
 * out to an endpoint the client gave; in passive mode it listens on a random port for the client
 * to connect. InitializeActive or InitializePassive must be called first; each calls Reset, which
 * stops any earlier listener and closes a connected socket. The Data property then opens the
 * connection lazily and reuses it while it stays connected.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace FtpServer.Net.Ftp
{
    public class FtpDataConnection : IDisposable
    {
        private const int MaxTries = 1000;
        private TcpListener passiveListener;
        private IPEndPoint portEndPoint;

        private TcpClient data;
        public TcpClient Data
        {
            get
            {
                if (data != null && data.Connected)
                    return data;

                // A null listener means active mode, which needs the endpoint set by
                // InitializeActive. In passive mode the getter blocks in AcceptTcpClient until the
                // client connects.
                if (passiveListener == null) //Implies Active Mode
                {
                    data = new TcpClient();
                    data.Connect(portEndPoint);
                }
                else
                {
                    //Passive Mode
                    data = passiveListener.AcceptTcpClient();
                }
                
                return data;
            }
        }

        public void InitializeActive(IPEndPoint endPoint)
        {
            Reset();

            portEndPoint = endPoint;
        }

        public IPEndPoint InitializePassive(IPAddress address)
        {
            Reset();

            //Select the port.
            var rand = new Random();
            for (int i = 0; i < MaxTries; i++)
            {
                try
                {
                    // Next's upper bound is exclusive, so ports fall in 2000 to 65534. A port
                    // already in use moves on to another draw; any other socket error is rethrown.
                    passiveListener = new TcpListener(address, rand.Next(2000, 65535));
                    // A backlog of one allows at most one pending connection in the queue.
                    passiveListener.Start(1);

                    return passiveListener.LocalEndpoint as IPEndPoint;
                }
                catch (SocketException se)
                {
                    if (se.SocketErrorCode == SocketError.AddressAlreadyInUse)
                        continue;

                    throw;
                }
            }

            // Reached only after MaxTries draws all hit ports in use, so the caller gets null
            // instead of an endpoint.
            return null;
        }

        private void Reset()
        {
            if (passiveListener != null)
                passiveListener.Stop();
            passiveListener = null;

            if (data != null && data.Connected)
                data.Close();

            portEndPoint = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (passiveListener != null)
                    passiveListener.Stop();

                if (data != null)
                    data.Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
