using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ion.Services.Ports.Tests
{
    /// <summary>
    /// A pseudo-terminal in place of a board UART and the device on its far end: the board
    /// config names the slave under a /dev/ttyUSB link (where System.IO.Ports looks for
    /// ports; the link needs root), the test reads and writes the master. The modem lines a pty
    /// lacks come from stubs/native/PtySerial, preloaded by the runsettings.
    /// </summary>
    public sealed class PtyLine : IDisposable
    {
        private const int O_RDWR = 0x2;
        private const int O_NOCTTY = 0x100;

        private readonly int m_Master;
        private readonly BlockingCollection<byte> m_Received = new BlockingCollection<byte>();

        public PtyLine(string link)
        {
            m_Master = posix_openpt(O_RDWR | O_NOCTTY);
            if (m_Master < 0 || grantpt(m_Master) != 0 || unlockpt(m_Master) != 0)
                throw new IOException("no pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            Path = link;
            File.Delete(link);
            if (symlink(Marshal.PtrToStringAnsi(ptsname(m_Master)), link) != 0)
                throw new IOException("cannot link " + link + " (needs root): errno " + Marshal.GetLastWin32Error());
            new Thread(ReadMaster) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The port path the board config gives.
        /// </summary>
        public string Path { get; private set; }

        public void Write(byte[] data)
        {
            write(m_Master, data, (IntPtr)data.Length);
        }

        /// <summary>
        /// The next byte the board sent, or -1 after the timeout.
        /// </summary>
        public int ReadByte(int timeout)
        {
            byte value;
            return m_Received.TryTake(out value, timeout) ? value : -1;
        }

        public void Dispose()
        {
            File.Delete(Path);
        }

        private void ReadMaster()
        {
            byte[] buffer = new byte[256];
            while (true)
            {
                int count = read(m_Master, buffer, (IntPtr)buffer.Length);
                if (count < 0)
                {
                    // EIO until the board side opens the slave.
                    Thread.Sleep(20);
                    continue;
                }
                for (int i = 0; i < count; i++)
                    m_Received.Add(buffer[i]);
            }
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int posix_openpt(int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int grantpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlockpt(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr ptsname(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string link);

        [DllImport("libc", SetLastError = true)]
        private static extern int read(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern int write(int fd, byte[] buffer, IntPtr count);
    }
}
