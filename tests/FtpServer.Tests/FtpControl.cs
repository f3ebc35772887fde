/*
 * Drives an FTP server from the client side over a loopback control connection, reading one reply
 * line per command and taking its three-digit code. Each transfer first asks for PASV and opens
 * the data connection, then sends the command and expects 150, moves the bytes, and expects 226
 * once the data side is done.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace FtpServer.Tests
{
    /// <summary>
    /// The client side of the control connection; each data transfer goes over PASV.
    /// </summary>
    internal sealed class FtpControl : IDisposable
    {
        private readonly TcpClient m_Client;
        private readonly StreamReader m_Reader;
        private readonly StreamWriter m_Writer;

        public FtpControl(int port)
        {
            m_Client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 };
            m_Reader = new StreamReader(m_Client.GetStream(), Encoding.ASCII);
            m_Writer = new StreamWriter(m_Client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
        }

        public string LastLine { get; private set; }

        public int ReadCode()
        {
            LastLine = m_Reader.ReadLine();
            Assert.NotNull(LastLine);
            // Takes the code from the first three characters of the reply line, so a line shorter
            // than three characters throws here.
            return int.Parse(LastLine.Substring(0, 3));
        }

        public int Send(string command)
        {
            m_Writer.WriteLine(command);
            return ReadCode();
        }

        public byte[] Receive(string command)
        {
            using (var data = OpenPassive())
            {
                Assert.Equal(150, Send(command));
                var buffer = new MemoryStream();
                // CopyTo returns only when the server closes the data connection, which marks the
                // end of the download.
                data.GetStream().CopyTo(buffer);
                Assert.Equal(226, ReadCode());
                return buffer.ToArray();
            }
        }

        public void Store(string command, byte[] content)
        {
            using (var data = OpenPassive())
            {
                Assert.Equal(150, Send(command));
                data.GetStream().Write(content, 0, content.Length);
                // Closing the data connection ends the upload; the 226 reply comes only after
                // that.
                data.Close();
                Assert.Equal(226, ReadCode());
            }
        }

        private TcpClient OpenPassive()
        {
            Assert.Equal(227, Send("PASV"));
            var numbers = LastLine.Substring(LastLine.IndexOf('(') + 1).TrimEnd(')').Split(',').Select(int.Parse).ToArray();
            var address = string.Join(".", numbers.Take(4));
            var data = new TcpClient(address, numbers[4] * 256 + numbers[5]) { ReceiveTimeout = 10000 };
            return data;
        }

        public void Dispose()
        {
            m_Client.Close();
        }
    }
}
