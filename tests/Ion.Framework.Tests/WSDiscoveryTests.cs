using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;
using Ion.Framework.UnitDiscovery;
using Xunit;

namespace Ion.Framework.Tests
{
    /// <summary>
    /// Starts the WS-Discovery target listener on the loopback interface and sends it a Probe
    /// with no types and no scopes, which every device must answer with a ProbeMatch.
    /// </summary>
    public class WSDiscoveryTests
    {
        private const string ProbeTemplate =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" " +
            "xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" " +
            "xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\">" +
            "<soap:Header>" +
            "<a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</a:Action>" +
            "<a:MessageID>{0}</a:MessageID>" +
            "<a:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</a:To>" +
            "</soap:Header>" +
            "<soap:Body><d:Probe/></soap:Body>" +
            "</soap:Envelope>";

        /// <summary>
        /// The discovery helper normally reads the product name from the native board library.
        /// The test fills its static scope and type tables directly instead.
        /// </summary>
        private static void PrepareDiscoveryHelper()
        {
            Type helperType = typeof(DiscoveryHelper);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            FieldInfo instanceField = helperType.GetField("s_Discovery", flags);
            if (instanceField.GetValue(null) != null)
            {
                return;
            }

            object helper = Activator.CreateInstance(helperType, true);
            var scopes = new Ion.Framework.Data.ScopesType
            {
                Text = new[] { "onvif://www.onvif.org/name/Test-Unit ", "onvif://www.onvif.org/type/video_encoder " }
            };
            helperType.GetField("s_ScopesType", flags).SetValue(null, scopes);
            helperType.GetField("s_ProbeType", flags).SetValue(null, "dn:NetworkVideoTransmitter tds:Device");
            instanceField.SetValue(null, helper);
            ((DiscoveryHelper)helper).AddType("NetworkVideoTransmitter");
            ((DiscoveryHelper)helper).AddType("Device");
        }

        [Fact]
        public void ProbeIsAnsweredWithProbeMatch()
        {
            PrepareDiscoveryHelper();

            string deviceId = Guid.NewGuid().ToString("D");
            const int endpointPort = 8080;

            Type serviceType = typeof(DiscoveryHelper).Assembly.GetType("Ion.Framework.UnitDiscovery.WSDiscoveryTargetService", true);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            IDisposable service = (IDisposable)Activator.CreateInstance(serviceType, true);
            serviceType.GetField("m_BindingAddress", flags).SetValue(service, IPAddress.Loopback);
            serviceType.GetField("m_EndpointPort", flags).SetValue(service, endpointPort);
            serviceType.GetField("m_DeviceId", flags).SetValue(service, deviceId);

            MethodInfo init = serviceType.GetMethod("InitializeMulticastSocket", flags);
            MethodInfo close = serviceType.GetMethod("CloseMulticastSocket", flags);
            Assert.True((bool)init.Invoke(service, null), "the WS-Discovery socket could not be opened");

            try
            {
                string messageId = "uuid:" + Guid.NewGuid().ToString("D");
                byte[] probe = Encoding.UTF8.GetBytes(string.Format(ProbeTemplate, messageId));

                using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    client.Client.ReceiveTimeout = 5000;
                    client.Send(probe, probe.Length, new IPEndPoint(IPAddress.Loopback, 3702));

                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply = client.Receive(ref remote);

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Encoding.UTF8.GetString(reply));
                    XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                    ns.AddNamespace("s", "http://www.w3.org/2003/05/soap-envelope");
                    ns.AddNamespace("a", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                    ns.AddNamespace("d", "http://schemas.xmlsoap.org/ws/2005/04/discovery");

                    Assert.Equal("http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches",
                        doc.SelectSingleNode("//s:Envelope/s:Header/a:Action", ns)?.InnerText);
                    Assert.Equal(messageId, doc.SelectSingleNode("//s:Envelope/s:Header/a:RelatesTo", ns)?.InnerText);

                    XmlNode match = doc.SelectSingleNode("//s:Envelope/s:Body/d:ProbeMatches/d:ProbeMatch", ns);
                    Assert.NotNull(match);
                    Assert.Equal("urn:uuid:" + deviceId, match.SelectSingleNode("a:EndpointReference/a:Address", ns)?.InnerText);
                    Assert.Equal("http://127.0.0.1:8080/onvif/device_service", match.SelectSingleNode("d:XAddrs", ns)?.InnerText);
                    Assert.Contains("onvif://www.onvif.org/name/Test-Unit", match.SelectSingleNode("d:Scopes", ns)?.InnerText);
                    Assert.Contains("tds:Device", match.SelectSingleNode("d:Types", ns)?.InnerText);
                }
            }
            finally
            {
                close.Invoke(service, null);
            }
        }
    }
}
