using System.Collections.Generic;
using Ion.Framework.Logging;

namespace Ion.Framework.Core
{
	/// <summary>
	/// Configuration settings.
	/// </summary>
	public interface IConfigurationSettings
	{
		/// <summary>
		/// Gets a value indicating whether the web-services should be stoppped and started each time the system
		/// configuration has been changed.
		/// </summary>
		/// <value>The reset file name.</value>
		string ResetFileName { get; }

		/// <summary>
		/// Gets the indexer should use WCF.
		/// </summary>
		/// <value>The use WCF.</value>
		bool UseWcf { get; }

		/// <summary>
		/// Gets a boolean indicating if the controller needs to set a reset configuration
		/// flag.
		/// </summary>
		/// <value><c>true</c> if is reset configuration requested; otherwise, <c>false</c>.</value>
		bool IsResetConfigurationRequested { get; }

		/// <summary>
		/// Gets a boolean indicating whether the program is being run on an emulator
		/// or actual hardware.
		/// </summary>
		/// <value><c>true</c> if is emulator; otherwise, <c>false</c>.</value>
		bool IsEmulator { get; }

		/// <summary>
		/// Gets a boolean indicating whether the gps emulator is being used
		/// </summary>
		/// <value><c>true</c> if is gps emulator; otherwise, <c>false</c>.</value>
		bool IsGpsEmulator { get; }

		/// <summary>
		/// Gets the is development mode.
		/// </summary>
		/// <value><c>true</c> if is development mode; otherwise, <c>false</c>.</value>
		bool IsDevMode { get; }

		/// <summary>
		/// Gets the is certificate mode.
		/// </summary>
		/// <value><c>true</c> if is cert mode; otherwise, <c>false</c>.</value>
		bool IsCertMode { get; }

		/// <summary>
		/// Gets the serial number to use override.
		/// </summary>
		/// <value>The override serial number.</value>
		string OverrideSerialNumber { get; }

		/// <summary>
		/// Gets the mac address to use override.
		/// </summary>
		/// <value>The override mac address.</value>
		string OverrideMacAddress { get; }

		/// <summary>
		/// Gets the WLS mac address to use override.
		/// </summary>
		/// <value>The override WLS mac address.</value>
		string OverrideWlsMacAddress { get; }

		/// <summary>
		/// Gets the web server port to use override.
		/// </summary>
		/// <value>The override web server port.</value>
		int OverrideWebServerPort { get; }

		/// <summary>
		/// Gets the rTSP server port to use override.
		/// </summary>
		/// <value>The override RTSP server port.</value>
		int OverrideRTSPServerPort { get; }

		/// <summary>
		/// Gets the override SSL server port.
		/// </summary>
		/// <value>The override SSL server port.</value>
		int OverrideSSLServerPort { get; }

		/// <summary>
		/// Gets the console port to use override.
		/// </summary>
		/// <value>The override console server port.</value>
		int OverrideConsoleServerPort { get; }

		/// <summary>
		/// Gets the serialP ort port to use override.
		/// </summary>
		/// <value>The override serial port port.</value>
		int OverrideSerialPortPort { get; }

		/// <summary>
		/// Gets the override overlay port.
		/// </summary>
		/// <value>The override overlay port.</value>
		int OverrideOverlayPort { get; }

		/// <summary>
		/// Gets the apply networking.
		/// </summary>
		/// <value>The apply networking.</value>
		bool ApplyNetworking { get; }

		/// <summary>
		/// Culture info file path.
		/// </summary>
		/// <value>The culture info.</value>
		string CultureInfo { get; set; }

		/// <summary>
		/// Gets or sets the icc network range.
		/// </summary>
		/// <value>The icc network range.</value>
		string IccNetworkRange { get; set; }

		/// <summary>
		/// Gets the service management allows a videonode to act as a proxy for other neighbouring videonodes on the discovery overlay
		/// when serving webservice requests. E.g. this should be disabled on minirecorder.
		/// </summary>
		/// <value><c>true</c> if this instance is service management enabled; otherwise, <c>false</c>.</value>
		bool ServiceManagementEnabled { get; }

		/// <summary>
		/// Gets the service providers.
		/// </summary>
		/// <value>The service providers.</value>
		List<string>.Enumerator ServiceProviders { get; }

		/// <summary>
		/// Gets the console trace level.
		/// </summary>
		/// <value>The console trace level.</value>
		TraceLevel TraceConsoleLevel { get; }

		/// <summary>
		/// Gets the volatile trace level.
		/// </summary>
		/// <value>The volatile trace level.</value>
		TraceLevel TraceVolatileLevel { get; }

		/// <summary>
		/// Gets the system trace level.
		/// </summary>
		/// <value>The system trace level.</value>
		TraceLevel TraceSystemLevel { get; }

		/// <summary>
		/// Gets the user access trace level.
		/// </summary>
		/// <value>The user access trace level.</value>
		TraceLevel TraceUserAccessLevel { get; }

		/// <summary>
		/// Gets the bootup trace level.
		/// </summary>
		/// <value>The bootup trace level.</value>
		TraceLevel TraceBootupLevel { get; }

		/// <summary>
		/// Gets the internal trace level.
		/// </summary>
		/// <value>The internal trace level.</value>
		TraceLevel TraceInternalLevel { get; }

		/// <summary>
		/// Gets the user interface trace level.
		/// </summary>
		/// <value>The user interface trace level.</value>
		TraceLevel TraceUserInterfaceLevel { get; }

		/// <summary>
		/// Gets the trace module mask.
		/// </summary>
		/// <value>The trace module mask.</value>
		TraceModule TraceModuleMask { get; }

