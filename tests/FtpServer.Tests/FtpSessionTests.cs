/*
 * Each test gets its own temporary root holding hello.txt and a server on a free loopback port,
 * and talks to it through FtpControl by sending commands and checking the reply codes and texts.
 * The server's SessionClosed event signals a ManualResetEvent, so tests that send QUIT can wait
 * until the server has really closed the session. The authenticator is created in the
 * CheckedSession constructor, so every session gets a fresh one. Dispose stops the server and
 * deletes the root with everything the tests stored there. The last test checks FileSystemStore
 * directly, without any connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Threading;
using FtpServer.IO;
using FtpServer.Net;
using FtpServer.Net.Ftp;
using Xunit;

namespace FtpServer.Tests
{
    /// <summary>
    /// Runs FtpServer's FTP server as the agent's FTP service would: an FtpServer over a session
    /// type whose constructor sets the authenticator, started on a port, and a plain client on
    /// 127.0.0.1 speaking to it line by line.
    /// </summary>
    public class FtpSessionTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named directory under the temp path for each test instance, so tests never
        /// see each other's files.
        /// </summary>
        private readonly string m_Root;
        private readonly FtpServer<CheckedSession> m_Server;
        /// <summary>
        /// Starts unset and is set once by any session close; only tests that end with QUIT wait on
        /// it, for up to 10000 ms.
        /// </summary>
        private readonly ManualResetEvent m_SessionClosed = new ManualResetEvent(false);
        private readonly int m_Port;

        public FtpSessionTests()
        {
            m_Root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Root);
            File.WriteAllText(Path.Combine(m_Root, "hello.txt"), "hello from the agent\n");

            // Binding port 0 makes the system pick a free port; the probe is stopped at once so
            // the server can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            m_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            m_Server = new FtpServer<CheckedSession>(m_Root);
            // Attached before Start, so a session that closes quickly still signals the event.
            m_Server.SessionClosed += (s, e) => m_SessionClosed.Set();
            m_Server.Start(m_Port);
        }

        public void Dispose()
        {
            m_Server.Dispose();
            Directory.Delete(m_Root, true);
        }

        [Fact]
        public void LoginListRetrieveAndStore()
        {
            using (var control = new FtpControl(m_Port))
            {
                Assert.Equal(220, control.ReadCode());
                Assert.Equal("220 Service ready for new user", control.LastLine);
                Assert.Equal(331, control.Send("USER agent"));
                Assert.Equal(230, control.Send("PASS secret"));
                Assert.Equal("230 User logged in", control.LastLine);
                Assert.Equal(200, control.Send("TYPE I"));

                var listing = Encoding.ASCII.GetString(control.Receive("LIST"));
                // Listing lines may end in "\r\n" and are split on '\n' only, so the '\r' is
                // trimmed before the name is matched.
                Assert.Contains(listing.Split('\n'), line => line.StartsWith("-rw-r--r--") && line.TrimEnd('\r').EndsWith(" hello.txt"));

                Assert.Equal("hello from the agent\n", Encoding.ASCII.GetString(control.Receive("RETR hello.txt")));

                // The byte cast wraps, for example 256 becomes 0 and 257 becomes 1, so the 10000
                // bytes repeat 0..255 and the file is compared byte for byte.
                var upload = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
                control.Store("STOR upload.bin", upload);
                Assert.Equal(upload, File.ReadAllBytes(Path.Combine(m_Root, "upload.bin")));

                Assert.Equal(221, control.Send("QUIT"));
            }
            Assert.True(m_SessionClosed.WaitOne(10000));
        }

        [Fact]
        public void StoreUniqueWritesANewFileInTheWorkingDirectory()
        {
            using (var control = new FtpControl(m_Port))
            {
                control.ReadCode();
                Assert.Equal(331, control.Send("USER agent"));
                Assert.Equal(230, control.Send("PASS secret"));
                Assert.Equal(200, control.Send("TYPE I"));

                var upload = Encoding.ASCII.GetBytes("stored under a unique name\n");
                // STOU sends no file name, so the test finds the stored file as the only file in
                // the root other than hello.txt.
                control.Store("STOU", upload);

                var stored = Directory.GetFiles(m_Root).Where(f => Path.GetFileName(f) != "hello.txt").ToArray();
                Assert.Single(stored);
                Assert.Equal(upload, File.ReadAllBytes(stored[0]));
            }
        }

        [Fact]
        public void ChangeDirectoryFollowsAParentStepInARelativePath()
        {
            Directory.CreateDirectory(Path.Combine(m_Root, "a"));
            Directory.CreateDirectory(Path.Combine(m_Root, "b"));
            using (var control = new FtpControl(m_Port))
            {
                control.ReadCode();
                Assert.Equal(331, control.Send("USER agent"));
                Assert.Equal(230, control.Send("PASS secret"));

                // "a/../b" resolves to b, and the PWD reply must show it as " /b/ ", with a
                // trailing slash and a space on each side.
                Assert.Equal(250, control.Send("CWD a/../b"));
                Assert.Equal(257, control.Send("PWD"));
                Assert.Contains(" /b/ ", control.LastLine);
            }
        }

        [Fact]
        public void AccountAfterPasswordLogsIn()
        {
            using (var control = new FtpControl(m_Port))
            {
                control.ReadCode();
                Assert.Equal(331, control.Send("USER clerk"));
                // For clerk NeedAccount is true, so a correct password gets 332 instead of 230,
                // and only ACCT sales completes the login.
                Assert.Equal(332, control.Send("PASS secret"));
                Assert.Equal(230, control.Send("ACCT sales"));
                Assert.Equal(257, control.Send("PWD"));
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedAndFilesStayClosed()
        {
            using (var control = new FtpControl(m_Port))
            {
                control.ReadCode();
                Assert.Equal(331, control.Send("USER agent"));
                Assert.Equal(530, control.Send("PASS guessed"));
                // After a failed login PASV also gets 530, so no data connection can be opened.
                Assert.Equal(530, control.Send("PASV"));
                Assert.Equal(221, control.Send("QUIT"));
            }
            Assert.True(m_SessionClosed.WaitOne(10000));
        }

        [Fact]
        public void FileStoreRefusesPathsOutsideItsRoot()
        {
            var store = new FileSystemStore(m_Root);

            Assert.NotNull(store.List("/"));
            // hello.txt exists in the root, but "/../" climbs above it, so the store throws
            // instead of opening any file.
            Assert.Throws<UnauthorizedAccessException>(() => store.OpenFile("/../hello.txt", FileMode.Open, FileAccess.Read, FileShare.Read));
        }

        /// <summary>
        /// A session as the agent makes it: the constructor hands the session its authenticator.
        /// </summary>
        public class CheckedSession : FtpSession
        {
            public CheckedSession()
            {
                Authenticator = new PasswordAuthenticator();
            }
        }

        /// <summary>
        /// Accepts one user name and password pair, and a second user who also needs an account.
        /// </summary>
        private class PasswordAuthenticator : IFtpAuthenticator
        {
            /// <summary>
            /// Stays true until a non-empty password has been stored.
            /// </summary>
            public bool NeedPassword { get { return string.IsNullOrEmpty(Password); } }
            public bool NeedAccount { get { return Username == "clerk"; } }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Account { get; set; }

            public void Reset()
            {
                Username = Password = Account = null;
            }

            public IIdentity Authenticate(string username, string password, string account)
            {
                // && binds tighter than ||, so the test is (agent, or clerk with account sales)
                // and password secret: agent/secret gives an identity, clerk/secret with no
                // account gives null, and clerk/secret/sales gives an identity.
                return (username == "agent" || username == "clerk" && account == "sales") && password == "secret" ? new GenericIdentity(username) : null;
            }
        }
    }
}
