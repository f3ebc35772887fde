using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Ion.Framework;
using Ion.Framework.UnitDiscovery;
using Ion.OnVif.Discovery.Protocol;
using Xunit;

namespace Ion.OnVif.Discovery.Protocol.Tests
{
    /// <summary>
    /// A camera on this machine that answers WS-Discovery Probes (multicast group
    /// 239.255.255.250:3702, joined on the loopback interface only) with a ProbeMatch for its device
    /// service. Its socket is bound to the group address, so unicast datagrams to port 3702 (other
    /// tests' probes) never reach it.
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

        public readonly string Id = Guid.NewGuid().ToString("D");
        public int Probes;

        public ProbedCamera(IPAddress address)
        {
            Address = address;
            m_Group = new UdpClient();
            m_Group.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_Group.Client.Bind(new IPEndPoint(IPAddress.Parse("239.255.255.250"), 3702));
            m_Group.JoinMulticastGroup(IPAddress.Parse("239.255.255.250"), IPAddress.Loopback);
            m_Reply = new UdpClient(new IPEndPoint(address, 0));
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public IPAddress Address { get; }

        private void Serve()
        {
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = m_Group.Receive(ref remote);
                }
                catch
                {
                    return;
                }

                XmlDocument message = new XmlDocument();
                try
                {
                    message.LoadXml(Encoding.UTF8.GetString(data));
                }
                catch (XmlException)
                {
                    continue;
                }

                XmlNamespaceManager ns = new XmlNamespaceManager(message.NameTable);
                ns.AddNamespace("s", "http://www.w3.org/2003/05/soap-envelope");
                ns.AddNamespace("a", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                ns.AddNamespace("d", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
                if (message.SelectSingleNode("/s:Envelope/s:Body/d:Probe", ns) == null)
                {
                    continue;
                }

                Interlocked.Increment(ref Probes);
                string relatesTo = message.SelectSingleNode("/s:Envelope/s:Header/a:MessageID", ns)?.InnerText;
                byte[] reply = Encoding.UTF8.GetBytes(string.Format(c_ProbeMatches, Guid.NewGuid(), relatesTo, Id, Address));
                m_Reply.Send(reply, reply.Length, remote);
            }
        }

        public void Dispose()
        {
            m_Group.Close();
            m_Reply.Close();
        }
    }

    public class OnVifDiscoveryTests
    {
        /// <summary>
        /// The agent's unit discovery loads the ONVIF discovery plugin from the plugins folder by its
        /// [DiscoveryProtocol] and probes from the loopback interface; a camera answering the Probe
        /// is reported with the address and names of its ProbeMatch.
        /// </summary>
        [Fact]
        public void PluginFindsCameraAnsweringProbe()
        {
            // The plugin stands in the plugins folder, as the build puts it beside the agent.
            DirectoryInfo plugins = EnvironmentInfo.GetPluginsDirectory();
            plugins.Create();
            string plugin = typeof(OnVifDiscovery).Assembly.Location;
            File.Copy(plugin, Path.Combine(plugins.FullName, Path.GetFileName(plugin)), true);

            // A second loopback address keeps the camera apart from any unit answering on 127.0.0.1.
            using (ProbedCamera camera = new ProbedCamera(IPAddress.Parse("127.0.0.2")))
            {
                // The listener of network interface 1 on 127.0.0.1, as StartListeners makes it for
                // the system service, without the socket that answers other units' probes on port
                // 3702 (the framework's own WS-Discovery test listens there).
                Type listenerType = typeof(DiscoveryHelper).Assembly.GetType("Ion.Framework.UnitDiscovery.WSDiscoveryTargetService", true);
                object listener = Activator.CreateInstance(listenerType, true);
                listenerType.GetField("m_BindingAddress", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, IPAddress.Loopback);
                IDictionary listeners = (IDictionary)typeof(DiscoveryHelper).GetField("m_WSDiscoveryDico", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DiscoveryHelper.GetInstance());
                listeners[1] = listener;
                try
                {
                    List<IDeviceInformation> found = new List<IDeviceInformation>();
                    ManualResetEvent cameraFound = new ManualResetEvent(false);
                    UnitDiscovery discovery = new UnitDiscovery();
                    discovery.OnUnitDiscovery += (sender, unit) =>
                    {
                        lock (found)
                        {
                            found.Add(unit);
                        }
                        if (camera.Address.Equals(unit.IpAddress))
                        {
                            cameraFound.Set();
                        }
                    };

                    discovery.StartDiscoverDevices(UnitDiscoveryProtocol.IonOnVifFramework, string.Empty, 5000);

                    Assert.True(cameraFound.WaitOne(10000), "no unit found for the camera; probes it got: " + camera.Probes);
                    UnitDiscoveryEntry entry = null;
                    lock (found)
                    {
                        entry = (UnitDiscoveryEntry)found.Find(u => camera.Address.Equals(u.IpAddress));
                    }
                    Assert.IsType<OnVifUnitDiscoveryEntry>(entry);
                    Assert.Equal(camera.Id, entry.UniqueId);
                    Assert.Equal("TestCamera", entry.Name);
                    Assert.Equal("TC100", entry.Model);
                    Assert.Equal(8999, entry.ApiPort);
                    discovery.StopDiscoverDevices(UnitDiscoveryProtocol.IonOnVifFramework);
                }
                finally
                {
                    DiscoveryHelper.GetInstance().StopListeners();
                }
            }
        }
    }
}