		/// <summary>
		/// Gets the maximum number of log items for the volatile protocol.
		/// </summary>
		/// <value>The volatile maximum log items.</value>
		int VolatileMaximumLogItems { get; }

		/// <summary>
		/// Gets the maximum number of log items for the system log protocol.
		/// </summary>
		/// <value>The system maximum log items.</value>
		int SystemMaximumLogItems { get; }

		/// <summary>
		/// Gets the maximum length of each logged item in this user interface.
		/// </summary>
		/// <value>The user interface maximum length.</value>
		int UserInterfaceMaximumLength { get; }

		/// <summary>
		/// Gets the image version. 
		/// </summary>
		/// <value>The image version.</value>
		string ImageVersion { get; }

		/// <summary>
		/// Gets the VM s company.
		/// </summary>
		/// <value>The VM s company.</value>
		string VMSCompany { get; }

		/// <summary>
		/// Gets the VM s product.
		/// </summary>
		/// <value>The VM s product.</value>
		string VMSProduct { get; }

		/// <summary>
		/// Gets the VM s product extension.
		/// </summary>
		/// <value>The VM s product extension.</value>
		string VMSProductExtension { get; }

		/// <summary>
		/// Gets the VM s version.
		/// </summary>
		/// <value>The VM s version.</value>
		string VMSVersion { get; }

		/// <summary>
		/// Gets the VM s version extension.
		/// </summary>
		/// <value>The VM s version extension.</value>
		string VMSVersionExtension { get; }

		/// <summary>
		/// Gets the access control company.
		/// </summary>
		/// <value>The access control company.</value>
		string AccessControlCompany { get; }

		/// <summary>
		/// Gets the access control product.
		/// </summary>
		/// <value>The access control product.</value>
		string AccessControlProduct { get; }

		/// <summary>
		/// Gets the access control product extension.
		/// </summary>
		/// <value>The access control product extension.</value>
		string AccessControlProductExtension { get; }

		/// <summary>
		/// Gets the access control version.
		/// </summary>
		/// <value>The access control version.</value>
		string AccessControlVersion { get; }

		/// <summary>
		/// Gets the access control version extension.
		/// </summary>
		/// <value>The access control version extension.</value>
		string AccessControlVersionExtension { get; }

		/// <summary>
		/// Gets the started.
		/// </summary>
		/// <value>The started.</value>
		System.DateTime Started { get; }

		/// <summary>
		/// Gets the packages location.
		/// </summary>
		/// <value>The packages location.</value>
		PackagesLocation PackagesLocation { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is platform configuration wizard mode.
		/// </summary>
		/// <value><c>true</c> if this instance is platform configuration wizard mode; otherwise, <c>false</c>.</value>
		bool PlatformConfigurationWizardMode { get; set; }

		/// <summary>
		/// Gets the Product Name. This must match the SKU from percept.
		/// </summary>
		/// <value>The product name.</value>
		string ProductName { get; }

		/// <summary>
		/// Gets the installation factor that should be used when calculating the license for the current
		/// installation.
		/// </summary>
		/// <value>The installation factor.</value>
		double InstallationFactor { get; }

		/// <summary>
		/// Gets or sets a value indicating whether the shell watch dog is enabled or not.
		/// The watchdog should always be enabled in release and optional in development.
		/// </summary>
		/// <value><c>true</c> if shell watchdog enabled; otherwise, <c>false</c>.</value>
		bool ShellWatchdogEnabled { get; set; }

		/// <summary>
		/// Gets or sets the shell watchdog warning threshold level.
		/// </summary>
		/// <value>The shell watchdog warning threshold level.</value>
		double ShellWatchdogWarningThresholdLevel { get; set; }

		/// <summary>
		/// Gets or sets the shell watchdog critical threshold level.
		/// </summary>
		/// <value>The shell watchdog critical treshold level.</value>
		double ShellWatchdogCriticalThresholdLevel { get; set; }

		/// <summary>
		/// Parses the global arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		void ParseGlobalArguments(string[] args);

		/// <summary>
		/// Gets the global arguments.
		/// </summary>
		/// <returns>The global arguments.</returns>
		/// <param name="name">Name.</param>
		string GetGlobalArguments(string name);

		/// <summary>
		/// Sets the global argument.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="value">Value.</param>
		void SetGlobalArgument(string name, string value);

		/// <summary>
		/// Configure this instance.
		/// </summary>
		void Configure();

		/// <summary>
		/// Loads the config file.
		/// </summary>
		/// <returns><c>true</c>, if config file was loaded, <c>false</c> otherwise.</returns>
		/// <param name="reload">If set to <c>true</c> reload.</param>
		bool LoadConfigFile(bool reload);

		/// <summary>
		/// Determines whether this instance is platform the specified productId.
		/// </summary>
		/// <returns><c>true</c> if this instance is platform the specified productId; otherwise, <c>false</c>.</returns>
		/// <param name="boardType">Board type.</param>
		/// <param name="productId">Product identifier.</param>
		/// <param name="oemId">Oem identifier.</param>
		bool IsPlatform(BoardInfoBoardType boardType, BoardInfoProductId productId, BoardInfoOemId oemId);

		/// <summary>
		/// Gets the type of the service provider.
		/// </summary>
		/// <returns>The service provider type.</returns>
		/// <param name="name">Name.</param>
		string GetServiceProviderType(string name);

		/// <summary>
		/// Takes the same provider name as GetServiceProviderType.
		/// </summary>
		bool IsServiceProviderOptional(string name);
	}
}
