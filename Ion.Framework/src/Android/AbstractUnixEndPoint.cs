using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Ion.Framework.Android
{
    /// <summary>
    /// The AbstractUnixEndPoint is an endpoint of a UNIX domain socket
    /// in the abstract namespace: the path is written after a leading zero byte.
    /// </summary>
    [Serializable]
    public class AbstractUnixEndPoint : EndPoint
    {
        string path;

        public AbstractUnixEndPoint(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            if (path == "")
                throw new ArgumentException("Cannot be empty.", "path");
            this.path = path;
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// The AddressFamily that should be used when creating the socket for this EndPoint.
        /// </summary>
        public override AddressFamily AddressFamily
        {
            get { return AddressFamily.Unix; }
        }

        /// <summary>
        /// Skips the 2-byte family header and the leading zero byte that marks the abstract
        /// namespace. Bytes are decoded with the system default encoding, the same one Serialize
        /// uses.
        /// </summary>
        public override EndPoint Create(SocketAddress socketAddress)
        {
            byte[] bytes = new byte[socketAddress.Size - 2 - 1];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = socketAddress[2 + 1 + i];
            return new AbstractUnixEndPoint(Encoding.Default.GetString(bytes));
        }

        public override SocketAddress Serialize()
        {
            byte[] pathBytes = Encoding.Default.GetBytes(path);
            // The length is exactly the header, the zero byte and the path, with no terminator.
            // The kernel takes the name length from the address size.
            SocketAddress saddr = new SocketAddress(AddressFamily, 2 + 1 + pathBytes.Length);
            // A leading zero byte puts the name in the abstract namespace instead of the file
            // system.
            saddr[2] = 0;
            for (int i = 0; i < pathBytes.Length; i++)
                saddr[2 + 1 + i] = pathBytes[i];
            return saddr;
        }

        public override string ToString()
        {
            return path;
        }

        public override int GetHashCode()
        {
            return path.GetHashCode();
        }

        public override bool Equals(object o)
        {
            AbstractUnixEndPoint other = o as AbstractUnixEndPoint;
            if (other == null)
                return false;
            return other.path == path;
        }
    }
}
