using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace Ion.Services.Web.OnVif.Tests
{
    /// <summary>
    /// A camera on this machine that answers WS-Discovery Probes on the multicast group
    /// 239.255.255.250:3702, joined on the given interface, with a ProbeMatch for its device service
    /// at its own address.
    /// </summary>
    internal sealed class ProbedCamera : IDisposable
    {
        private const string c_ProbeMatches =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" " +
            "xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\" xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\">" +
            "<s:Header><a:MessageID>uuid:{0}</a:MessageID><a:RelatesTo>{1}</a:RelatesTo>" +
            "<a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches</a:Action></s:Header>" +
            "<s:Body><d:ProbeMatches><d:ProbeMatch>" +
            "<a:EndpointReference><a:Address>urn:uuid:{2}</a:Address></a:EndpointReference>" +
            "<d:Types>dn:NetworkVideoTransmitter</d:Types>" +
            "<d:Scopes>onvif://www.onvif.org/name/TestCamera onvif://www.onvif.org/hardware/TC100 onvif://www.onvif.org/manufacturer/Tester</d:Scopes>" +
            "<d:XAddrs>http://{3}:8999/onvif/device_service</d:XAddrs>" +
            "<d:MetadataVersion>1</d:MetadataVersion>" +
            "</d:ProbeMatch></d:ProbeMatches></s:Body></s:Envelope>";

        private readonly UdpClient m_Group;
        private readonly UdpClient m_Reply;
        private readonly string m_Id = Guid.NewGuid().ToString("D");

        public ProbedCamera(IPAddress address, IPAddress groupInterface)
        {
            Address = address;
            m_Group = new UdpClient();
            m_Group.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_Group.Client.Bind(new IPEndPoint(WSDiscoveryTests.Group, 3702));
            m_Group.JoinMulticastGroup(WSDiscoveryTests.Group, groupInterface);
            m_Reply = new UdpClient(new IPEndPoint(address, 0));
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public IPAddress Address { get; }

        public int Probes;

        private void Serve()
        {
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                XmlNamespaceManager ns;
                XmlDocument message;
                try
                {
                    message = WSDiscoveryTests.Parse(m_Group.Receive(ref remote), out ns);
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (message?.SelectSingleNode("/s:Envelope/s:Body/d:Probe", ns) == null)
                {
                    continue;
                }

                Interlocked.Increment(ref Probes);
                string relatesTo = message.SelectSingleNode("/s:Envelope/s:Header/a:MessageID", ns)?.InnerText;
                byte[] reply = Encoding.UTF8.GetBytes(string.Format(c_ProbeMatches, Guid.NewGuid(), relatesTo, m_Id, Address));
                m_Reply.Send(reply, reply.Length, remote);
            }
        }

        public void Dispose()
        {
            m_Group.Close();
            m_Reply.Close();
        }
    }

    /// <summary>
    /// WS-Discovery on the interface the agent manages, this machine's eth0 (CI's machine has one; in a
    /// network namespace add one with a route for 224.0.0.0/4): the product definition's
    /// onvif.discovery and onvif.discovery.client features make the system service start it.
    /// </summary>
    public class WSDiscoveryTests : IClassFixture<OnVifAgentFixture>
    {
        internal static readonly IPAddress Group = IPAddress.Parse("239.255.255.250");

        private const string c_Probe =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" " +
            "xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\">" +
            "<s:Header><a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</a:Action>" +
            "<a:MessageID>{0}</a:MessageID><a:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</a:To></s:Header>" +
            "<s:Body><d:Probe/></s:Body></s:Envelope>";

        private readonly OnVifAgentFixture m_Agent;
        private readonly IPAddress m_Eth0;

        public WSDiscoveryTests(OnVifAgentFixture agent)
        {
            m_Agent = agent;
            m_Eth0 = NetworkInterface.GetAllNetworkInterfaces().First(nic => nic.Name == "eth0").GetIPProperties().UnicastAddresses
                .Select(address => address.Address).First(address => address.AddressFamily == AddressFamily.InterNetwork);
        }

        /// <summary>
        /// A Probe with no types and no scopes sent to the group, as a client sends it, is answered
        /// with a ProbeMatch naming the device id and the ONVIF device service on eth0's address and
        /// the web server's port.
        /// </summary>
        [Fact]
        public void ProbeOnTheGroupGetsAProbeMatchNamingTheDeviceService()
        {
            string messageId = "uuid:" + Guid.NewGuid().ToString("D");
            byte[] probe = Encoding.UTF8.GetBytes(string.Format(c_Probe, messageId));
            XmlNode match = null;
            XmlNamespaceManager ns = null;
            using (UdpClient client = new UdpClient(new IPEndPoint(m_Eth0, 0)))
            {
                client.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, m_Eth0.GetAddressBytes());
                client.Client.ReceiveTimeout = 1000;
                // The listener starts once every service is registered: the Probe is sent again
                // until it answers.
                for (int i = 0; i < 60 && match == null; i++)
                {
                    client.Send(probe, probe.Length, new IPEndPoint(Group, 3702));
                    try
                    {
                        IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                        XmlDocument reply = Parse(client.Receive(ref remote), out ns);
                        if (reply?.SelectSingleNode("/s:Envelope/s:Header/a:RelatesTo", ns)?.InnerText == messageId)
                        {
                            match = reply.SelectSingleNode("/s:Envelope/s:Body/d:ProbeMatches/d:ProbeMatch", ns);
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }
            }

            Assert.NotNull(match);
            Assert.Equal("urn:uuid:" + m_Agent.Run.GetProperty("system.deviceid"), match.SelectSingleNode("a:EndpointReference/a:Address", ns)?.InnerText);
            Assert.Equal("http://" + m_Eth0 + ":" + m_Agent.HttpPort + "/onvif/device_service", match.SelectSingleNode("d:XAddrs", ns)?.InnerText);
            Assert.Contains("tds:Device", match.SelectSingleNode("d:Types", ns)?.InnerText);
        }

        /// <summary>
        /// The system service's discoverdevices (the ONVIF discovery plugin of
        /// Ion.OnVif.Discovery.Protocol, loaded from the agent's folder) probes the group, and the
        /// camera answering is reported to the client subscribed to devicediscovered with the
        /// address, port, model and name of its ProbeMatch.
        /// </summary>
        [Fact]
        public void DiscoverDevicesReportsACameraAnsweringTheProbe()
        {
            // A second loopback address keeps the camera apart from the agent, which answers the
            // Probe too.
            using (ProbedCamera camera = new ProbedCamera(IPAddress.Parse("127.0.0.2"), m_Eth0))
            using (HttpWebResponse events = Get("/services/system.ion?action=events&subs1=devicediscovered:system:on"))
            using (Stream stream = events.GetResponseStream())
            {
                using (HttpWebResponse discover = Get("/services/system.ion?action=discoverdevices&protocol=OnVif&filter=&timeout=10"))
                using (StreamReader reader = new StreamReader(discover.GetResponseStream()))
                {
                    Assert.Contains("stat=\"ok\"", reader.ReadToEnd());
                }

                string expected = "<device protocols='IonOnVifFramework' ip='127.0.0.2' port='8999' model='TC100' name='TestCamera'/>";
                StringBuilder received = new StringBuilder();
                byte[] buffer = new byte[4096];
                DateTime end = DateTime.UtcNow.AddSeconds(30);
                // Mono ends a read that times out with a WebException and aborts the stream, so a
                // read waits for the whole 30 s.
                stream.ReadTimeout = 30000;
                try
                {
                    int read;
                    while (!received.ToString().Contains(expected) && DateTime.UtcNow < end && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        received.Append(Encoding.UTF8.GetString(buffer, 0, read));
                    }
                }
                catch (WebException)
                {
                }
                Assert.True(received.ToString().Contains(expected), "the camera was not reported; probes it got: " + camera.Probes + "; events: " + received);
            }
        }

        private HttpWebResponse Get(string path)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + m_Agent.HttpPort + path);
            request.Credentials = new NetworkCredential(OnVifAgentFixture.UserName, OnVifAgentFixture.Password);
            request.Timeout = 30000;
            return (HttpWebResponse)request.GetResponse();
        }

        /// <summary>
        /// The SOAP envelope of a datagram, null when it is not XML.
        /// </summary>
        internal static XmlDocument Parse(byte[] data, out XmlNamespaceManager ns)
        {
            XmlDocument document = new XmlDocument();
            ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("s", "http://www.w3.org/2003/05/soap-envelope");
            ns.AddNamespace("a", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            ns.AddNamespace("d", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            try
            {
                document.LoadXml(Encoding.UTF8.GetString(data));
                return document;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
