/*
 * Sends a complete RTSP reply with Content-Length 0 over a loopback TCP pair. A single ReadData
 * call must return exactly those bytes. The 2-second receive timeout bounds the wait if the reader
 * tries to read a body that never comes.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class RtspBufferedNetReaderTests
    {
        [Fact]
        public void ReplyWithEmptyBodyIsReturnedWithoutWaitingForMoreData()
        {
            // Port 0 lets the system choose a free port, which the client then reads from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    client.Connect((IPEndPoint)listener.LocalEndpoint);
                    using (Socket server = listener.AcceptSocket())
                    {
                        // The blank line ends the headers, and Content-Length 0 says no body
                        // follows, so these bytes form a whole reply.
                        string reply = "RTSP/1.0 200 OK\r\nCSeq: 2\r\nSession: 12345678\r\nContent-Length: 0\r\n\r\n";
                        server.Send(Encoding.ASCII.GetBytes(reply));
                        client.ReceiveTimeout = 2000;

                        RtspBufferedNetReader reader = new RtspBufferedNetReader(client);
                        byte[] data = null;
                        int size = 0;
                        // ReadData returns its bytes, their count and any failure through these
                        // ref parameters.
                        RtspBufferedNetReader.ReadFailureType failure = RtspBufferedNetReader.ReadFailureType.NoFailure;

                        Assert.True(reader.ReadData(ref data, ref size, ref failure));
                        Assert.Equal(reply, Encoding.ASCII.GetString(data, 0, size));
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
