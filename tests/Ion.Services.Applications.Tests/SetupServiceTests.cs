/*
 * Runs SetupService in the service manager against its configuration file in the database
 * directory. Each test starts and ends with both configuration caches cleared and the file
 * deleted. Disposal also unregisters the service. The wizard test sets the OS and keyboard
 * languages and applies the wizard configuration. It then reloads the file from disk to check what
 * was saved, and checks that the licence, download and upload calls answer with nothing, failure
 * or NotSupportedException.
 */
using System;
using System.IO;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Xunit;

namespace Ion.Services.Applications.Tests
{
    /// <summary>
    /// SetupService registered in the service manager over its default configuration
    /// (SetupServiceConfiguration.xml written from the part's resources).
    /// </summary>
    public class SetupServiceTests : IDisposable
    {
        private readonly string m_File = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "SetupServiceConfiguration.xml");

        public SetupServiceTests()
        {
            // Cleaning before the test as well as after stops a file or cache left by an earlier
            // run from being read in place of the defaults.
            Cleanup();
        }

        public void Dispose()
        {
            ServiceManager.GetInstance().UnregisterService("SetupService", true, true);
            Cleanup();
        }

        private void Cleanup()
        {
            // Clearing both caches along with deleting the file means the next retrieval cannot be
            // served from memory.
            Configuration.ClearCache();
            TransactedXmlDocument.ClearCache();
            if (File.Exists(m_File))
                File.Delete(m_File);
        }

        [Fact]
        public void WizardLanguageIsKeptAndTheStoreOffersNothing()
        {
            ServiceManager.GetInstance().RegisterService(new SetupService(), "ApplicationServicesProvider");
            ISetupService setup = (ISetupService)ServiceManager.GetInstance().GetService("SetupService");

            Assert.True(setup.IsWizardMode);
            setup.SetupOSLanguage("French");
            setup.SetupKeyboardLanguage("040C:0000040C");
            Assert.Equal(InstallationStatus.done, setup.SetupLanguageStatus());
            // Applying the wizard configuration ends wizard mode, which the next assertion checks.
            // It also saves the values that are read back below.
            setup.StartApplyingWizardConfiguration();
            Assert.False(setup.IsWizardMode);

            // Read again from the saved file.
            Configuration.ClearCache();
            TransactedXmlDocument.ClearCache();
            Configuration saved = Configuration.Retrieve("SetupService", "SetupService", typeof(Data.SetupServiceConfiguration), false);
            Assert.Equal("French", saved["OSLanguage"]);
            Assert.Equal("040C:0000040C", saved["KeyboardLayout"]);
            // The test never sets EnableFirewall, so false here is the value written from the
            // service's default configuration.
            Assert.Equal(false, saved["EnableFirewall"]);

            // No application can be bought or licensed: the licence answer is none.
            Assert.Null(setup.LicenseExist("any"));
            double progress;
            // The progress value is required by the signature but not checked.
            Assert.Equal(DownloadStatus.failed, setup.DownloadInstallerStatus("any", out progress));
            Assert.Throws<NotSupportedException>(() => setup.UploadLicense("licence.lic", "any"));
        }
    }
}
