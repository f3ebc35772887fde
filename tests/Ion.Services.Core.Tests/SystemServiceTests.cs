/*
 * Tests SystemService inside a real agent. Each test hands a static check to Check, which starts a
 * fresh agent through AgentTests.RunAgent, runs the check in the agent's domain with AgentRun.Run,
 * and returns the string it answers. Because the check runs in that domain, Service resolves the
 * agent's own service manager singleton. Await turns the first event of a topic into a comparable
 * string. Some checks reach private SystemService and IonNetInterface members by reflection, to
 * drive one job directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Xunit;
using Action = System.Action;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The jobs of SystemService in the agent started with SystemServicesProvider. Each check is a
    /// static method run in the agent's domain; it answers a string the test compares.
    /// </summary>
    public class SystemServiceTests
    {
        /// <summary>
        /// One agent per call: a new temporary root, copied bin folder and console port, started
        /// and stopped around the single check.
        /// </summary>
        private static string Check(Func<string> check)
        {
            // Stays null only if the check never ran, which RunAgent's start assertion already
            // turns into a failure.
            string answer = null;
            AgentTests.RunAgent(new[] { "-console", AgentTests.FreePort().ToString() }, null,
                run => answer = run.Run(check));
            return answer;
        }

        private static SystemService Service
        {
            // Looked up again on every use, so it yields the SystemService of whichever domain
            // runs the getter; only the agent's domain has one registered.
            get { return (SystemService)ServiceManager.GetInstance().GetService("SystemService"); }
        }

        /// <summary>
        /// Fires topic's first event into a string ("topic key=value ...") while action runs.
        /// </summary>
        private static string Await(string topic, Action action)
        {
            // Only the first event counts: the ?? below keeps the string once it is set, even if
            // the topic fires again.
            string fired = null;
            ManualResetEvent done = new ManualResetEvent(false);
            EventManager.GetInstance().Register(new object(), new EventSubscriberAttribute(topic, (sender, name, e) =>
            {
                EventManagerArgs args = e as EventManagerArgs;
                // Example: topic System/RebootTriggered with args shutdown=False and info=HighTemp
                // gives "System/RebootTriggered shutdown=False info=HighTemp"; missing args give
                // the topic name alone.
                fired = fired ?? name + string.Concat((args?.Args ?? new Dictionary<string, object>()).Select(a => " " + a.Key + "=" + a.Value));
                done.Set();
            }));
            action();
            // The timeout result is not checked, so after 20 s without the event the answer is
            // null and the comparison fails.
            done.WaitOne(20000);
            return fired;
        }

        private static string NetworkInterfaceClasses()
        {
            // Distinct reduces the list to class names, so interfaces of a single class give one
            // name with no comma.
            return string.Join(",", Service.GetNetworkInterfaces().Select(i => i.GetType().Name).Distinct());
        }

        [Fact]
        public void CameraConnectionConditionIsFoundByItsTypeName()
        {
            // The camera plug and unplug notifications name their condition by this type name.
            ICondition lost = new ConditionData("camera", ConditionTypes.TypedCondition, TypedConditions.CameraSignalLossDetectionCondition, true).Condition;
            // The condition is true when the camera reports its connection off and false when it
            // reports it on.
            Assert.True(lost.Evaluate(null, new Dictionary<string, object> { { "connectionState", "off" } }));
            Assert.False(lost.Evaluate(null, new Dictionary<string, object> { { "connectionState", "on" } }));
        }

        [Fact]
        public void NetworkInterfacesOnLinuxAreTheLinuxClasses()
        {
            // The factory builds the systemd-networkd class where networkd runs, else the plain Linux class.
            string expected = Directory.Exists("/run/systemd/netif/links") ? "IonNetInterfaceLinuxSystemd" : "IonNetInterfaceLinux";
            // The expected name is worked out in the test domain, which sees the same /run folder
            // as the agent.
            Assert.Equal(expected, Check(NetworkInterfaceClasses));
        }

        private static string UnknownTimeZone()
        {
            // A zone that is set becomes the zone of this machine (/etc/localtime), so the test
            // asks only for one the zone database does not hold.
            string before = Service.TimeZone;
            try
            {
                // Reaching the return means the zone was accepted, and the answer then fails the
                // test.
                Service.TimeZone = "Nowhere/Unknown";
                return "unknown zone taken";
            }
            catch (IonException e)
            {
                // Expected answer: "E_INVALID_ARGUMENT True", the error code followed by whether
                // the zone is still the one read before.
                return e.ErrorCode + " " + (Service.TimeZone == before);
            }
        }

        [Fact]
        public void UnknownTimeZoneIsRefusedAndTheZoneStays()
        {
            Assert.Equal("E_INVALID_ARGUMENT True", Check(UnknownTimeZone));
        }

        private static string RebootOfTheDevice()
        {
            return Await("System/RebootTriggered", () => Service.Reboot(-1, RebootInfo.HighTemp));
        }

        [Fact]
        public void RebootTellsTheServicesWhy()
        {
            Assert.Equal("System/RebootTriggered shutdown=False info=HighTemp", Check(RebootOfTheDevice));
        }

        private static string CorruptFirmware()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".iof");
            // Eight arbitrary bytes with the archive extension, so the upgrade cannot read them as
            // firmware.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            try
            {
                string failure = "none";
                string fired = Await("System/FirmwareUpgradeFailed", () =>
                {
                    try
                    {
                        Service.FirmwareUpgrade(file, true);
                    }
                    catch (InvalidOperationException e)
                    {
                        // The message is kept so the test can check that the caller was told,
                        // beside the published event.
                        failure = e.Message;
                    }
                });
                // Three parts joined by spaces: the event string, the exception message, and
                // whether an upgrade is still marked in progress.
                return fired + " " + failure + " " + Service.FirmwareUpgradeInProgress();
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CorruptFirmwareArchiveIsRefused()
        {
            // Published as failed, the caller is told, and no upgrade is left in progress.
            Assert.Equal("System/FirmwareUpgradeFailed Firmware upgrade failed False", Check(CorruptFirmware));
        }

        private static string SystemInformation()
        {
            string info = Service.GenerateSysinfo(new List<string> { "deviceinfo" }, null, null, false, null);
            try
            {
                // Must throw IonException; reaching the next line means an unknown source was
                // accepted.
                Service.GenerateSysinfo(new List<string> { "nonsense" }, null, null, false, null);
                return "unknown source taken";
            }
            catch (IonException e)
            {
                // The first part is True when the deviceinfo report was not empty.
                return (info.Length > 0) + " " + e.ErrorCode;
            }
        }

        [Fact]
        public void SystemInformationIsGatheredAndAnUnknownSourceIsRefused()
        {
            Assert.Equal("True E_REQUEST_INVALID_QUERYSTRING", Check(SystemInformation));
        }

        private static string ArpPingAddresses()
        {
            // The listener of the address-assignment datagram, on a free port, for an interface of
            // this machine: a new address that does not parse is refused, a good one is taken.
            IonNetInterface netIf = Service.GetNetworkInterfaces().OfType<IonNetInterface>()
                .First(i => i.IPv4Address != "0.0.0.0" && IPAddress.TryParse(i.IPv4Address, out _) && !string.IsNullOrEmpty(i.MacAddress));
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // The pending address of the interface, read directly because the listener writes it
            // there when it takes a new address.
            FieldInfo pending = typeof(IonNetInterface).GetField("m_IPv4Address", flags);
            int port = AgentTests.FreePort();
            // Runs the private listener loop on its own thread, bound to the free port instead of
            // its usual one.
            Thread listener = new Thread(() => typeof(SystemService).GetMethod("IonArpPingThread", flags).Invoke(Service, new object[] { port }));
            listener.Start();
            string prefix = "altetix=A0EA7554-B1A4-410f-93B1-9654DAE3D813;mac=" + netIf.MacAddress + ";host=" + netIf.IPv4Address;
            try
            {
                using (UdpClient client = new UdpClient())
                {
                    Func<string, string> send = newIp =>
                    {
                        byte[] datagram = Encoding.ASCII.GetBytes(prefix + ";newip=" + newIp + ";netmask=255.255.255.0;gateway=10.9.9.1");
                        client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, port));
                        // Polls up to 30 times at 100 ms (3 s) for the field to become the new
                        // address. A refused address leaves the old value, which is returned after
                        // the wait.
                        for (int i = 0; i < 30 && (string)pending.GetValue(netIf) != newIp; i++)
                        {
                            Thread.Sleep(100);
                        }
                        return (string)pending.GetValue(netIf);
                    };
                    // Gives the listener time to bind; a datagram sent before that would be lost.
                    Thread.Sleep(500);
                    // 300 is beyond an octet's 0 to 255, so the first address does not parse; the
                    // second is a valid one on the same subnet as the gateway.
                    return send("10.9.9.300") + " " + send("10.9.9.3");
                }
            }
            finally
            {
                ((ManualResetEvent)typeof(SystemService).GetField("m_IonArpPingResetEvent", flags).GetValue(Service)).Set();
                // The reset event set above ends the loop; the socket is then closed so the port
                // is released even if the thread is still blocked.
                listener.Join(5000);
                ((Socket)typeof(SystemService).GetField("m_IonArpPingSock", flags).GetValue(Service))?.Close();
            }
        }

        [Fact]
        public void ArpPingRefusesAnAddressThatDoesNotParse()
        {
            // Answer is "first second": the pending address after each datagram.
            string[] taken = Check(ArpPingAddresses).Split(' ');
            Assert.NotEqual("10.9.9.300", taken[0]);
            Assert.Equal("10.9.9.3", taken[1]);
        }
    }
}
