/*
 * Starts the SPS server through the service manager and checks its reply on TCP. Two placeholder
 * services satisfy lookups the server makes at agent start, a configuration file in the database
 * directory sets its port, and firing System/OnAgentStarted makes it listen. The test connects
 * with retries, sends a malformed frame then a valid read, and compares the reply byte for byte
 * with an SpsMessage converted to bytes. The service manager and configuration cache are
 * process-wide, so test parallelization is turned off and Dispose unregisters all three services
 * and clears the cache.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.ThirdParties.SpsProtocol;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.ThirdParties.Tests
{
    /// <summary>
    /// Stands in for a service the SPS server looks up at agent start; the read of the
    /// application version does not use it.
    /// </summary>
    [ServiceIdentifier("SystemService")]
    public class TestSystemService : BaseService
    {
        public TestSystemService() : base("testsystem", false) { }

        /// <summary>
        /// Always valid, so registration never rejects it.
        /// </summary>
        public override bool Validate() => true;
    }

    [ServiceIdentifier("VideoInputManagerService")]
    public class TestVideoInputManagerService : BaseService
    {
        public TestVideoInputManagerService() : base("testvideoinput", false) { }

        public override bool Validate() => true;
    }

    public class SpsServerServiceTests : IDisposable
    {
        /// <summary>
        /// Written by the test and deleted in Dispose.
        /// </summary>
        private readonly string m_ConfigurationFile = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "SpsServerServiceConfiguration.xml");

        public void Dispose()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            sm.UnregisterService("SpsServerService", true, true);
            sm.UnregisterService("SystemService", true, true);
            sm.UnregisterService("VideoInputManagerService", true, true);
            // Clears the cached settings so a later test reads its own file.
            Configuration.ClearCache();
            File.Delete(m_ConfigurationFile);
        }

        /// <summary>
        /// The port is free when returned but is not held, so another process could take it before
        /// the server binds.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A frame is ESC (0x1B) followed by ASCII text, e.g. Frame("MOAPPLICATION_VERSION\r") is
        /// 0x1B then the 22 characters.
        /// </summary>
        private static byte[] Frame(string text) => Encoding.ASCII.GetBytes("\x1B" + text);

        [Fact]
        public void ReadOfTheApplicationVersionIsAnsweredAndAMalformedFrameIsNot()
        {
            // The setting points the server at a free port of this machine.
            int port = FreePort();
            File.WriteAllText(m_ConfigurationFile,
                "<data><configuration uniqueId=\"SpsServerService\" serviceType=\"SpsServerService\">" +
                "<configurationentry uniqueId=\"SpsServerService\" name=\"SpsCommunicationPort\" type=\"Int32\">" + port +
                "</configurationentry></configuration></data>");
            ServiceManager sm = ServiceManager.GetInstance();
            sm.RegisterService(new TestSystemService(), string.Empty);
            sm.RegisterService(new TestVideoInputManagerService(), string.Empty);
            sm.RegisterService(new SpsServerService(), "ThirdPartiesServicesProviders");
            // This event starts the server's listener, which may come up a little later.
            EventManager.GetInstance().Fire("SystemService", "System/OnAgentStarted", null);

            using (var client = new TcpClient())
            {
                // Every failed connect before attempt 50 waits 100 ms, about 5 s in all; the 51st
                // failure escapes the filter and fails the test.
                for (int attempt = 0; !client.Connected; attempt++)
                {
                    try
                    {
                        client.Connect(IPAddress.Loopback, port);
                    }
                    catch (SocketException) when (attempt < 50)
                    {
                        Thread.Sleep(100);
                    }
                }

                NetworkStream stream = client.GetStream();
                // A read that waits over 5 s throws instead of hanging the test.
                stream.ReadTimeout = 5000;
                // The SpsMessage converts implicitly to the bytes the server should send.
                byte[] expected = new SpsMessage
                {
                    Command = SpsCommand.ReadResponse,
                    Variable = SpsVariable.ApplicationVersion,
                    Value = BoardInfoWrapper.GetFirmwareVersion().ToString(),
                    Success = true
                };

                // An unknown variable cannot be parsed: the server drops the frame and answers
                // only the read that follows it.
                byte[] request = Frame("MONO_SUCH_VARIABLE\r");
                stream.Write(request, 0, request.Length);
                request = Frame("MOAPPLICATION_VERSION\r");
                stream.Write(request, 0, request.Length);

                // Reads exactly the expected length, since TCP may split the reply.
                var reply = new byte[expected.Length];
                int read = 0;
                while (read < reply.Length)
                {
                    int count = stream.Read(reply, read, reply.Length - read);
                    Assert.True(count > 0, "The server closed the connection.");
                    read += count;
                }

                Assert.Equal(Encoding.ASCII.GetString(expected), Encoding.ASCII.GetString(reply));
                // Nothing beyond the one reply is already buffered, so the malformed frame got no
                // answer.
                Assert.False(stream.DataAvailable);
            }
        }
    }
}
