/*
 * Tests of the port services run through the shared ServiceManager and EventManager singletons:
 * pin events, relay saving, a PTZ keyboard link, serial-over-TCP forwarding and Pelco-D framing.
 * The injected PortServices fixture supplies Port1 and Port2, the far ends of the board's first
 * and second UARTs. The tests write to them and read from them with the local Read helpers.
 * Services that only some tests need are registered inside a test and unregistered in its finally
 * block, so the next test finds the singletons as before. Connect and the NetworkStream Read cap
 * each wait at about five seconds.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;
using Ion.Services.Ports.PtzKeyboard;
using Ion.Services.Ports.Serial;
using Xunit;

namespace Ion.Services.Ports.Tests
{
    /// <summary>
    /// Every test class in this named collection runs one test at a time and shares one
    /// PortServices instance, because they all change the same singletons.
    /// </summary>
    [Collection("PortServices")]
    public class PortServicesTests
    {
        private readonly PortServices m_Services;

        /// <summary>
        /// xUnit passes in the collection's shared PortServices instance, so Port1 and Port2 are
        /// the same lines in every test.
        /// </summary>
        public PortServicesTests(PortServices services)
        {
            m_Services = services;
        }

        [Fact]
        public void InputChangeOfTheBoardIsPublishedForItsPin()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            List<EventManagerArgs> published = new List<EventManagerArgs>();
            // The subscriber is registered against this test instance, and it records every event
            // published on the public state-change topic.
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("InputPin/StateChange", (sender, topic, e) => published.Add((EventManagerArgs)e)));

            // The pins of the board's two inputs, read through the I/O library.
            Assert.Equal("off", sm.GetPropertyDescription("inputpin_2:0.state").Value);

            EventManagerArgs change = new EventManagerArgs("inputpin_2:0");
            change.Args.Add(EventArgsNames.State, "on");
            // Fires the internal topic that the I/O layer fires. The service must turn it into a
            // public event on InputPin/StateChange for inputpin_2:0.
            EventManager.GetInstance().Fire("InputPin", "InputPin/StateChangeInternal", change);

            // Nothing waits after Fire, so the public event must be published before Fire returns.
            // Assert.Single fails on zero events and on two or more.
            EventManagerArgs args = Assert.Single(published);
            Assert.Equal("inputpin_2:0", args.Source);
            Assert.Equal("on", args[EventArgsNames.State]);
            Assert.Equal(true, args["initial"]);
        }

        /// <summary>
        /// Passes as long as SaveProperties(null) throws nothing; nothing else is checked.
        /// </summary>
        [Fact]
        public void RelayManagerSavesItsRelays()
        {
            // Saving every relay is what a client's saveparams of outputrelay_1 does.
            ServiceManager.GetInstance().GetService("IOManager").SaveProperties(null);
        }

        [Fact]
        public void KeyboardOnItsAddressIsAnsweredOnItsDisplay()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            // Behind the ptz.keyboard feature, which the plain board does not have.
            PtzKeyboardManager keyboards = new PtzKeyboardManager();
            // Registered by instance under the provider name, but unregistered by service name in
            // the finally block.
            sm.RegisterService(keyboards, "PortServicesProviders");
            try
            {
                PropertyDescription type = sm.GetPropertyDescription("ptzkeyboard.keyboardtype");
                PropertyDescription address = sm.GetPropertyDescription("ptzkeyboard.keyboardipaddress");
                type.Value = "panasonic_wv_cu980";
                address.Value = "127.0.0.1";
                // As the web service writes them: through the service, which then restarts the keyboard.
                keyboards.SetProperties(new List<PropertyDescription> { type, address });

                // The keyboard restarts after SetProperties, so Connect keeps retrying until its
                // listener on 7001 accepts.
                using (TcpClient keyboard = Connect(7001))
                {
                    NetworkStream stream = keyboard.GetStream();
                    // The link request is framed by STX 0x02 and ETX 0x03.
                    byte[] link = Encoding.ASCII.GetBytes("\u0002@CU650\u0003");
                    stream.Write(link, 0, link.Length);

                    // Exactly 29 bytes are read: STX at index 0, 'a' at 1, 16 text bytes at 2 to
                    // 17, and ETX at 28. Bytes 18 to 27 are not checked.
                    byte[] answer = Read(stream, 29);
                    Assert.Equal(0x02, answer[0]);
                    Assert.Equal((byte)'a', answer[1]);
                    Assert.Equal("Connected to SDS", Encoding.ASCII.GetString(answer, 2, 16));
                    Assert.Equal(0x03, answer[28]);
                    Assert.True(keyboards.Connected);
                }
            }
            finally
            {
                sm.UnregisterService("PtzKeyboardManager", true, true);
            }
        }

        [Fact]
        public void SerialPortForwardsBytesBothWaysOverTcp()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            // The board's first UART, opened when the board started.
            Assert.NotNull(((SerialPortManager)sm.GetService("SerialPortManager")).GetSerialPort("1:0"));

            // Serial over IP switched on as the web service does it, on a free port.
            PropertyDescription port = sm.GetPropertyDescription("serialport_1:0.tcpport");
            PropertyDescription enabled = sm.GetPropertyDescription("serialport_1:0.tcpportenabled");
            // The port was free when FreePort probed it; the service binds it once the properties
            // are applied.
            port.Value = FreePort();
            enabled.Value = true;
            // Applies and persists both properties in one call, and afterwards each description
            // carries its own status.
            sm.SetAndSaveProperties(new[] { port, enabled });
            Assert.Equal(AttributeStatus.ok, enabled.Status);

            // PropertyDescription.Value is an object, so the port has to be cast back to int.
            using (TcpClient client = Connect((int)port.Value))
            {
                NetworkStream stream = client.GetStream();
                stream.Write(Encoding.ASCII.GetBytes("PING"), 0, 4);
                // Bytes from the TCP client come out at the device end of the UART.
                Assert.Equal("PING", Encoding.ASCII.GetString(Read(m_Services.Port1, 4)));

                m_Services.Port1.Write(Encoding.ASCII.GetBytes("PONG"));
                Assert.Equal("PONG", Encoding.ASCII.GetString(Read(stream, 4)));
            }
        }

        [Fact]
        public void PanThroughPtzManagerWritesThePelcoDFrameOnTheCameraSerialPort()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            // Behind the ptz feature, which the plain board does not have.
            PtzManager ptz = new PtzManager();
            sm.RegisterService(ptz, "PortServicesProviders");
            // A Pelco-D head, address 1, on the board's second UART, as the video input hands it in.
            CameraPtz camera = new CameraPtz { FullName = "videoinput_1:0.ptz", ControlProtocol = PtzProtocol.dranetiad, PtzId = 1, SerialPortId = "serialport_2:0" };
            try
            {
                ptz.Register(camera);
                Assert.True(ptz.IsPtzRegistered("videoinput_1:0"));

                ptz.Move("videoinput_1:0", PtzMoveCommand.RightStart, 50, 0, 0, PtzZoomCommand.none, 0);

                // Sync, address 1, pan right at half of the top speed 0x3F (rounded up), no tilt,
                // checksum of bytes 1 to 5.
                byte[] expected = { 0xFF, 0x01, 0x00, 0x02, 0x20, 0x00, 0x23 };
                // Bytes 1 to 5 of the expected frame add up to 0x01+0x00+0x02+0x20+0x00 = 0x23,
                // the final byte. Pan speed: 50% of 0x3F is 31.5, which rounds up to 32 = 0x20.
                List<byte> line = new List<byte>();
                int next;
                // Reads until the tail matches the frame or no byte arrives for 5 s. Bytes written
                // before the frame are tolerated because only the end is compared.
                while (!EndsWith(line, expected) && (next = m_Services.Port2.ReadByte(5000)) != -1)
                {
                    line.Add((byte)next);
                }
                Assert.True(EndsWith(line, expected), "sent: " + BitConverter.ToString(line.ToArray()));
            }
            finally
            {
                // The camera is unregistered before its manager service is removed.
                ptz.Unregister(camera);
                sm.UnregisterService("PtzManager", true, true);
            }
        }

        /// <summary>
        /// Compares only the last end.Length bytes. For example, [AA FF 01] ends with [FF 01] at
        /// offset 3 - 2 = 1. A list shorter than end gives false.
        /// </summary>
        private static bool EndsWith(List<byte> bytes, byte[] end)
        {
            if (bytes.Count < end.Length)
                return false;
            for (int i = 0; i < end.Length; i++)
            {
                if (bytes[bytes.Count - end.Length + i] != end[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Takes one byte at a time, and each byte may wait up to 5 s. A timeout (-1) fails the
        /// test instead of returning a short buffer.
        /// </summary>
        private static byte[] Read(PtyLine line, int count)
        {
            byte[] buffer = new byte[count];
            for (int i = 0; i < count; i++)
            {
                int value = line.ReadByte(5000);
                Assert.True(value != -1, "nothing on the serial line");
                buffer[i] = (byte)value;
            }
            return buffer;
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose the port. The listener is stopped at once so the service
            // under test can bind that port.
            TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static TcpClient Connect(int port)
        {
            // Attempts 0 to 50 make 51 connects with 100 ms sleeps between them, about 5 s in all.
            // After that the last SocketException is rethrown.
            for (int i = 0; ; i++)
            {
                try
                {
                    // With ReceiveTimeout set, a stream read that gets no data throws IOException
                    // after 5 s instead of blocking.
                    return new TcpClient("127.0.0.1", port) { ReceiveTimeout = 5000 };
                }
                catch (SocketException)
                {
                    if (i == 50)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        private static byte[] Read(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            // NetworkStream.Read may return fewer bytes than requested, so reading continues until
            // count bytes have arrived. A read of 0 means the peer closed the connection.
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                Assert.True(n > 0, "connection closed");
                read += n;
            }
            return buffer;
        }

        [Fact]
        public void SerialPortTakesTcpClientsAgainAfterBeingDisabledAndEnabled()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            PropertyDescription port = sm.GetPropertyDescription("serialport_1:0.tcpport");
            PropertyDescription tcp = sm.GetPropertyDescription("serialport_1:0.tcpportenabled");
            port.Value = FreePort();
            tcp.Value = true;
            sm.SetAndSaveProperties(new[] { port, tcp });

            // The port switched off and on again, as the web service does it.
            PropertyDescription enabled = sm.GetPropertyDescription("serialport_1:0.enabled");
            // Disabling and re-enabling are two separate saves. The TCP listener must come back on
            // the port saved before them.
            enabled.Value = false;
            sm.SetAndSaveProperties(new[] { enabled });
            enabled.Value = true;
            sm.SetAndSaveProperties(new[] { enabled });
            Assert.Equal(AttributeStatus.ok, enabled.Status);

            using (TcpClient client = Connect((int)port.Value))
            {
                client.GetStream().Write(Encoding.ASCII.GetBytes("PING"), 0, 4);
                Assert.Equal("PING", Encoding.ASCII.GetString(Read(m_Services.Port1, 4)));
            }
        }

        [Fact]
        public void SerialPortForwardsDeviceBytesOverTcpOnceItsPtcr1000CameraIsUnregistered()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            PtzManager ptz = new PtzManager();
            sm.RegisterService(ptz, "PortServicesProviders");
            // Set only by a status change whose "register" argument is true, not by other status
            // changes.
            ManualResetEvent registered = new ManualResetEvent(false);
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("Ptz/StatusChanged", (sender, topic, e) =>
            {
                if (true.Equals(((EventManagerArgs)e)["register"]))
                    registered.Set();
            }));
            // A PTCR-1000 head on the board's second UART, its protocol then changed by the user.
            CameraPtz camera = new CameraPtz { FullName = "videoinput_1:0.ptz", ControlProtocol = PtzProtocol.ptcr1000, PtzId = 1, SerialPortId = "serialport_2:0" };
            try
            {
                ptz.Register(camera);
                // The camera's start-up exchange is allowed to finish before it is unregistered,
                // so port 2 is not released mid-exchange.
                Assert.True(registered.WaitOne(30000), "the camera's start-up exchange did not end");
                ptz.Unregister(camera);
            }
            finally
            {
                sm.UnregisterService("PtzManager", true, true);
            }

            // With the camera gone, the same UART is switched to TCP forwarding.
            PropertyDescription port = sm.GetPropertyDescription("serialport_2:0.tcpport");
            PropertyDescription enabled = sm.GetPropertyDescription("serialport_2:0.tcpportenabled");
            port.Value = FreePort();
            enabled.Value = true;
            sm.SetAndSaveProperties(new[] { port, enabled });

            using (TcpClient client = Connect((int)port.Value))
            {
                // The port takes its clients in a poll loop and drops what the device sends before: send until it arrives.
                client.ReceiveTimeout = 1000;
                string answer = null;
                // Up to 10 rounds, each writing PONG and reading for up to 1 s. The IOException
                // from a read timeout is swallowed so the next round can try again. If every round
                // times out, answer stays null and the assertion fails.
                for (int i = 0; i < 10 && answer == null; i++)
                {
                    m_Services.Port2.Write(Encoding.ASCII.GetBytes("PONG"));
                    try { answer = Encoding.ASCII.GetString(Read(client.GetStream(), 4)); } catch (System.IO.IOException) { }
                }
                Assert.Equal("PONG", answer);
            }
        }
    }
}
