using System;
using System.Diagnostics;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    /// <summary>
    /// Network settings of a Windows device: the host name is the computer name and the NTP
    /// settings go to the Windows time service through w32tm.
    /// </summary>
    public class IonNetworkInfoWindows : IonNetworkInfo
    {
        private string m_HostName = Environment.MachineName;

        /// <summary>
        /// A new name is kept for the next start; renaming the computer needs a reboot.
        /// </summary>
        public override string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value ?? string.Empty; }
        }

        protected override void SaveNtpSettings()
        {
        }

        protected override void ApplyNtpSettings()
        {
            var servers = GetActiveNtpServers();
            var arguments = servers.Count == 0
                ? "/config /syncfromflags:domhier /update"
                : string.Format("/config /manualpeerlist:\"{0}\" /syncfromflags:manual /update", string.Join(" ", servers));
            try
            {
                using (var process = Process.Start(new ProcessStartInfo("w32tm", arguments) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process?.WaitForExit(10000);
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, "w32tm failed: " + ex.Message);
            }
        }
    }
}
