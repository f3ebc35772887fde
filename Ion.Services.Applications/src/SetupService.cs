#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Applications.Data;

#endregion Using Directives

namespace Ion.Services.Applications
{
    /// <summary>
    /// Setup service of the device (product feature "setup"): keeps the language of the operating
    /// system, the keyboard layout and the firewall switch that the setup wizard chooses
    /// (SetupServiceConfiguration.xml). The device has no application store: no package is
    /// offered, no installer can be downloaded and no licence exists for one.
    /// </summary>
    [DisplayName("Setup Service")]
    [Description("Setup Service")]
    [ServiceIdentifier("SetupService")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Applications.Data.SetupServiceConfiguration, Ion.Services.Applications")]
    public class SetupService : BaseService, ISetupService
    {
        private InstallationStatus m_LanguageStatus = InstallationStatus.unknown;

        public SetupService()
        {
        }

        public override bool InitializeDatabase()
        {
            CreateDatabase("SetupServiceConfiguration.xml", "SetupServiceConfiguration", Resource.ResourceManager);
            m_Configuration = Configuration.Retrieve("SetupService", GetType().Name, typeof(SetupServiceConfiguration), false);
            return m_Configuration != null;
        }

        public override bool Validate()
        {
            return true;
        }

        #region ISetupService

        /// <summary>
        /// Whether a network interface of the device is up with a gateway.
        /// </summary>
        public bool InternetReachable
        {
            get
            {
                foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up &&
                        adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        adapter.GetIPProperties().GatewayAddresses.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The wizard runs until its configuration has been applied.
        /// </summary>
        public bool IsWizardMode
        {
            get { return m_Configuration?["WizardApplied"] == null; }
        }

        /// <summary>
        /// No licence is ever held for an application of the store.
        /// </summary>
        public string LicenseExist(string id)
        {
            return null;
        }

        /// <summary>
        /// The store offers no package.
        /// </summary>
        public string GetPackages(bool verifyOnline)
        {
            return "<packages/>";
        }

        public Stream GetConfigurationControl(string id)
        {
            return null;
        }

        public Stream GetConfigurationResourceStrings(string id, string culture)
        {
            return null;
        }

        public void AbortDownloadInstaller()
        {
        }

        public void DownloadInstaller(string id)
        {
        }

        /// <summary>
        /// No installer exists to download.
        /// </summary>
        public DownloadStatus DownloadInstallerStatus(string id, out double progress)
        {
            progress = 0;
            return DownloadStatus.failed;
        }

        /// <summary>
        /// Licences are not taken: the store has nothing they could pay for.
        /// </summary>
        public void UploadLicense(string filePath, string id)
        {
            throw new NotSupportedException("No application can be licensed on this device.");
        }

        public void InstallApplication(string id, string configuration)
        {
        }

        public InstallationStatus InstallApplicationStatus(string id, out string info)
        {
            info = "No package " + id;
            return InstallationStatus.failed;
        }

        /// <summary>
        /// Marks the wizard configuration as applied.
        /// </summary>
        public void StartApplyingWizardConfiguration()
        {
            SetSetting("WizardApplied", true);
        }

        /// <summary>
        /// The drives of the device are managed by the storage manager, not by the wizard.
        /// </summary>
        public void CleanupDrives(string drives)
        {
            throw new NotSupportedException("The drives are not cleaned up by the setup wizard on this device.");
        }

        public void SetupOSLanguage(string os)
        {
            SetSetting("OSLanguage", os);
        }

        public void SetupKeyboardLanguage(string keyboard)
        {
            SetSetting("KeyboardLayout", keyboard);
        }

        public InstallationStatus SetupLanguageStatus()
        {
            return m_LanguageStatus;
        }

        #endregion

        private void SetSetting(string name, object value)
        {
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                if (!m_Configuration.Enlist(true))
                {
                    throw new InvalidOperationException("The setup configuration cannot be changed.");
                }
                m_Configuration[name] = value;
                scope.Complete();
            }
            if (name == "OSLanguage" || name == "KeyboardLayout")
            {
                m_LanguageStatus = InstallationStatus.done;
            }
        }
    }
}
