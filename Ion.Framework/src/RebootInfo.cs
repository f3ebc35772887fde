/*
 * Lists reboot reasons. The first 25 members take implicit values 0 to 24, and the last four are
 * fixed at 25 through 28.
 */
namespace Ion.Framework
{
	/// <summary>
	/// Reboot info.
	/// </summary>
	public enum RebootInfo
	{
		Unknown,
		LowBattery,
		HighTemp,
		AutoShutdown,
		ResetConfig,
		CommandConsole,
		Scheduled,
		Watchdog,
		HttpRequest,
		BranoZoRequest,
		PowerButton,
		AudioInputOutputError,
		VideoInputOutputError,
		RecorderStorageChanged,
		ProductDefinitionChanged,
		ThreadManagerFatalError,
		HttpAnalyticPackageChanged,
		GraphicDriverCrashed,
		LowMemory,
		RenderUseless,
		TransportModeRequested,
		ShellUnresponsive,
		CertModeChanged,
		AndroidManagerCrash,
		/// <summary>
		/// UserInitiatedReboot is 24. A member inserted above it would shift it to 25, the same
		/// value as APPLICATIONSERVICES.
		/// </summary>
		UserInitiatedReboot,
		// Members other parts name.
		APPLICATIONSERVICES = 25,
		ABOOT_REBOOT_STANDBY = 26,
		CodeUpdate = 27,
		OVERLAY_FULL = 28,
	}
}
