/*
 * Builds the system-wide settings. It first reads the board type, OEM and product identifiers from
 * BoardInfoWrapper, then mixes guard calls with explicit blocks. Each block writes a group of
 * related values in its own transaction when a key is missing. Five device ID slots each get a
 * fresh GUID string when missing or empty, so IDs already stored are kept across restarts. The
 * board identifiers only decide the value passed for the RTP marker key.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;
using System;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls the Service.
    /// </summary>
    [XmlDataProvider("SystemConfiguration.xml", "configuration.xsd")]
    public sealed class SystemServiceConfiguration : Framework.Service.Configuration
    {
        public SystemServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
          // The board type is queried with BoardInfoBoard.BYTEOS, whereas the illuminator settings
          // call GetBoardType with no argument.
          BoardInfoBoardType BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BYTEOS);

          BoardInfoOemId OemId = BoardInfoWrapper.GetOemId();
          BoardInfoProductId ProductId = BoardInfoWrapper.GetProductId();

            base.GenericConfigurationGuard("DeviceName", "Unknown");

            // Only NvrAutoAdd is tested, but the block also writes NvrUsername and NvrPassword. If
            // NvrAutoAdd already exists, those two are left untouched even when they are missing.
            if (this["NvrAutoAdd"] == null)
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Each block enlists on its own. If enlistment fails, the exception is thrown
                    // before Complete, so none of that block's values are committed.
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["NvrAutoAdd"] = true;
                    this["NvrUsername"] = "Admin";
                    this["NvrPassword"] = "";

                    scope.Complete();
                }
            }

            // As with the block above, only the enabled flag decides whether the timeout is
            // written. The timeouts, 120 here and 60 below, have no unit stated in this code.
            if (this["NvrWatchdogEnabled"] == null)
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["NvrWatchdogEnabled"] = false;
                    this["NvrWatchdogTimeout"] = 120;

                    scope.Complete();
                }
            }

            if (this["NvrRtspWatchdogEnabled"] == null)
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["NvrRtspWatchdogEnabled"] = false;
                    this["NvrRtspWatchdogTimeout"] = 60;

                    scope.Complete();
                }
            }

            base.GenericConfigurationGuard("NTPPollInterval", 60);
            base.GenericConfigurationGuard("TimeZone", "(GMT) Coordinated Universal Time");

            // Unlike the blocks above, this test also treats an empty stored string as missing,
            // because Convert.ToString of null gives "". Each slot ends up holding a 36-character
            // GUID in hyphenated form.
            if (this["DeviceId_0"] == null || string.IsNullOrEmpty(Convert.ToString(this["DeviceId_0"])))
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["DeviceId_0"] = Guid.NewGuid().ToString();

                    scope.Complete();
                }
            }

            // With TransactionScopeOption.Required, each slot gets its own transaction unless the
            // constructor already runs inside an ambient one. In that case every slot joins that
            // single transaction.
            if (this["DeviceId_1"] == null || string.IsNullOrEmpty(Convert.ToString(this["DeviceId_1"])))
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["DeviceId_1"] = Guid.NewGuid().ToString();

                    scope.Complete();
                }
            }

            if (this["DeviceId_2"] == null || string.IsNullOrEmpty(Convert.ToString(this["DeviceId_2"])))
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["DeviceId_2"] = Guid.NewGuid().ToString();

                    scope.Complete();
                }
            }

            if (this["DeviceId_3"] == null || string.IsNullOrEmpty(Convert.ToString(this["DeviceId_3"])))
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["DeviceId_3"] = Guid.NewGuid().ToString();

                    scope.Complete();
                }
            }

            if (this["DeviceId_4"] == null || string.IsNullOrEmpty(Convert.ToString(this["DeviceId_4"])))
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!this.Enlist())
                        throw new System.Exception("");

                    this["DeviceId_4"] = Guid.NewGuid().ToString();

                    scope.Complete();
                }
            }

            base.GenericConfigurationGuard("DiscoveryEnabled", true);

            base.GenericConfigurationGuard("HardwareWatchdog", true);

            base.GenericConfigurationGuard("UseRecorderModule", true);

            base.GenericConfigurationGuard("GpsBroadcastEnable", true);
            base.GenericConfigurationGuard("GpsBroadcastInterval", 30);
            base.GenericConfigurationGuard("GpsBroadcastInterface", "");
            base.GenericConfigurationGuard("GpsBroadcastPort", 32547);

            base.GenericConfigurationGuard("Daylight", true);

            // The multicast scope is stored as the integer value of the MulticastScope member, not
            // its name.
            base.GenericConfigurationGuard("MulticastIPv6Scope", (int)MulticastScope.LinkLocal);

            base.GenericConfigurationGuard("StreamingMtu", 1400);

            // True only when all three match. For example, an SN8 board with product A1 but a
            // different OEM gives false.
            bool IsSN8 = BoardType == BoardInfoBoardType.SN8 &&
                         ProductId == BoardInfoProductId.A1 &&
                         OemId == BoardInfoOemId.LorroVik;

            // The computed flag is the value given to the guard, so the board check affects only
            // this one key.
            base.GenericConfigurationGuard("AddSpsPpsRtpMarker", IsSN8);
            base.GenericConfigurationGuard("GpsSampling", 5);

            // Both route keys are passed two semicolons with nothing between them.
            base.GenericConfigurationGuard("StaticNetworkRoute1", ";;");
            base.GenericConfigurationGuard("StaticNetworkRoute2", ";;");

            base.GenericConfigurationGuard("GpsDefaultLongitudePosition", 0.0D);
            base.GenericConfigurationGuard("GpsDefaultLatitudePosition", 0.0D);
            base.GenericConfigurationGuard("CommandConsoleEnabled", false);
            base.GenericConfigurationGuard("ExternalTriggerCaptureModeEnabled", false);
            // Enum ToString yields the member name, so this passes the text "Synchronized", not an
            // integer.
            base.GenericConfigurationGuard("ExternalTriggerCaptureMode", ExternalTriggerCaptureMode.Synchronized.ToString());

            base.GenericConfigurationGuard("NetLogsEnabled", true);
            base.GenericConfigurationGuard("PosixTimezone", string.Empty);

            base.GenericConfigurationGuard("CpuThrottling", true);
            // -1 is passed for both temperature keys and for the reboot day below. What -1 means
            // is left to the code that reads these keys.
            base.GenericConfigurationGuard("ShutdownTemperature", -1);
            base.GenericConfigurationGuard("RecoveryTemperature", -1);

            base.GenericConfigurationGuard("StreamingJoinMulticastEnable", false);
            base.GenericConfigurationGuard("StreamingJoinMulticastIgmpVer", "v2");
            base.GenericConfigurationGuard("DisableMulticastStreaming", false);

            base.GenericConfigurationGuard("ScheduleRebootDayOfTheWeek", -1);
            base.GenericConfigurationGuard("ScheduleRebootHour", 0);
            base.GenericConfigurationGuard("ScheduleRebootMinute", 0);
            base.GenericConfigurationGuard("ScheduleRebootRecuring", false);

            // Date and time settings
            base.GenericConfigurationGuard("AutomaticDateTime", true);
            base.GenericConfigurationGuard("AutomaticTimeZone", true);

            // 2 * 1000 evaluates to the int 2000.
            base.GenericConfigurationGuard("SystemResourceMonitoringFrequency", 2 * 1000);

            // This is assumed to be the last time firmware was updated, add this in the first release, so
            // the user know the last time a firmware was applied.
            base.GenericConfigurationGuard("FirmwareUpdateDateTime", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            // The timestamp above is computed on every construction, formatted with a four-digit
            // year, a 24-hour clock and milliseconds, whether or not the key already exists.
            base.GenericConfigurationGuard("TemperatureLogsEnabled", false);

            base.GenericConfigurationGuard("WebRtcIsDataRateControlEnabled", true);
            base.GenericConfigurationGuard("WebrtcDatarateMultiplier", 2);

            base.GenericConfigurationGuard("ResolveDnsIpAddress", string.Empty);
        }
    }
}
