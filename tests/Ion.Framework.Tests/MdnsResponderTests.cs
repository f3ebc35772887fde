/*
 * Starts an mDNS responder on loopback and registers a service. It then sends a hand-built PTR
 * query for the service type from an ordinary UDP port to 5353. The reply must echo the query id,
 * set the response bit, carry at least one answer and name the instance, host and TXT entry. The
 * responder is closed in finally and must end in CLOSED.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ion.IonmDns;
using Xunit;

namespace Ion.Framework.Tests
{
    public class MdnsResponderTests
    {
        private static byte[] PtrQuery(ushort id, string name)
        {
            // 12-byte DNS header: id high byte then low byte, flags 0 for a standard query, one
            // question, and no answer, authority or additional records.
            List<byte> query = new List<byte> { (byte)(id >> 8), (byte)id, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 };
            foreach (string label in name.TrimEnd('.').Split('.'))
            {
                // Each label is written as a length byte followed by its ASCII text; the trailing
                // dot is trimmed first so that no empty label comes before the closing zero.
                query.Add((byte)label.Length);
                query.AddRange(Encoding.ASCII.GetBytes(label));
            }
            // Root label 0, then QTYPE 12 (PTR) and QCLASS 1 (IN), each as two big-endian bytes.
            query.AddRange(new byte[] { 0, 0, 12, 0, 1 });
            return query.ToArray();
        }

        [Fact]
        public void RegisteredServiceIsAnsweredToABrowsingQuery()
        {
            mDNS responder = mDNS.Create(IPAddress.Loopback, "unit-test-host", true);
            try
            {
                Assert.NotEqual(DNSState.CANCELED, responder.State);
                responder.RegisterService(new ServiceInfoImpl("_ionunittest._tcp.local.", "camera1", 8080, 0, 0,
                    new Dictionary<string, string> { { "sn", "1234" } }));

                using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    // The 3-second timeout makes Receive throw instead of hanging if no answer
                    // comes.
                    client.Client.ReceiveTimeout = 3000;
                    byte[] query = PtrQuery(0x4242, "_ionunittest._tcp.local.");
                    client.Send(query, query.Length, new IPEndPoint(IPAddress.Loopback, 5353));

                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer = client.Receive(ref from);
                    string text = Encoding.ASCII.GetString(answer);

                    // A query from a port other than 5353 gets a unicast answer with its id.
                    Assert.Equal(0x42, answer[0]);
                    Assert.Equal(0x42, answer[1]);
                    // The top bit of the first flags byte is QR, set in a response; byte 7 is the
                    // low byte of the answer count.
                    Assert.True((answer[2] & 0x80) != 0);
                    Assert.True(answer[7] >= 1);
                    Assert.Contains("camera1", text);
                    Assert.Contains("unit-test-host", text);
                    Assert.Contains("sn=1234", text);
                }
            }
            finally
            {
                responder.Close();
            }
            Assert.Equal(DNSState.CLOSED, responder.State);
        }
    }
}
