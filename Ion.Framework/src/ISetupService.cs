using System.IO;

namespace Ion.Framework
{
	/// <summary>
	/// Setup service.
	/// </summary>
	public interface ISetupService
	{
		/// <summary>
		/// Gets a value indicating whether this instance internet reachable.
		/// </summary>
		/// <value><c>true</c> if this instance internet reachable; otherwise, <c>false</c>.</value>
		bool InternetReachable { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is wizard mode.
		/// </summary>
		/// <value><c>true</c> if this instance is wizard mode; otherwise, <c>false</c>.</value>
		bool IsWizardMode { get; }

		/// <summary>
		/// Determines whether a license exist which can be used to paid for the installation of the application with the specified id.
		/// </summary>
		/// <returns>The license name or null.</returns>
		/// <param name="id">Identifier.</param>
		string LicenseExist(string id);

		/// <summary>
		/// Gets the public applications.
		/// </summary>
		/// <returns>The public applications.</returns>
		/// <param name="verifyOnline">If set to <c>true</c> verify online.</param>
		string GetPackages(bool verifyOnline);

		/// <summary>
		/// Gets the configuration control.
		/// </summary>
		/// <returns>The configuration control.</returns>
		/// <param name="id">Identifier.</param>
		Stream GetConfigurationControl(string id);

		/// <summary>
		/// Gets the configuration resource strings.
		/// </summary>
		/// <returns>The configuration resource strings.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="culture">Culture.</param>
		Stream GetConfigurationResourceStrings(string id, string culture);

		/// <summary>
		/// Aborts the download installer.
		/// </summary>
		void AbortDownloadInstaller();

		/// <summary>
		/// Downloads the installer.
		/// </summary>
		/// <param name="id">Identifier.</param>
		void DownloadInstaller(string id);

		/// <summary>
		/// Downloads the installer status.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="progress">Progress.</param>
		DownloadStatus DownloadInstallerStatus(string id, out double progress);

		/// <summary>
		/// Uploads the license.
		/// </summary>
		/// <param name="filePath">File path.</param>
		/// <param name="id">Identifier.</param>
		void UploadLicense(string filePath, string id);

		/// <summary>
		/// Installs the application.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="configuration">Configuration.</param>
		void InstallApplication(string id, string configuration);

		/// <summary>
		/// Installs the application status.
		/// </summary>
		/// <returns>The application status.</returns>
		/// <param name="id">Identifier.</param>
		InstallationStatus InstallApplicationStatus(string id, out string info);

		/// <summary>
		/// Starts the applying wizard configuration.
		/// </summary>
		void StartApplyingWizardConfiguration();

		/// <summary>
		/// Cleanups the drives.
		/// </summary>
		void CleanupDrives(string drives);

		/// <summary>
		/// Setup the language of the operating system.
		/// </summary>
		/// <param name="os">Language to use.</param>
		void SetupOSLanguage(string os);

		/// <summary>
		/// Setup the language of the keyboard.
		/// </summary>
		/// <param name="keyboard">Language of the keyboard to setup.</param>
		void SetupKeyboardLanguage (string keyboard);

		/// <summary>
		/// Checks the status of the language settings process.
		/// </summary>
		/// <returns>The language status.</returns>
		InstallationStatus SetupLanguageStatus();
	}
}
