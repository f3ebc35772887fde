using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Ion.Framework.Android
{
    /// <summary>
    /// A stream socket on a UNIX domain endpoint, with the framing the Android command bridge and
    /// the vision helpers use: little-endian integers of 8 to 64 bits, doubles, and arrays sent
    /// as a 32-bit length followed by the bytes. The Receive methods read until they have every
    /// byte asked for.
    /// </summary>
    [ComVisible(false)]
    public partial class UnixSocket : Socket
    {
        public UnixSocket()
            : base(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified)
        {
        }

        public void ReceiveFully(byte[] b)
        {
            ReceiveFully(b, 0, b.Length);
        }

        /// <summary>
        /// Reads len bytes into b starting at off; throws SocketException when the peer closes
        /// first.
        /// </summary>
        public void ReceiveFully(byte[] b, int off, int len)
        {
            while (len > 0)
            {
                int received = Receive(b, off, len, SocketFlags.None);
                if (received <= 0)
                    throw new SocketException((int)SocketError.ConnectionReset);
                off += received;
                len -= received;
            }
        }

        public byte[] ReceiveArray()
        {
            int length = (int)Receive32();
            byte[] data = new byte[length];
            ReceiveFully(data);
            return data;
        }

        public void SendArray(byte[] b)
        {
            SendAll(BitConverter.GetBytes((UInt32)b.Length));
            SendAll(b);
        }

        public void Send8(byte b)
        {
            SendAll(new byte[] { b });
        }

        public void Send16(UInt16 b)
        {
            SendAll(BitConverter.GetBytes(b));
        }

        /// <summary>
        /// Sends the low 16 bits of the value.
        /// </summary>
        public void Send16(UInt32 b)
        {
            Send16((UInt16)(b & 0xFFFF));
        }

        public byte Receive8()
        {
            return ReceiveBytes(1)[0];
        }

        public UInt16 Receive16()
        {
            return BitConverter.ToUInt16(ReceiveBytes(2), 0);
        }

        public UInt32 Receive32()
        {
            return BitConverter.ToUInt32(ReceiveBytes(4), 0);
        }

        public Int32 ReceiveS32()
        {
            return BitConverter.ToInt32(ReceiveBytes(4), 0);
        }

        public UInt64 Receive64()
        {
            return BitConverter.ToUInt64(ReceiveBytes(8), 0);
        }

        public Int64 ReceiveS64()
        {
            return BitConverter.ToInt64(ReceiveBytes(8), 0);
        }

        public Double ReceiveDouble()
        {
            return BitConverter.ToDouble(ReceiveBytes(8), 0);
        }

        private byte[] ReceiveBytes(int count)
        {
            byte[] data = new byte[count];
            ReceiveFully(data);
            return data;
        }

        private void SendAll(byte[] data)
        {
            int sent = 0;
            while (sent < data.Length)
            {
                sent += Send(data, sent, data.Length - sent, SocketFlags.None);
            }
        }
    }
}
