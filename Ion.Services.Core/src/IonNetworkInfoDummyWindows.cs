using System;

namespace Ion.Services.Core
{
    /// <summary>
    /// Network settings of the emulator and of desktop devices: the values are kept in memory and
    /// nothing is handed to the system, like IonNetInterfaceDummyWindows.
    /// </summary>
    public class IonNetworkInfoDummyWindows : IonNetworkInfo
    {
        private string m_HostName = Environment.MachineName;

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
        }
    }
}
