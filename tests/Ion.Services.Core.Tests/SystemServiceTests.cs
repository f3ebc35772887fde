using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        private static string Check(Func<string> check)
        {
            string answer = null;
            AgentTests.RunAgent(new[] { "-console", AgentTests.FreePort().ToString() }, null,
                run => answer = run.Run(check));
            return answer;
        }

        private static SystemService Service
        {
            get { return (SystemService)ServiceManager.GetInstance().GetService("SystemService"); }
        }

        /// <summary>
        /// Fires topic's first event into a string ("topic key=value ...") while action runs.
        /// </summary>
        private static string Await(string topic, Action action)
        {
            string fired = null;
            ManualResetEvent done = new ManualResetEvent(false);
            EventManager.GetInstance().Register(new object(), new EventSubscriberAttribute(topic, (sender, name, e) =>
            {
                EventManagerArgs args = e as EventManagerArgs;
                fired = fired ?? name + string.Concat((args?.Args ?? new Dictionary<string, object>()).Select(a => " " + a.Key + "=" + a.Value));
                done.Set();
            }));
            action();
            done.WaitOne(20000);
            return fired;
        }

        private static string NetworkInterfaceClasses()
        {
            return string.Join(",", Service.GetNetworkInterfaces().Select(i => i.GetType().Name).Distinct());
        }

        [Fact]
        public void NetworkInterfacesOnLinuxAreTheLinuxClasses()
        {
            // The factory builds the systemd-networkd class where networkd runs, else the plain Linux class.
            string expected = Directory.Exists("/run/systemd/netif/links") ? "IonNetInterfaceLinuxSystemd" : "IonNetInterfaceLinux";
            Assert.Equal(expected, Check(NetworkInterfaceClasses));
        }

        private static string UnknownTimeZone()
        {
            // A zone that is set becomes the zone of this machine (/etc/localtime), so the test
            // asks only for one the zone database does not hold.
            string before = Service.TimeZone;
            try
            {
                Service.TimeZone = "Nowhere/Unknown";
                return "unknown zone taken";
            }
            catch (IonException e)
            {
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
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            try
            {
                return Await("System/FirmwareUpgradeFailed", () => Service.FirmwareUpgrade(file, true)) + " " + Service.FirmwareUpgradeInProgress();
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CorruptFirmwareArchiveIsRefused()
        {
            // Published as failed, and no upgrade is left in progress.
            Assert.Equal("System/FirmwareUpgradeFailed False", Check(CorruptFirmware));
        }

        private static string SystemInformation()
        {
            string info = Service.GenerateSysinfo(new List<string> { "deviceinfo" }, null, null, false, null);
            try
            {
                Service.GenerateSysinfo(new List<string> { "nonsense" }, null, null, false, null);
                return "unknown source taken";
            }
            catch (IonException e)
            {
                return (info.Length > 0) + " " + e.ErrorCode;
            }
        }

        [Fact]
        public void SystemInformationIsGatheredAndAnUnknownSourceIsRefused()
        {
            Assert.Equal("True E_REQUEST_INVALID_QUERYSTRING", Check(SystemInformation));
        }
    }
}
