using System;
using System.Net;
using System.Net.Sockets;

namespace Ion.Services.ThirdParties.SpsProtocol
{
    /// <summary>
    /// A client that will never initiate a call to an SPS server. This class is designed mostly for testing purpose.
    /// </summary>
    public class SpsClient
    {
        private Socket m_ClientSocket;

        /// <summary>
        /// Connects to an IP address a and port.
        /// </summary>
        /// <param name="address">The destination IP address</param>
        /// <param name="port">The destination port</param>
        public void Connect(IPAddress address, int port)
        {
            var serverEndPoint = new IPEndPoint(address, port);
            m_ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_ClientSocket.Connect(serverEndPoint);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Close()
        {
            try
            {
                m_ClientSocket.Shutdown(SocketShutdown.Both);
                m_ClientSocket.Close();
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        /// <summary>
        /// Sends an SPS message using the established connection.
        /// </summary>
        /// <param name="msg">The SPS message</param>
        public void Send(SpsMessage msg)
        {
            m_ClientSocket.Send((byte[])msg);
        }

        /// <summary>
        /// Receives an SPS message using the established connection.
        /// </summary>
        /// <returns>The message received</returns>
        /// <remarks>Will return null if there are no messages ready.</remarks>
        public SpsMessage Receive()
        {
            var buffer = new byte[128];
            var received = m_ClientSocket.Receive(buffer);
            if (received > 0)
            {
                SpsMessage msg;
                SpsMessage.TryParse(buffer, received, out msg);
                return msg;
            }

            return null;
        }
    }
}
