/*
 * Exposes the system service's time, time zone, identity, product, firmware and network facts as
 * properties, each tagged with a Property attribute that gives its component attribute name, HTTP
 * service name and access settings. Getters read from the m_Configuration store, from
 * BoardInfoWrapper, or from per-interface objects in m_NetIfList. Setters write back to
 * m_Configuration and, on some boards, also call native helpers such as m_CmdSystemManager,
 * IonSystemUtilsLibWrap and the CPU manager. Identity and network properties check the "tid" entry
 * of AltetixCallContext or call GetContextualNetworkInterface, so one property can return
 * different values depending on which listener binding the call came through. Several setters
 * return without effect on the emulator or on JARVIS boards.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Policy;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService
    {
        /// <summary>
        /// Exposed as "#.automatictimezone" and marked as needing a reboot. Both the getter and the
        /// setter depend on whether any SIM card is present in m_SimCards.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.automatictimezone",
             IsRebootRequired                            = true,
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public bool AutomaticTimeZone
        {
            get
            {
                // Any over m_SimCards gives false when the collection is empty or every card is
                // Absent. In that case the getter reports false whatever value is stored.
                Boolean isSIMrequired = m_SimCards.Any(x => x.State != SimState.Absent);
                return (isSIMrequired ? Convert.ToBoolean(m_Configuration["AutomaticTimeZone"]) : false);
            }

            set
            {
                // The new value is compared with the stored value, not with the getter's result.
                // Writing the value that is already stored does nothing: there is no SIM check and
                // no exception.
                if (value != Convert.ToBoolean(m_Configuration["AutomaticTimeZone"]))
                {
                    Boolean isSIMrequired = m_SimCards.Any(x => x.State != SimState.Absent);

                    if (isSIMrequired)
                    {
                        m_Configuration["AutomaticTimeZone"] = value;

                        // Only a Nexus-family board that is not the emulator pushes the setting to
                        // the OS. On other boards the value is only stored. This is the same
                        // condition that AutomaticTimeAvailable tests.
                        if (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.BOARD_FAMILY_NEXUS && !ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            m_CmdSystemManager.SetSystemAutoTimezone(value);
                        }
                    }
                    else
                    {
                        // Any attempt to change the stored value while no SIM is present is
                        // rejected, and the configuration is left untouched.
                        throw new InvalidRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true exactly when the board family is Nexus and the device is not the emulator.
        /// That is the same gate the AutomaticTimeZone setter uses before calling
        /// SetSystemAutoTimezone.
        /// </summary>
        public bool AutomaticTimeAvailable()
        {
            if (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.BOARD_FAMILY_NEXUS && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Its allowed values come from the TimeZoneValues property, separated by ';', and the list
        /// is marked dynamic. Changing the value does not require a reboot.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.timezone",
             PossibleValues                              = "TimeZoneValues",
             PossibleValueSeparator                      = ';',
             IsPossibleValuesDynamic                     = true,
             ReadAccess                                  = 0,
             IsRebootRequired                            = false,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public string TimeZone
        {
            get
            {
                // When IonIO.IsFBWFEnabled is set, the zone is only tracked in configuration. The
                // "as String" cast yields null if the stored value is missing or not a string.
                if (IonIO.IsFBWFEnabled)
                {
                    return m_Configuration["TimeZone"] as String;
                }
                else
                {
                    // Otherwise the getter reports the display name of the zone that is actually
                    // in effect, or an empty string when IonTimeZoneInfo has no current zone.
                    if (IonTimeZoneInfo.CurrentTimeZone != null)
                        return IonTimeZoneInfo.CurrentTimeZone.DisplayName;
                    return String.Empty;
                }
            }

            set
            {
                // On the emulator the write is dropped without an error.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                    return;

                // JARVIS boards also drop the write without an error, before any validation takes
                // place.
                if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.BOARD_TYPE_JARVIS)
                    return;

                // With IonIO.IsFBWFEnabled set, any string is stored as given. It is not looked
                // up, the system zone is not changed and culture caches are not cleared.
                if (IonIO.IsFBWFEnabled)
                {
                    m_Configuration["TimeZone"] = value;
                    return;
                }

                string outValue = value;

                // The name is resolved through IonTimeZoneInfo. A null result means no matching
                // zone exists, which leads to the logged error below.
                IonTimeZoneInfo newTimeZone = IonTimeZoneInfo.GetTimeZoneInfo(outValue);

                if (newTimeZone != null)
                {
                    // The zone is applied before it is saved, so configuration only records a name
                    // that was found and set.
                    IonTimeZoneInfo.SetTimeZoneInfo(newTimeZone);

                    m_Configuration["TimeZone"] = value;
                }
                else
                {
                    m_Logger.Log(TraceModule.c_cicm, TraceLevel.Critical, "Set timezone not found: {0}", value);
                    // An unknown zone name ends the setter with an IonException carrying
                    // "E_INVALID_ARGUMENT" and code 101. The configuration keeps its previous
                    // value.
                    throw new IonException("E_INVALID_ARGUMENT", 101);
                }

                // Reached only after a successful change. ClearCachedData discards cached culture
                // and time zone data, so later local-time conversions in this process use the new
                // zone instead of stale cached data.
                CultureInfo.CurrentCulture.ClearCachedData();
            }
        }

        /// <summary>
        /// Supplies the dynamic possible-value list that the TimeZone attribute names. The list is
        /// passed through from IonTimeZoneInfo.EnumZonesString without any change.
        /// </summary>
        public string TimeZoneValues
        {
            get
            {
                return IonTimeZoneInfo.EnumZonesString;
            }

        }

        /// <summary>
        /// Private pass-through to the "PosixTimezone" configuration key. Nothing is validated on
        /// read or write.
        /// </summary>
        private string PosixTimezone
        {
            get
            {
                return m_Configuration["PosixTimezone"] as String;
            }
            set
            {
                m_Configuration["PosixTimezone"] = value;
            }
        }

        /// <summary>
        /// Held in the m_DateTimeMode field rather than in m_Configuration, and limited to 32
        /// characters by its attribute.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.datetimemode",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             MaxSize                                     = 32)]
        public string DateTimeMode
        {
            get
            {
                return m_DateTimeMode;
            }

            set
            {
                // Writing the value it already holds does nothing, so repeated "manual" writes do
                // not reset the NTP settings again.
                if (m_DateTimeMode != value)
                {
                    m_DateTimeMode = value;

                    // The comparison is ordinal and case-sensitive. Switching to "manual" also
                    // clears NTPServerAddress and sets NtpServerMode to manual. Any other value is
                    // only stored.
                    if (value == "manual")
                    {
                        NTPServerAddress = "";
                        NtpServerMode = NtpServerMode.manual;
                    }
                }
            }
        }

        /// <summary>
        /// Not exportable. Reads return UTC; writes set the system clock, the board clock and the
        /// RTC, and shift the recorded startup time.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.datetime",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false,
             MaxSize                                     = 32)]
        public string CurrentDateTime
        {
            get
            {
                // Uses the invariant culture's default pattern, month/day/year followed by a
                // 24-hour time. The string has no zone marker, which is why the setter assumes the
                // time is universal.
                return System.DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
            }

            set
            {
                // On the emulator the write is dropped, so the clock and m_StartupTime stay
                // unchanged.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                    return;

                // JARVIS boards also drop the write without an error.
                if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.BOARD_TYPE_JARVIS)
                    return;

                // An unparseable string throws here, before any clock is touched. Text with no
                // zone is treated as UTC. Text with an offset is converted, so "10:00:00+02:00"
                // becomes 08:00 UTC.
                DateTime value_dt = DateTime.Parse(value, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

                // The time is captured before any change, so the log line can show both the old
                // and the new time.
                DateTime curDT = DateTime.UtcNow;

                // Update the board clock.
                if (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.BOARD_FAMILY_NEXUS && !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // Only a Nexus-family board calls SetSystemTime. The emulator check repeats
                    // one already made at the top of the setter.
                    m_CmdSystemManager.SetSystemTime(value_dt);
                }

                // Display time change in device log
                m_Logger.Log(TraceModule.c_configurationmanager, TraceLevel.Critical, "Changing time from {0} {1} to {2} {3}",
                     curDT.ToShortDateString(), curDT.ToLongTimeString(), value_dt.ToShortDateString(), value_dt.ToLongTimeString());

                // Update the startup time also.
                TimeSpan upTime = DateTime.UtcNow.Subtract(m_StartupTime);
                // Keeps the elapsed uptime unchanged across the jump. For example, if the service
                // started at 10:00, it is now 10:30 and the clock is set to 12:00, then
                // m_StartupTime becomes 11:30.
                m_StartupTime = value_dt.Subtract(upTime);

                // Each field is copied from the parsed UTC value at whole-second precision, so
                // milliseconds are dropped. Every component fits in a short.
                IonSystemUtilsLibWrap.SystemTime st = new IonSystemUtilsLibWrap.SystemTime()
                {
                    day = (short)value_dt.Day,
                    month = (short)value_dt.Month,
                    year = (short)value_dt.Year,
                    hour = (short)value_dt.Hour,
                    minute = (short)value_dt.Minute,
                    second = (short)value_dt.Second
                };

                // The steps run in order: the system time is set first, then CpuManagerUpdateRtc,
                // then UpdateSlaveCpuTimes on the instance, so both follow-up calls run after the
                // new time is in place.
                IonSystemUtilsLibWrap.SetTime(st);
                CpuManager.CpuManagerUpdateRtc();
                m_CpuManager.UpdateSlaveCpuTimes();
            }
        }

        /// <summary>
        /// A public variant of "#.datetime" that uses an ISO-style UTC string. It is not
        /// exportable.
        /// </summary>
        [Property(
              ComponentAttributeName                      = "#.datetimez",
              IsPublic                                    = true,
              ReadAccess                                  = 0,
              HttpServiceName                             = "system",
              ServiceName                                 = "SystemService",
              IsExportable                                = false,
              MaxSize                                     = 32)]
        public string CurrentDateTimeZ
        {
            get
            {
                // Produces UTC with milliseconds and a literal T and Z, for example
                // "…T14:05:09.123Z". The backslashes escape T and Z so they are emitted as text.
                return System.DateTime.UtcNow.ToString("yyyy-MM-dd\\THH:mm:ss.fff\\Z");
            }

            set
            {
                // The null provider means the current culture is used for parsing. Zone-less input
                // is taken as UTC, and input with an offset is converted, so the ToUniversalTime
                // call that follows leaves the value unchanged.
                DateTime value_dt = DateTime.Parse(value, null, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                // Goes through the CurrentDateTime setter, so its emulator and JARVIS guards and
                // all clock updates apply. The invariant round-trip drops milliseconds.
                CurrentDateTime = value_dt.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Read-only and not public. The value depends on the board that the call's "tid" binding
        /// refers to.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.deviceid",
             IsPublic                                    = false,
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public string DeviceId
        {
            get
            {
                // A "tid" entry is cast to ListenerBindingInfo. BoardId 0 to 4 map to the
                // c_DeviceId_0 to c_DeviceId_4 keys, and an empty stored value is returned as is.
                // Any other BoardId falls through to the default lookup below.
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    switch (((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId)
                    {
                        case 0:
                            return Convert.ToString(m_Configuration[c_DeviceId_0]);
                        case 1:
                            return Convert.ToString(m_Configuration[c_DeviceId_1]);
                        case 2:
                            return Convert.ToString(m_Configuration[c_DeviceId_2]);
                        case 3:
                            return Convert.ToString(m_Configuration[c_DeviceId_3]);
                        case 4:
                            return Convert.ToString(m_Configuration[c_DeviceId_4]);
                    }
                }

                // Falls back to the board 0 identifier whenever it is non-empty.
                if (!String.IsNullOrEmpty(Convert.ToString(m_Configuration[c_DeviceId_0])))
                {
                    return Convert.ToString(m_Configuration[c_DeviceId_0]);
                }
                else
                {
                    // With no stored identifier, every read returns a new random GUID that is
                    // never saved, so two reads give different values.
                    return Guid.NewGuid().ToString();
                }
            }
        }

        /// <summary>
        /// The same getter is registered under two attribute names, "#.macaddress" and the
        /// non-public "#.serialnum2".
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.macaddress",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        [Property(
             ComponentAttributeName                      = "#.serialnum2",
             IsPublic                                    = false,
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public string MacAddress
        {
            get
            {
                IConfigurationSettings cfg = ConfigurationSettings.GetInstance();

                // A "tid" entry in the call context selects which board's address is reported.
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    ListenerBindingInfo tid = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];

                    // For a non-zero board, a registered device property is tried first. For
                    // example, BoardId 3 looks up "device:3.macaddress".
                    if (tid.BoardId > 0)
                    {
                        string key = String.Format("device:{0}.macaddress", tid.BoardId);
                        PropertyDescription pd = ServiceManager.GetInstance().GetPropertyDescription(key);
                        if (pd != null)
                        {
                            return Convert.ToString(pd.Value);
                        }
                        else
                        {
                            // Without that property, the address is read directly from board info
                            // for that board on CPU0.
                            BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
                            BoardInfoNetIf ifNo;

                            // If board 0 is ALTUS, the interface number is 200 plus BoardId, so
                            // BoardId 2 gives 202. Otherwise the first network interface is used.
                            if (BoardInfoBoardType.BOARD_TYPE_ALTUS == BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_BOARD0))
                                ifNo = (BoardInfoNetIf)(200 + tid.BoardId);
                            else
                                ifNo = BoardInfoNetIf.BOARD_INFO_NET_IF_NETWORK_INTERFACE_1;

                            // BoardId is cast directly to BoardInfoBoard, and macAddress is filled
                            // by reference.
                            BoardInfoWrapper.GetMacAddress((BoardInfoBoard)tid.BoardId, BoardInfoCpu.BOARD_INFO_CPU0, ifNo, ref macAddress);
                            return macAddress.ToString();
                        }
                    }

                    // For board 0 with a "tid" entry, a configured override takes precedence over
                    // the contextual interface. If both are missing, the code falls through to
                    // networkinterface_1.
                    if (!String.IsNullOrEmpty(cfg.OverrideMacAddress))
                    {
                        return cfg.OverrideMacAddress;
                    }

                    IonNetInterface mif = GetContextualNetworkInterface();
                    if (mif != null)
                        return mif.MacAddress;
                }
                else if (!String.IsNullOrEmpty(cfg.OverrideMacAddress))
                {
                    return cfg.OverrideMacAddress;
                }

                // The last fallback for every path that has not already returned.
                return m_NetIfList["networkinterface_1"].MacAddress;
            }
        }

        /// <summary>
        /// Stored in configuration and limited to 32 characters by its attribute.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.devicename",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             MaxSize                                     = 32)]
        public string DeviceName
        {
            get
            {
                // The direct String cast passes through a null stored value as null.
                return (String)m_Configuration["DeviceName"];
            }

            set
            {
                m_Configuration["DeviceName"] = value;
                // Every write, including one that leaves the name unchanged, calls
                // ForceOnVifAnnouncement after the new name is stored.
                ForceOnVifAnnouncement();
            }
        }

        /// <summary>
        /// Read-only and not exportable. The name comes from board info on every read.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.company",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string Company
        {
            get
            {
                BoardInfoString boardString = new BoardInfoString();

                // The OEM name is filled into boardString by reference and then returned as text.
                BoardInfoWrapper.GetOemName(ref boardString);
                return boardString.ToString();
            }
        }

        /// <summary>
        /// Builds the model string from the product name and option name. Per-device properties and
        /// a local-only rule can change the result.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.model",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string Model
        {
            get
            {
                // Both board-info strings are read first, even on the paths below that return a
                // device property instead.
                String productOptionName = ProductOptionType;
                String productName = ProductType;

                bool withProdOptionName = true;

                // read from device property for devices with host csm
                ListenerBindingInfo tid = AltetixCallContext.GetInstance()?["tid"] as ListenerBindingInfo;
                // Only BoardId values above 10 consult "device:{id}.model", for example
                // "device:12.model". A missing property or a non-string value falls through to the
                // local board's data. MacAddress uses a greater-than-zero test instead.
                if (tid != null && tid.BoardId > 10)
                {

                    string key = String.Format("device:{0}.model", tid.BoardId);
                    PropertyDescription propertyDesc = ServiceManager.GetInstance().GetPropertyDescription(key);
                    string deviceModelName = propertyDesc?.Value as string;
                    if (deviceModelName != null)
                    {
                        return deviceModelName;
                    }
                }

                // if the local-only property is set and the caller is on a loopback or null address,
                // omit the option type
                if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_BCSM
                    && m_OemId == BoardInfoOemId.ZENDELIO_PCT_OEMID
                    && m_Talranex_pd != null)
                {
                    // The local-only rule applies only on a BCSM board with the matching OEM id
                    // and a non-null m_Talranex_pd. Its value is converted to a bool.
                    bool local_only = Convert.ToBoolean(m_Talranex_pd.Value);
                    IPAddress lep_address;
                    // The "lep" entry must be present and must parse as an IP address. A parse
                    // failure leaves the option name in place.
                    if (AltetixCallContext.GetInstance()["lep"] != null && local_only
                        && IPAddress.TryParse((string)AltetixCallContext.GetInstance()["lep"], out lep_address))
                    {
                        // Covers IPv4 and IPv6 loopback addresses and IPv4 0.0.0.0. IPAddress.Any
                        // does not equal the IPv6 "::" address. On a match the option is dropped
                        // and one specific product name is replaced with another.
                        if (IPAddress.IsLoopback(lep_address) || lep_address.Equals(IPAddress.Any))
                        {
                            withProdOptionName = false;
                            if (productName.CompareTo("PERCEPT-BC100") == 0)
                                productName = "PERCEPT-BWC";
                        }
                    }
                }

                // For example, product "A" with option "B" gives "A-B". An empty option, or a
                // caller on the local-only path, gets just "A".
                if (!withProdOptionName || String.IsNullOrEmpty(productOptionName))
                {
                    return productName;
                }
                else
                {
                    return String.Format("{0}-{1}", productName, productOptionName);
                }
            }
        }

        /// <summary>
        /// A plain configuration flag with no side effects.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.enablearpping",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public bool EnableArpPing
        {
            get
            {
                // Convert.ToBoolean returns false for a null stored value and parses the strings
                // "True" and "False". Any other string throws.
                return Convert.ToBoolean(m_Configuration["EnableArpPing"]);
            }

            set
            {
                // The value is stored without any change check and without a reboot flag.
                m_Configuration["EnableArpPing"] = value;
            }
        }


        /// <summary>
        /// Maps the board's product category to a fixed label. Any category not listed yields
        /// "Unknown".
        /// </summary>
        [Property(
              ComponentAttributeName                    = "#.productcategory",
              ReadAccess                                = 0,
              HttpServiceName                           = "system",
              ServiceName                               = "SystemService",
              IsExportable                              = false)]
        public string ProductCategory
        {
            get
            {
                // The switch covers six categories, and its default case catches every other
                // value.
                switch (BoardInfoWrapper.GetProductCategory())
                {
                    case BoardInfoProductCategory.BOARD_INFO_PRODUCT_CATEGORY_VIDEO_SERVER:
                        return "Video Server";
                    case BoardInfoProductCategory.BOARD_INFO_PRODUCT_CATEGORY_CAMERA:
                        return "Camera";
                    case BoardInfoProductCategory.BOARD_INFO_PRODUCT_CATEGORY_PTZ:
                        return "Ptz";
                    case BoardInfoProductCategory.BOARD_INFO_PRODUCT_CATEGORY_VIDEO_RECORDER:
                        return "Video Recorder";
                    case BoardInfoProductCategory.BOARD_INFO_PRODUCT_CATEGORY_FIXED_DOME:
                        return "Fixed Dome";
                    case BoardInfoProductCategory.BOARD_INFO_PRODUCT_CATEGORY_RECEIVER:
                        return "Receiver";
                    default:
                        return "Unknown";
                }
            }
        }

        /// <summary>
        /// Read-only and not exportable. An empty string from board info becomes "Unknown".
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.productline",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string ProductLine
        {
            get
            {
                BoardInfoString boardString = new BoardInfoString();

                // The product line is filled into boardString by reference from board info.
                BoardInfoWrapper.GetProductLineString(ref boardString);
                string retString = boardString.ToString();

                if (String.IsNullOrEmpty(retString))
                {
                    // An empty product line is logged through LogOnce with a 24-hour span and
                    // includes ProductType for diagnosis. The caller still receives "Unknown".
                    m_Logger.LogOnce(TraceModule.c_cicm, TraceLevel.Warning, TimeSpan.FromHours(24), "Unmapped product type for system.product field: {0}", ProductType);
                    return "Unknown";
                }

                return retString;
            }

        }

        /// <summary>
        /// Read-only and not exportable. The name is read from board info on every call.
        /// </summary>
        [Property(
             ComponentAttributeName                       = "#.producttype",
             ReadAccess                                   = 0,
             HttpServiceName                              = "system",
             ServiceName                                  = "SystemService",
             IsExportable                                 = false)]
        public string ProductType
        {
            get
            {
                BoardInfoString boardString = new BoardInfoString();

                // Model reads this same board-info product name when it builds its string.
                BoardInfoWrapper.GetProductName(ref boardString);
                return boardString.ToString();
            }
        }

        /// <summary>
        /// Read-only and not exportable. The option name comes from board info on every call.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.productoptiontype",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string ProductOptionType
        {
            get
            {
                BoardInfoString boardString = new BoardInfoString();

                // Model joins this value to ProductType with a hyphen, but only when it is
                // non-empty.
                BoardInfoWrapper.GetProductOptionName(ref boardString);
                return boardString.ToString();
            }
        }

        /// <summary>
        /// The serial number is resolved in this order: a device property for BoardId values above
        /// 10, then a configured override, then the local board's serial number.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.serialnum",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string SerialNum
        {
            get
            {
                BoardInfoString boardString = new BoardInfoString();
                // read from device property for devices with host csm
                ListenerBindingInfo tid = AltetixCallContext.GetInstance()?["tid"] as ListenerBindingInfo;
                // The same above-10 rule as Model. For example, BoardId 11 reads
                // "device:11.serialnum", and a null or non-string value falls through.
                if (tid != null && tid.BoardId > 10)
                {

                    string key = String.Format("device:{0}.serialnum", tid.BoardId);
                    PropertyDescription propertyDesc = ServiceManager.GetInstance().GetPropertyDescription(key);
                    string deviceSerialNum = propertyDesc?.Value as string;
                    if (deviceSerialNum != null)
                    {
                        return deviceSerialNum;
                    }
                }

                var configuration = ConfigurationSettings.GetInstance();

                if (!String.IsNullOrEmpty(configuration.OverrideSerialNumber))
                {
                    // The override is put into boardString, so both paths return through the same
                    // ToString call.
                    boardString.value = configuration.OverrideSerialNumber;
                }
                else
                {
                    // The serial number is read for the local board id, not for the board named in
                    // "tid".
                    BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoWrapper.GetLocalBoardId(), ref boardString);
                }
                return boardString.ToString();
            }
        }

        /// <summary>
        /// Read-only and not exportable. Returns the firmware version text exactly as IonVersion
        /// formats it.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.firmwareversion",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string FirmwareVersion
        {
            get
            {
                // The firmware version is read from board info on every call.
                IonVersion version = BoardInfoWrapper.GetFirmwareVersion();
                return version.ToString();
            }
        }

        /// <summary>
        /// Read-only and not exportable. Appends the firmware build number to the version text.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.firmwareversionbuild",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string FirmwareVersionBuild
        {
            get
            {
                IonVersion version = BoardInfoWrapper.GetFirmwareVersion();
                UInt32 build       = BoardInfoWrapper.GetFirmwareBuild();
                return String.Format("{0}.{1}", version.ToString(), build);
            }
        }

        /// <summary>
        /// Read-only and not exportable. Combines the version, the build number and the build hash
        /// in one string.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.firmwareversionbuildlong",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string FirmwareVersionBuildLong
        {
            get
            {
                IonVersion version = BoardInfoWrapper.GetFirmwareVersion();
                UInt32 build       = BoardInfoWrapper.GetFirmwareBuild();
                UInt32 hash        = BoardInfoWrapper.GetFirmwareBuildHash();

                // The hash is written in lower-case hex without padding, so version "1.2.3", build
                // 45 and hash 255 give "1.2.3 build 45 (ff)". The outer String.Format receives the
                // already formatted text.
                return String.Format(String.Format("{0} build {1} ({2:x})", version, build, hash));
            }
        }

        /// <summary>
        /// Parsed from the "FirmwareUpdateDateTime" configuration value and treated as UTC.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.firmwareupdatedatetime",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public DateTime FirmwareUpdateDateTime
        {
            get
            {
                DateTime update = DateTime.UtcNow;
                // A zone-less stored string is taken as UTC. When parsing fails, TryParse
                // overwrites update with DateTime.MinValue, so a missing or bad value returns
                // MinValue rather than the current time.
                DateTime.TryParse(Convert.ToString(m_Configuration["FirmwareUpdateDateTime"]), CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out update);
                return update;
            }
        }

        /// <summary>
        /// Read-only and not exportable. Formats UptimeSpan for display.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.uptime",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string UpTime
        {
            get
            {
                TimeSpan upTime = UptimeSpan;
                // Days are not padded, while the other fields use two digits. For example, 90061
                // seconds gives "1d 01h 01m 01s".
                return string.Format("{0}d {1:00}h {2:00}m {3:00}s", upTime.Days, upTime.Hours, upTime.Minutes, upTime.Seconds);
            }
        }

        /// <summary>
        /// Time since boot taken from the tick counter. It does not use m_StartupTime, so clock
        /// changes made through CurrentDateTime do not affect it.
        /// </summary>
        public TimeSpan UptimeSpan
        {
            get
            {
                // GetTickCount64 returns uptime in milliseconds
                UInt64 seconds = LibWrap.GetTickCount64() / 1000; //convert to seconds
                // Integer division has already truncated the milliseconds, so 90061999 ms becomes
                // exactly 90061 seconds.
                return new TimeSpan(TimeSpan.TicksPerSecond * (long)seconds);
            }
        }

        /// <summary>
        /// Not public. Always reports v4, whatever the interface configuration is.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.ipversion",
             PossibleValues                              = "IpVersionPossibleValues",
             IsPossibleValuesDynamic                     = true,
             IsPublic                                    = false,
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public NetworkInterfaceVersion IpVersion
        {
            get { return NetworkInterfaceVersion.v4; }
        }

        public string IpVersionPossibleValues
        {
            get
            {
                // The possible values are the names of every NetworkInterfaceVersion member, even
                // though the getter returns only v4.
                return EnumUtil.EnumNameList(typeof(NetworkInterfaceVersion));
            }
        }

        /// <summary>
        /// Derived from the contextual interface's DHCP flag and IPv4 address. It is read-only and
        /// not public.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.addressingtype",
             PossibleValues                              = "AddressingTypePossibleValues",
             IsPossibleValuesDynamic                     = true,
             IsPublic                                    = false,
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService")]
        public IpAddressType AddressingType
        {
            get
            {
                // With DHCP on, an address starting with "169.254" counts as apipa, and any other
                // address counts as dynamic.
                if (DHCPv4Enabled)
                {
                    if (IPv4Address.StartsWith("169.254"))
                    {
                        return IpAddressType.apipa;
                    }
                    return IpAddressType.dynamic;
                }
                // With DHCP off, the address is always reported as staticip.
                return IpAddressType.staticip;
            }
        }

        public string AddressingTypePossibleValues
        {
            get
            {
                // The possible values are the names of every IpAddressType member.
                return EnumUtil.EnumNameList(typeof(IpAddressType));
            }
        }

        /// <summary>
        /// Read-only and not exportable. Reports board 0's board type as a raw integer.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.boardtype",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public int BoardType
        {
            get
            {
                // The board is fixed at BOARD_INFO_BOARD0, whichever board the call context names.
                return (int)BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INFO_BOARD0);
            }
        }

        [Property(
             ComponentAttributeName                      = "#.productid",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public int ProductId
        {
            get
            {
                // The product id from board info, returned as a raw integer.
                return (int)BoardInfoWrapper.GetProductId();
            }
        }

        [Property(
             ComponentAttributeName                      = "#.oemid",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public int OemId
        {
            get
            {
                // The OEM id from board info, returned as a raw integer.
                return (int)BoardInfoWrapper.GetOemId();
            }
        }

        /// <summary>
        /// Read-only and not exportable. Counts the interfaces that are marked public.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.interfaces",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public int Interfaces
        {
            get
            {
                int ret = 0;
                // Every entry in m_NetIfList is checked, and non-public entries are skipped. The
                // result is 0 when there are no public interfaces.
                foreach (IonNetInterface nif in m_NetIfList.Values)
                {
                    if (nif.Public)
                    {
                        ret++;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// True for any Nexus-family board. Unlike AutomaticTimeAvailable, it does not exclude the
        /// emulator.
        /// </summary>
        public bool ActiveInterfaceAvailable() {
            if (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.BOARD_FAMILY_NEXUS)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Read-only and not exportable. Reports the m_ActiveInterface field.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.activeinterface",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public string ActiveInterface
        {
            get
            {
                // The field is read under m_AndroidNetworkLock, the same lock that code updating
                // m_ActiveInterface is expected to hold, so readers see a consistent value.
                lock (m_AndroidNetworkLock)
                {
                    return m_ActiveInterface;
                }
            }
        }

        /// <summary>
        /// Limited to 15 characters, marked as needing a reboot, and not exportable.
        /// </summary>
        [Property(
               ComponentAttributeName                     = "#.hostname",
               ReadAccess                                 = 0,
               HttpServiceName                            = "system",
               ServiceName                                = "SystemService",
               IsExportable                               = false,
               MaxSize                                    = 15,
               IsRebootRequired                           = true)]
        public string HostName
        {
            get
            {
                return m_NetworkInfo.HostName;
            }
            set
            {
                // The emulator and JARVIS boards drop the write before any validation.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                    return;

                if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.BOARD_TYPE_JARVIS)
                    return;

                // A null or empty name skips validation and is accepted. A non-empty name must
                // pass LinuxHelper.ValidateHostName or the setter throws InvalidDataException.
                if (!String.IsNullOrEmpty(value) && !LinuxHelper.ValidateHostName(value))
                {
                    throw new InvalidDataException();
                }
                // After the name is stored, every interface's configuration file is rewritten with
                // its current IPv4 address, mask and gateway plus the new host name.
                m_NetworkInfo.HostName = value;


                foreach (IonNetInterface nif in m_NetIfList.Values)
                {
                    nif.WriteNetworkConfigFile(nif.IPv4Address, nif.IPv4SubnetMask, nif.IPv4Gateway, value);
                }
            }
        }

        /// <summary>
        /// Its allowed values come from NicSpeedPossibleValues, and NicSpeedAvailable decides
        /// whether the attribute is active.
        /// </summary>
        [Property(
              ComponentAttributeName                     = "#.nicspeed",
              PossibleValues                             = "NicSpeedPossibleValues",
              IsPossibleValuesDynamic                    = true,
              ReadAccess                                 = 0,
              HttpServiceName                            = "system",
              ServiceName                                = "SystemService",
              IsExportable                               = false,
              IsAttributeActiveProperty                  = "NicSpeedAvailable")]
        public String NicSpeed
        {
            get
            {
                // Reads from the contextual interface when there is one, otherwise from
                // networkinterface_1.
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                    return nif.NicSpeed;

                return m_NetIfList["networkinterface_1"].NicSpeed;
            }

            set
            {
                // The value is checked against the same per-interface list that
                // NicSpeedPossibleValues returns. A value not in that list throws
                // InvalidRangeException and nothing changes.
                if (!AttributeValidation.CheckStringPossibleValue(value, NicSpeedPossibleValues))
                {
                    throw new InvalidRangeException();
                }

                // Writes go to the contextual interface when there is one, otherwise to
                // networkinterface_1.
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                {
                    nif.NicSpeed = value;
                    return;
                }

                m_NetIfList["networkinterface_1"].NicSpeed = value;
            }
        }

        /// <summary>
        /// True only for the LYRA, DIPPER, PICOLETTE and ALTUS board types. Every other type
        /// returns false.
        /// </summary>
        public bool NicSpeedAvailable()
        {
            var boardType = BoardInfoWrapper.GetBoardType();
            switch (boardType)
            {
                case BoardInfoBoardType.BOARD_TYPE_LYRA:
                case BoardInfoBoardType.BOARD_TYPE_DIPPER:
                case BoardInfoBoardType.BOARD_TYPE_PICOLETTE:
                case BoardInfoBoardType.BOARD_TYPE_ALTUS:
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Supplies the allowed values for NicSpeed from the contextual interface, or from
        /// networkinterface_1 when there is none.
        /// </summary>
        public String NicSpeedPossibleValues
        {
            get
            {

                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                    return nif.NicSpeedPossibleValues;

                return m_NetIfList["networkinterface_1"].NicSpeedPossibleValues;
            }
        }

        /// <summary>
        /// Read-only and not exportable. Reports the link speed value of the contextual interface,
        /// or of networkinterface_1 when there is none.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.currentnicspeed",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public UInt32 CurrentNicSpeed
        {
            get
            {
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                    return nif.CurrentNicSpeed;

                return m_NetIfList["networkinterface_1"].CurrentNicSpeed;
            }
        }

        /// <summary>
        /// Not exportable. The flag is read from and written to the contextual interface, or
        /// networkinterface_1 when there is none. AddressingType reads this flag.
        /// </summary>
        [Property(
              ComponentAttributeName                     = "#.dhcpv4enabled",
              ReadAccess                                 = 0,
              HttpServiceName                            = "system",
              ServiceName                                = "SystemService",
              IsExportable                               = false)]
        public bool DHCPv4Enabled
        {
            get
            {
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                    return nif.DHCPv4Enabled;

                return m_NetIfList["networkinterface_1"].DHCPv4Enabled;
            }

            set
            {
                // The write goes to exactly one interface and does not change the others.
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                {
                    nif.DHCPv4Enabled = value;
                    return;
                }

                m_NetIfList["networkinterface_1"].DHCPv4Enabled = value;
            }
        }


        /// <summary>
        /// Not exportable. The flag is read from and written to the contextual interface, or
        /// networkinterface_1 when there is none.
        /// </summary>
        [Property(
             ComponentAttributeName                      = "#.dhcpv6enabled",
             ReadAccess                                  = 0,
             HttpServiceName                             = "system",
             ServiceName                                 = "SystemService",
             IsExportable                                = false)]
        public bool DHCPv6Enabled
        {
            get
            {
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                    return nif.DHCPv6Enabled;

                return m_NetIfList["networkinterface_1"].DHCPv6Enabled;
            }

            set
            {
                // The write goes to exactly one interface, using the same interface selection as
                // the getter.
                IonNetInterface nif = GetContextualNetworkInterface();
                if (nif != null)
                {
                    nif.DHCPv6Enabled = value;
                    return;
                }

                m_NetIfList["networkinterface_1"].DHCPv6Enabled = value;
            }
        }
    }
}
