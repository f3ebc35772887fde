/*
 * Decides whether a firmware bundle may be installed on this device by comparing the bundle's
 * declared compatibility ranges against versions read from BoardInfoWrapper and the runtime
 * environment. ProcessFirmwareCompatibility runs its checks one after another. Each failing check
 * adds an FwErrorInfo with minimum, maximum or current supplements to m_LastError and clears
 * m_CompatibleFirmware, so one call can report several failures at once. Any exception inside the
 * checks becomes one generic validation error. When every check passes on a Light_Family_2 board,
 * an older bundle also prepares a configuration reset. FirmwareUpgradeEvent only holds a topic, a
 * timestamp and arguments.
 */
using System;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Logging;

namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// Class to describe a firmware update event suitable for sending to the cloud for feedback
    /// </summary>
    public class FirmwareUpgradeEvent
    {
        /// <summary>
        /// Name of the event topic
        /// </summary>
        public string EventTopic { get; set; }

        /// <summary>
        /// Timestamp when the update was initiated
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Other properties of the firmware update
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> Args { get; set; }
    }

    /// <summary>
    /// Implements IFirmwareBundle for device firmware distribution files
    /// </summary>
    public sealed class FirmwareArchive : BaseFirmwareArchive
    {
        /// <summary>
        /// Keys looked up in OtherCompatibility, matched without regard to case; the image-version
        /// check runs only when both tags are present.
        /// </summary>
        const string MIN_VERSION_TAG = "MinImageVersion";
        const string MAX_VERSION_TAG = "MaxImageVersion";

        const uint DEV_FW_VERSION = 0x00010203;

        /// <summary>
        /// Fetched lazily by LogMessage on its first call and reused after that.
        /// </summary>
        private ILogger m_Logger;

        static private uint ParseVersion(string versionString)
        {
            string[] splitVer = versionString.Split('.');
            if(splitVer.Length != 4)
            {
                throw new IonException(@"Malformed version string.");
            }

            return 
                (Convert.ToUInt32(splitVer[0]) << 24) +
                (Convert.ToUInt32(splitVer[1]) << 16) +
                (Convert.ToUInt32(splitVer[2]) << 8)  +
                (Convert.ToUInt32(splitVer[3]) << 0);
        }

        /// <summary>
        /// Runs every compatibility check and returns m_CompatibleFirmware. The flag is set to true
        /// first and each check can only clear it, so the result is false as soon as any check
        /// fails. m_LastError is only added to here, so errors recorded before an exception remain
        /// alongside the generic one.
        /// </summary>
        protected override bool ProcessFirmwareCompatibility()
        {
            // board version in format xx.xx.xx.xx
            try
            {
                BoardInfoBoard localBoardId = BoardInfoWrapper.GetLocalBoardId();
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily(localBoardId);
                BoardInfoString boardName = default(BoardInfoString);
                BoardInfoWrapper.GetBoardName(localBoardId, ref boardName);
                UInt32 boardVersion = (uint)BoardInfoWrapper.GetBoardVersion(localBoardId);
                UInt32 productVersion = (uint)BoardInfoWrapper.GetProductVersion();
                UInt32 firmwareVersion = (uint)BoardInfoWrapper.GetFirmwareVersion();

                string strBoardVersion = string.Format(@"{0}.{1}.{2}.{3}",
                    (boardVersion & 0xFF000000) >> 24,
                    (boardVersion & 0x00FF0000) >> 16,
                    (boardVersion & 0x0000FF00) >> 8,
                    (boardVersion & 0x000000FF));

                string strFWVersion = string.Format(@"{0}.{1}.{2}.{3}",
                    (firmwareVersion & 0xFF000000) >> 24,
                    (firmwareVersion & 0x00FF0000) >> 16,
                    (firmwareVersion & 0x0000FF00) >> 8,
                    (firmwareVersion & 0x000000FF));

                string strProdVersion = string.Format(@"{0}.{1}.{2}.{3}",
                    (productVersion & 0xFF000000) >> 24,
                    (productVersion & 0x00FF0000) >> 16,
                    (productVersion & 0x0000FF00) >> 8,
                    (productVersion & 0x000000FF));

                m_CompatibleFirmware = true;

                // The device's current firmware is checked against the bundle's inclusive firmware
                // range, unless it equals DEV_FW_VERSION. In that case the skip is only logged.
                if(firmwareVersion != DEV_FW_VERSION)
                {
                    if((firmwareVersion < ParseVersion(CompatibleFirmwareMinVersion)) ||
                       (firmwareVersion > ParseVersion(CompatibleFirmwareMaxVersion)))
                    {
                        m_LastError.Add(
                            new FwErrorInfo(FirmwareInstallCode.ValidationFwVersionError,
                                            @"Firmware version is not compatible:" + "\n" +
                                            @"   Minimum: " + CompatibleFirmwareMinVersion + "\n" +
                                            @"   Maximum: " + CompatibleFirmwareMaxVersion + "\n" +
                                            @"   Current: " + strFWVersion)
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionMin,     CompatibleFirmwareMinVersion)
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionMax,     CompatibleFirmwareMaxVersion)
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionCurrent, strFWVersion));

                        m_CompatibleFirmware = false;
                    }
                }
                else
                {
                    LogMessage(@"Dev firmware " + strFWVersion + " detected: skipping firmware version range validation.");
                }

                // Unlike the firmware check, the product version range has no development
                // exception; both bounds are inclusive.
                if((productVersion  < ParseVersion(CompatibleProductMinVersion)) ||
                   (productVersion  > ParseVersion(CompatibleProductMaxVersion)))
                {
                    m_LastError.Add(
                        new FwErrorInfo(FirmwareInstallCode.ValidationProductVersionError,
                                        @"System component version is not compatible:" + "\n" +
                                        @"   Minimum: " + CompatibleProductMinVersion + "\n" +
                                        @"   Maximum: " + CompatibleProductMaxVersion + "\n" +
                                        @"   Current: " + strProdVersion)
                            .WithSupplement(FirmwareInstallCode.ValidationProductVersionMin,     CompatibleProductMinVersion)
                            .WithSupplement(FirmwareInstallCode.ValidationProductVersionMax,     CompatibleProductMaxVersion)
                            .WithSupplement(FirmwareInstallCode.ValidationProductVersionCurrent, strProdVersion));
                    m_CompatibleFirmware = false;
                }

                bool foundBoardName = false;

                System.Text.StringBuilder compatNames = new System.Text.StringBuilder();

                // Walks CompatibleBoards until the first entry whose name equals the local board
                // name, and checks only that entry's board version range. compatNames collects the
                // names visited, so when nothing matches it lists every supported board for the
                // message.
                for(int boardsIdx = 0; (boardsIdx < CompatibleBoards.Count && foundBoardName == false); boardsIdx++)
                {
                    FirmwareCompatibilityBoardInfo compatBoard = CompatibleBoards[boardsIdx];

                    if(compatNames.Length != 0)
                    {
                        compatNames.Append(@", ");
                    }
                    compatNames.Append(compatBoard.BoardName);

                    if(boardName == compatBoard.BoardName)
                    {
                        foundBoardName= true;

                        // Inclusive range check of the local board version against the matched
                        // entry's limits. A malformed limit string throws and ends in the generic
                        // error.
                        if((boardVersion < ParseVersion(compatBoard.MinBoardVersion)) ||
                           (boardVersion > ParseVersion(compatBoard.MaxBoardVersion)))
                        {
                            m_LastError.Add(
                                new FwErrorInfo(FirmwareInstallCode.ValidationBoardVersionError,
                                                @"Board version is not compatible." + "\n"
                                                + @"   Minimum: " + compatBoard.MinBoardVersion + "\n"
                                                + @"   Maximum: " + compatBoard.MaxBoardVersion + "\n"
                                                + @"   Current: " +  strBoardVersion)
                                    .WithSupplement(FirmwareInstallCode.ValidationBoardVersionMin,     compatBoard.MinBoardVersion)
                                    .WithSupplement(FirmwareInstallCode.ValidationBoardVersionMax,     compatBoard.MaxBoardVersion)
                                    .WithSupplement(FirmwareInstallCode.ValidationBoardVersionCurrent, strBoardVersion));
                            m_CompatibleFirmware = false;
                        }
                    }
                }

                if(!foundBoardName)
                {
                    // The message lists the names gathered by the loop, while the supplement
                    // carries CompatibleBoardName as a single value.
                    m_LastError.Add(
                        new FwErrorInfo(FirmwareInstallCode.ValidationBoardNameError,
                                        String.Format(@"Product and/or board name(s) do not match:" + "\n" +
                                                      @"   Supported: {0}" + "\n" +
                                                      @"   Current  : {1}", compatNames, boardName))
                            .WithSupplement(FirmwareInstallCode.ValidationBoardNameSupport, CompatibleBoardName)
                            .WithSupplement(FirmwareInstallCode.ValidationBoardNameCurrent, boardName));
                    m_CompatibleFirmware = false;
                }

                if(BoardInfoWrapper.GetBoardType(localBoardId) == BoardInfoBoardType.Holmes_E1600_4)
                {
                    IonVersion currentFirmware = new IonVersion(FirmwareVersion);

                    IonVersion minVersion = new IonVersion(2, 1, 0, 0);
                    IonVersion devVersion = new IonVersion(0, 1, 2, 3);
                    // Splits on '-' with empty entries removed, so "X-E1600" yields ["X", "E1600"]
                    // and its last element matches. An empty or all-dash name leaves no elements,
                    // the index throws, and the generic error results.
                    String[] components = CompatibleProductName.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (components[components.Length - 1] == "E1600" && currentFirmware < minVersion && currentFirmware != devVersion)
                    {
                        m_LastError.Add(
                            new FwErrorInfo(FirmwareInstallCode.ValidationFwVersionError,
                                            string.Format(@"Firmware version is not compatible (Win/Lin):" + "\n" +
                                            @"   Minimum: {0}" + "\n" +
                                            @"   New: {1}", minVersion, currentFirmware))
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionMin, minVersion.ToString())
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionNew, currentFirmware.ToString()));
                        m_CompatibleFirmware = false;
                    }
                }

                if(boardFamily == BoardInfoBoardFamily.Light_Family_1)
                {
                    IonVersion minVersion = new IonVersion(99, 0, 0, 0);
                    IonVersion version = new IonVersion(FirmwareVersion);
                    IonVersion maxVersion = new IonVersion(99, 1, 0, 0);

                    if (minVersion <= version && version < maxVersion)
                    {
                        m_LastError.Add(
                            new FwErrorInfo(FirmwareInstallCode.ValidationFwVersionError,
                                            string.Format(@"Firmware version is not compatible (BWC):" + "\n" +
                                            @"   New: {0}", version))
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionNew, version.ToString()));
                        m_CompatibleFirmware = false;
                    }
                }

                // Skipped when the bundle declares no minimum framework version; only a lower
                // bound is checked.
                if(!string.IsNullOrEmpty(CompatibleMinNetFrameworkVersion))
                {
                    IonVersion minFramework =
                        new IonVersion(CompatibleMinNetFrameworkVersion);

                    IonVersion currentFramework =
                        EnvironmentInfo.GetNetFrameworkVersionInstalled();

                    if(currentFramework < minFramework)
                    {
                        m_LastError.Add(
                            new FwErrorInfo(FirmwareInstallCode.ValidationNetFrameworkVersionError,
                                            string.Format(@"System component version is not compatible:" + "\n"
                                                + @"   Minimum: {0}" + "\n"
                                                + @"   Current: {1}", minFramework, currentFramework))
                                .WithSupplement(FirmwareInstallCode.ValidationNetFrameworkVersionMin,     minFramework.ToString())
                                .WithSupplement(FirmwareInstallCode.ValidationNetFrameworkVersionCurrent, currentFramework.ToString()));
                        m_CompatibleFirmware = false;
                    }
                }

                // ToDictionary throws on duplicate keys, so a tag listed twice ends in the generic
                // validation error. The dictionary compares keys without regard to case, so the
                // lookups by the constants find tags whatever their spelling in the bundle.
                System.Collections.Generic.Dictionary<string, string> otherCompat =
                    (from x in OtherCompatibility where (String.Compare(x.Item1, MIN_VERSION_TAG, true)==0) ||
                                                        (String.Compare(x.Item1, MAX_VERSION_TAG, true)==0)
                     select new { Key = x.Item1, Value = x.Item2}).ToDictionary( x=> x.Key, x=> x.Value, StringComparer.OrdinalIgnoreCase);

                // Runs only when both tags were found; with one tag alone the image check is
                // skipped. The image version is read for the local CPU ID and compared against
                // both bounds inclusively.
                if(otherCompat.Count == 2)
                {
                    IonVersion minImageVersion = new IonVersion(otherCompat[MIN_VERSION_TAG]);
                    IonVersion maxImageVersion = new IonVersion(otherCompat[MAX_VERSION_TAG]);
                    IonVersion imageVersion    = new IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId()));

                    if((imageVersion < minImageVersion) || (imageVersion > maxImageVersion))
                    {
                        m_LastError.Add(
                            new FwErrorInfo(FirmwareInstallCode.ValidationImageVersionError,
                                            string.Format(@"Image version is not compatible." + "\n" +
                                                          @"   Minimum: {0}" + "\n" +
                                                          @"   Maximum: {1}" + "\n" +
                                                          @"   Current: {2}", minImageVersion, maxImageVersion, imageVersion))
                                .WithSupplement(FirmwareInstallCode.ValidationImageVersionMin,     minImageVersion.ToString())
                                .WithSupplement(FirmwareInstallCode.ValidationImageVersionMax,     maxImageVersion.ToString())
                                .WithSupplement(FirmwareInstallCode.ValidationImageVersionCurrent, imageVersion.ToString()));
                        m_CompatibleFirmware = false;
                    }
                }

                if(EnvironmentInfo.IsWindowsPlatform())
                {
                    IonVersion version         = new IonVersion(FirmwareVersion);
                    IonVersion minVersion      = new IonVersion(4, 7, 0, 0);
                    IonVersion invalidWorkaround = new IonVersion(0, 1, 2, 3);
                    if (version < minVersion && version != invalidWorkaround)  // Allow for dev build.
                    {
                        m_LastError.Add(
                            new FwErrorInfo(FirmwareInstallCode.ValidationFwVersionError,
                                            string.Format(@"Firmware version is not compatible:" + "\n" +
                                            @"   Minimum: {0}" + "\n" +
                                            @"   New: {1}", minVersion, version))
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionMin, minVersion.ToString())
                                .WithSupplement(FirmwareInstallCode.ValidationFwVersionNew, version.ToString()));
                        m_CompatibleFirmware = false;
                    }
                }

                if (m_CompatibleFirmware && boardFamily == BoardInfoBoardFamily.Light_Family_2)
                {
                    IonVersion v10 = new IonVersion(10, 0, 0, 0);
                    IonVersion version = new IonVersion(FirmwareVersion);
                    IonVersion pdi21 = new IonVersion(0, 1, 2, 3);

                    if (version != pdi21 && version < v10)
                    {
                        Ion.Framework.Core.ServiceManager.GetInstance().PrepareResetConfiguration(true, false);
                    }
                }
            }
            catch(Exception)
            {
                // Any exception from the board info calls, version parsing or the duplicate-tag
                // dictionary lands here. Only this generic error is recorded, not the specific
                // cause.
                m_LastError.Add(
                    new FwErrorInfo(FirmwareInstallCode.ValidationFwValidationError,
                                               "Unable to validate firmware compatibility."));
                m_CompatibleFirmware = false;
            }
            return m_CompatibleFirmware;
        }

        /// <summary>
        /// Writes validation messages at info level to the firmware bundle trace module, obtaining
        /// the logger on the first call.
        /// </summary>
        protected override void LogMessage(string message)
        {
            if(m_Logger == null)
            {
                m_Logger = IonLogger.GetInstance();
            }

            m_Logger.Log(TraceModule.Module_FwBundle, TraceLevel.Level_Info, message);
        }
    }
}
