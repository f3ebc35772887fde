/*
 * Holds process-wide settings read from an XML file, from start arguments and from the local
 * board. GetInstance creates the single instance and loads the file. LoadConfigFile walks the
 * document with a forward-only reader and hands each known section element to its Parse method,
 * which reads attributes into fields or reads on to that section's end tag. Board-specific service
 * providers are appended after the file. Start arguments live in a separate locked dictionary and
 * take precedence over the emulator section in the Override properties, where -1 stands for no
 * value.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.Framework.Core
{
    public class ConfigurationSettings : IConfigurationSettings, IDisposable
    {
        #region Constructor /Destructor

        public ConfigurationSettings()
        {
        }

        /// <summary>
        /// Returns the one shared instance, created and loaded from the file on the first call.
        /// </summary>
        public static ConfigurationSettings GetInstance()
        {
            if (m_settings == null)
            {
                m_settings = new ConfigurationSettings();
                m_settings.LoadConfigFile(true);
            }

            return m_settings;
        }

        #endregion Constructor /Destructor

        #region Methods - Public


        /// <summary>
        /// False only when LoadConfigFile found no configuration file; the field starts as true.
        /// </summary>
        public bool IsServerSide
        {
            get
            {
                return m_ServerSide;
            }
        }

        /// <summary>
        /// Attempts to re-load configuration settings from our configuration file.
        /// </summary>
        public void Configure()
        {
            try
            {
                // Both provider collections are cleared first, because the Add calls made while
                // loading throw on a name that is already present.
                m_ServiceProviders.Clear();
                m_ServiceProviderList.Clear();
                this.LoadConfigFile(false);
            }
            catch (Exception e)
            {
                // only allow system related exceptions to go is to tell us we are unable to
                // configure our system.  Don't log this issue as this may cause a circular error.
                // The caller of this method must deal with the exception.
                throw;
            }
        }

        /// <summary>
        /// Loads our server configuration settings
        /// </summary>
        public bool LoadConfigFile(bool reload)
        {
            // The path comes from EnvironmentInfo. A null path or a missing file means client
            // side: ServerSide becomes false and the method returns true before the platform
            // providers are added and before the log line.
            string filePath = EnvironmentInfo.GetConfigurationFilePath();

            try
            {
                if (filePath == null || !File.Exists(filePath))
                {
                    m_ServerSide = false;
                    return true;
                }
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read)) 
                {
                    XmlReader reader = XmlReader.Create(fs);

                    // MoveToContent lands on the root element and the loop's first Read moves past
                    // it, so only descendants are matched by name.
                    reader.MoveToContent();

                    // Section names are compared ignoring case here, while the Parse methods match
                    // inner element names and end tags case-sensitively. Each Parse method
                    // advances the same reader, so the loop resumes wherever it stopped.
                    // ParseNetworking and ParseEmulator read only attributes, so the loop then
                    // goes on into their child elements.
                    while (reader.Read())
                    {
                        XmlNodeType nType = reader.NodeType;
                        if (nType == XmlNodeType.Element)
                        {
                            if (String.Compare(reader.Name, "globalization", true) == 0)
                            {
                                ParseGlobalisation(reader);
                            }
                            else if (String.Compare(reader.Name, "system.diagnostics", true) == 0)
                            {
                                ParseDiagnostics(reader);
                            }
                            else if (String.Compare(reader.Name, "service.providers", true) == 0)
                            {
                                ParseServiceProviders(reader);
                            }
                            else if (String.Compare(reader.Name, "networking", true) == 0)
                            {
                                ParseNetworking(reader);
                            }
                            else if (String.Compare(reader.Name, "emulator", true) == 0)
                            {
                                ParseEmulator(reader);
                            }
							else if (String.Compare(reader.Name, "system", true) == 0)
							{
								ParseSystem(reader);
							}
                        }
                    }
                } 
            }
            
            catch (Exception)
            {
                throw;
            }

			List<string> plateformServiceProviderNames = new List<string>();
			List<string> plateformServiceProviderTypes = new List<string>();
			// Providers that the board type needs are appended after those from the file, and a
			// name already read from the file makes Add throw. The two lists stay parallel, so
			// index i pairs a name with its type.
			PlateformServiceProviders(plateformServiceProviderNames, plateformServiceProviderTypes);
			for (int i = 0; i < plateformServiceProviderNames.Count; i++)
			{
				m_ServiceProviders.Add(plateformServiceProviderNames[i], plateformServiceProviderTypes[i]);
				m_ServiceProviderList.Add(plateformServiceProviderNames[i]);
			}

            // The logger is fetched again after loading, then the file path is logged at debug
            // level.
            m_Logger = IonLogger.GetInstance();
            m_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Loading XML configuration file from : " + filePath);
            return true;
        }

        /// <summary>
        /// Reads up to the globalization end tag. For a culture element, one more Read moves to its
        /// text node, whose value becomes the culture name. The field is set directly, so unlike
        /// the CultureInfo setter, StringTable is not reset here.
        /// </summary>
        private void ParseGlobalisation(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (String.Compare(reader.Name, "culture") == 0)
                    {
                        reader.Read();
                        m_CultureInfo = reader.Value;
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement && String.Compare(reader.Name, "globalization") == 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Name of the file in the database folder that asks for a configuration reset at the next
        /// start (the service manager consumes it).
        /// </summary>
        public string ResetFileName
        {
            get { return "ResetFile.tmp"; }
        }

        /// <summary>
        /// Whether a configuration reset is pending (its reset file exists).
        /// </summary>
        public bool IsResetConfigurationRequested
        {
            // Looked for in the database directory that EnvironmentInfo reports; only the file's
            // existence matters.
            get { return File.Exists(Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, ResetFileName)); }
        }

        /// <summary>
        /// Reads the start arguments: each "-name" is followed by its value, or stands alone as a
        /// flag (stored with an empty value). A later argument of the same name wins.
        /// </summary>
        public void ParseGlobalArguments(string[] args)
        {
            // Null arguments store nothing.
            if (args == null)
            {
                return;
            }

            for (int i = 0; i < args.Length; i++)
            {
                // Tokens that neither start with '-' nor were taken as a value are skipped.
                if (!args[i].StartsWith("-"))
                {
                    continue;
                }

                // Stored with the leading dash. "-sr 123" stores "-sr" with "123", while "-dev
                // -gps" stores both with empty values because the token after "-dev" starts with
                // '-'.
                string name = args[i];
                string value = string.Empty;
                // A value cannot begin with '-', so a negative number is taken as another argument
                // name.
                if (i + 1 < args.Length && !args[i + 1].StartsWith("-"))
                {
                    value = args[++i];
                }
                SetGlobalArgument(name, value);
            }
        }

        /// <summary>
        /// Returns the value given to a start argument ("-id"), an empty string for a flag without
        /// value, or null when the argument was not given.
        /// </summary>
        public string GetGlobalArguments(string name)
        {
            // Locks the dictionary itself, the same object SetGlobalArgument locks. Names are
            // case-sensitive, so "-DEV" does not turn on dev mode.
            lock (m_GlobalArguments)
            {
                string value;
                return m_GlobalArguments.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>
        /// Sets or replaces a start argument, as if it had been given on the command line.
        /// </summary>
        public void SetGlobalArgument(string name, string value)
        {
            lock (m_GlobalArguments)
            {
                m_GlobalArguments[name] = value;
            }
        }

        /// <summary>
        /// Start with "-dev": development mode.
        /// </summary>
        public bool IsDevMode
        {
            // A flag counts as given even with an empty value; only null means absent.
            get { return GetGlobalArguments("-dev") != null; }
        }

        /// <summary>
        /// Start with "-cert": certification mode.
        /// </summary>
        public bool IsCertMode
        {
            get { return GetGlobalArguments("-cert") != null; }
        }

        /// <summary>
        /// Start with "-gps": positions come from the GPS emulator.
        /// </summary>
        public bool IsGpsEmulator
        {
            get { return GetGlobalArguments("-gps") != null; }
        }

        /// <summary>
        /// Start with "-wcf": the discovery protocol uses WCF.
        /// </summary>
        public bool UseWcf
        {
            get { return GetGlobalArguments("-wcf") != null; }
        }

        /// <summary>
        /// "-sr" argument, else null (the board's serial number is used).
        /// </summary>
        public string OverrideSerialNumber
        {
            get { return GetGlobalArguments("-sr"); }
        }

        /// <summary>
        /// "-mac" argument, else the emulator's mac attribute.
        /// </summary>
        public string OverrideMacAddress
        {
            // The emulator's mac attribute name doubles as the argument name, so "-mac" is looked
            // up. The fallback is string.Empty unless an emulator element set it, and it is null
            // if that element lacked the attribute.
            get { return GetGlobalArguments("-" + EmulatorAttribute) ?? m_EmulatorMacAddress; }
        }

        /// <summary>
        /// "-wls.mac" argument, else the emulator's wls.mac attribute.
        /// </summary>
        public string OverrideWlsMacAddress
        {
            get { return GetGlobalArguments("-" + EmulatorWlsMacAttribute) ?? m_EmulatorWlsMacAddress; }
        }

        /// <summary>
        /// "-http" argument, else the emulator's http attribute, else -1 (no override).
        /// </summary>
        public int OverrideWebServerPort
        {
            get { return GetPortArgument(EmulatorWebServerPortAttribute, m_EmulatorWebServerPort); }
        }

        /// <summary>
        /// "-http.internal" argument (port of the web server's internal channel), else -1 (no override).
        /// </summary>
        public int OverrideInternalWebServerPort
        {
            // No emulator attribute backs this port, so the fallback is -1 directly.
            get { return GetPortArgument("http.internal", -1); }
        }

        /// <summary>
        /// "-rtsp" argument, else the emulator's rtsp attribute, else -1 (no override).
        /// </summary>
        public int OverrideRTSPServerPort
        {
            get { return GetPortArgument(EmulatorRTSPServerPortAttribute, m_EmulatorRTSPServerPort); }
        }

        /// <summary>
        /// "-ssl" argument, else the emulator's ssl attribute, else -1 (no override).
        /// </summary>
        public int OverrideSSLServerPort
        {
            get { return GetPortArgument(EmulatorSSLServerPortAttribute, m_EmulatorSSLServerPort); }
        }

        /// <summary>
        /// "-console" argument, else the emulator's console attribute, else -1 (no override).
        /// </summary>
        public int OverrideConsoleServerPort
        {
            get { return GetPortArgument(EmulatorConsoleServerPortAttribute, m_EmulatorConsoleServerPort); }
        }

        /// <summary>
        /// "-serial.port" argument, else the emulator's serial.port attribute, else -1 (no override).
        /// </summary>
        public int OverrideSerialPortPort
        {
            get { return GetPortArgument(EmulatorSerialPortPortAttribute, m_EmulatorSerialPortPort); }
        }

        /// <summary>
        /// "-overlay" argument, else the emulator's overlay attribute, else -1 (no override).
        /// </summary>
        public int OverrideOverlayPort
        {
            get { return GetPortArgument(EmulatorOverlayPortAttribute, m_EmulatorOverlayPort); }
        }

        /// <summary>
        /// An argument given with an empty value falls back to the emulator port just as an absent
        /// one does, and a non-numeric value throws from Convert.ToInt32. For example, "-http 8080"
        /// gives 8080, while no -http and no emulator section gives -1.
        /// </summary>
        private int GetPortArgument(string attribute, int emulatorPort)
        {
            string value = GetGlobalArguments("-" + attribute);
            return string.IsNullOrEmpty(value) ? emulatorPort : Convert.ToInt32(value);
        }

        /// <summary>
        /// True only after an emulator element was parsed.
        /// </summary>
        public bool IsEmulator
        {
            get
            {
                return m_IsEmulator;
            }
        }

        public string EmulatorMacAddress
        {
            get
            {
                return m_EmulatorMacAddress;
            }
        }

        public int EmulatorWebServerPort
        {
            get 
            {
                return m_EmulatorWebServerPort;
            }
        }

        public int EmulatorRTSPServerPort
        {
            get
            {
                return m_EmulatorRTSPServerPort;
            }
        }

        public int EmulatorSSLServerPort
        {
            get
            {
                return m_EmulatorSSLServerPort;
            }
        }

        /// <summary>
        /// The FTP port has no start-argument override.
        /// </summary>
        public int EmulatorFTPServerPort
        {
            get
            {
                return m_EmulatorFTPServerPort;
            }
        }

        public int EmulatorConsoleServerPort
        {
            get
            {
                return m_EmulatorConsoleServerPort;
            }
        }

        public int EmulatorSerialPortPort
        {
            get 
            {
                return m_EmulatorSerialPortPort;
            }
        }

        public bool ApplyNetworking
        {
            get
            {
                return m_ApplyNetworking;
            }
        }

        public int MaxThreadsPooled
        {
            get
            {
                return m_MaxThreadsPooled;
            }
        }

        public string CultureInfo
        {
            get
            {
                return m_CultureInfo;
            }
            // Null or an unknown culture name makes the CultureInfo constructor throw, after the
            // field has been assigned.
            set
            {
                m_CultureInfo = value;
                StringTable.Reset(new System.Globalization.CultureInfo(value));
            }
        }

        public string IccNetworkRange
        {
            get
            {
                return m_IccNetworkRange;
            }
            set
            {
                m_IccNetworkRange = value;
            }
        }

        public string NetworkInterface
        {
            get
            {
                return m_NetworkInterface;
            }
        }

        /// <summary>
        /// Each access returns a fresh enumerator over the provider names in load order: the file's
        /// providers first, then the platform ones. MoveNext must be called before Current.
        /// </summary>
        public List<string>.Enumerator ServiceProviders
        {
            get
            {
                return m_ServiceProviderList.GetEnumerator();
            }
        }

        public TraceLevel TraceConsoleLevel
        {
            get
            {
                return m_TraceConsoleLevel;
            }
        }

        public TraceLevel TraceVolatileLevel
        {
            get
            {
                return m_TraceVolatileLevel;
            }
        }

        public TraceLevel TraceSystemLevel
        {
            get
            {
                return m_TraceSystemLevel;
            }
        }

        public TraceLevel TraceUserAccessLevel
        {
            get
            {
                return m_TraceUserAccessLevel;
            }
        }

        public TraceLevel TraceBootupLevel
        {
            get
            {
                return m_TraceBootupLevel;
            }
        }

        public TraceLevel TraceInternalLevel
        {
            get
            {
                return m_TraceInternalLevel;
            }
        }

        public TraceModule TraceModuleMask
        {
            get
            {
                return m_TraceModuleMask;
            }
        }

        public int VolatileMaximumLogItems
        {
            get
            {
                return m_VolatileMaximumLogItems;
            }
        }

        public int SystemMaximumLogItems
        {
            get
            {
                return m_SystemMaximumLogItems;
            }
        }

        /// <summary>
        /// Returns null for an unlisted name. A listed provider whose element had no type attribute
        /// also maps to null.
        /// </summary>
        public string GetServiceProviderType(string name)
        {
            if (m_ServiceProviders.ContainsKey(name))
            {
                return m_ServiceProviders[name];
            }
            else
            {
                return null;
            }
        }

        public DateTime Started
        {
            get
            {
                return m_Started;
            }
        }

		public string PlateformConfigurationApplication 
		{
			get
			{
				return m_PlateformConfigurationApplication;
			}
			set
			{
				// Null or empty resets the default application name instead of storing the given
				// value.
				if(string.IsNullOrEmpty(value))
				{
					m_PlateformConfigurationApplication = "SilverIon.xap";	
					return;
				}
				m_PlateformConfigurationApplication = value;
			}
		}

		/// <summary>
		/// True when the local board reports exactly the given board type.
		/// </summary>
		public bool Plateform(BoardInfoBoardType boardType)
		{
			if(BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL) == boardType)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds matching name and type pairs at the same index of the two lists, which
		/// LoadConfigFile relies on.
		/// </summary>
		public void PlateformServiceProviders(List<string> names, List<string> types)
		{
			if(Plateform(BoardInfoBoardType.BOARDINFO_BOARDID_CR20))
			{
				names.Add("PelreriaServicesProviders");
				types.Add("Pelreria.Services.System.ServiceProvider, Pelreria.Services.System");
			}
		}
  
        /// <summary>
        /// True when the local board, the product and the OEM are all the given ones.
        /// </summary>
        public bool IsPlatform(BoardInfoBoardType boardType, BoardInfoProductId productId, BoardInfoOemId oemId)
        {
            // Checks the board, then the product id, then the OEM id, stopping at the first
            // mismatch.
            return Plateform(boardType) && BoardInfoWrapper.GetProductId() == productId && BoardInfoWrapper.GetOemId() == oemId;
        }

        /// <summary>
        /// A provider the settings file does not list is optional: its absence stops nothing.
        /// </summary>
        public bool IsServiceProviderOptional(string name)
        {
            // Also true for a listed provider whose type attribute was missing, since both cases
            // give null.
            return GetServiceProviderType(name) == null;
        }

        public bool ServiceManagementEnabled
        {
            get { return true; }
        }

        public TraceLevel TraceUserInterfaceLevel
        {
            get { return m_TraceUserInterfaceLevel; }
        }

        public int UserInterfaceMaximumLength
        {
            get { return m_UserInterfaceMaximumLength; }
        }

        /// <summary>
        /// Version of the firmware image, as the board reports it.
        /// </summary>
        public string ImageVersion
        {
            get { return BoardInfoWrapper.GetFirmwareVersion().ToString(); }
        }

        /// <summary>
        /// No other VMS or access control product is configured here: all null.
        /// </summary>
        public string VMSCompany { get { return null; } }
        public string VMSProduct { get { return null; } }
        public string VMSProductExtension { get { return null; } }
        public string VMSVersion { get { return null; } }
        public string VMSVersionExtension { get { return null; } }
        public string AccessControlCompany { get { return null; } }
        public string AccessControlProduct { get { return null; } }
        public string AccessControlProductExtension { get { return null; } }
        public string AccessControlVersion { get { return null; } }
        public string AccessControlVersionExtension { get { return null; } }

        public PackagesLocation PackagesLocation
        {
            get { return PackagesLocation.production; }
        }

        public bool PlatformConfigurationWizardMode
        {
            get { return m_PlatformConfigurationWizardMode; }
            set { m_PlatformConfigurationWizardMode = value; }
        }

        /// <summary>
        /// Product name reported by the board.
        /// </summary>
        public string ProductName
        {
            get
            {
                // The wrapper fills the string passed by ref, and its ToString gives the name.
                BoardInfoString name = new BoardInfoString();
                BoardInfoWrapper.GetProductName(ref name);
                return name.ToString();
            }
        }

        public double InstallationFactor
        {
            get { return 1.0; }
        }

        public bool ShellWatchdogEnabled
        {
            get { return m_ShellWatchdogEnabled; }
            set { m_ShellWatchdogEnabled = value; }
        }

        public double ShellWatchdogWarningThresholdLevel
        {
            get { return m_ShellWatchdogWarningThresholdLevel; }
            set { m_ShellWatchdogWarningThresholdLevel = value; }
        }

        public double ShellWatchdogCriticalThresholdLevel
        {
            get { return m_ShellWatchdogCriticalThresholdLevel; }
            set { m_ShellWatchdogCriticalThresholdLevel = value; }
        }

        /// <summary>
        /// Dispose of the resources used by this ConfigurationSettings.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Dispose of the resources used by this ConfigurationSettings.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag, so repeated calls do nothing more; no resources are released.
            if (!m_Disposed)
            {
                m_Disposed = true;
            }
        }
        
        #endregion Methods - Public

        #region Methods - Private
        const string LogModuleMaskAttribute = "log.module.mask";
        const string DestinationAttribute = "destination";
        const string LevelAttribute = "level";
        const string MaximumAttribute = "maximum";
        const string NameAttribute = "name";
        const string TypeAttribute = "type";

        /// <summary>
        /// Reads the hex module mask from the section element's own attribute before moving on, so
        /// "1F" gives 31. A missing attribute makes Int32.Parse throw.
        /// </summary>
        private void ParseDiagnostics(XmlReader reader)
        {
            // Uses the logger from the field initializer, which runs before any parsing.
            m_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Configuring basic logging");

            m_TraceModuleMask = (TraceModule)Int32.Parse(reader.GetAttribute(LogModuleMaskAttribute), NumberStyles.HexNumber);

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (String.Compare(reader.Name, "logger") == 0)
                    {
                        // The destination is matched case-sensitively, and an unknown or missing
                        // destination is ignored. Level names are parsed ignoring case, so "debug"
                        // gives TraceLevel.Debug.
                        string destination = reader.GetAttribute(DestinationAttribute);                        
                        
                        switch (destination)
                        {
                            case "Console":
                                 m_TraceConsoleLevel = (TraceLevel) Enum.Parse(typeof(TraceLevel), reader.GetAttribute(LevelAttribute), true);
                                break;
                            case "Volatile":
                                m_TraceVolatileLevel = (TraceLevel) Enum.Parse(typeof(TraceLevel), reader.GetAttribute(LevelAttribute), true);
                                // A missing maximum gives 0, since Convert.ToInt32 of null returns
                                // 0.
                                m_VolatileMaximumLogItems = Convert.ToInt32(reader.GetAttribute(MaximumAttribute));
                                break;
                            case "System":
                                m_TraceSystemLevel = (TraceLevel) Enum.Parse(typeof(TraceLevel), reader.GetAttribute(LevelAttribute), true);
                                m_SystemMaximumLogItems = Convert.ToInt32(reader.GetAttribute(MaximumAttribute));
                                break;
                            case "UserAccess":
                                m_TraceUserAccessLevel = (TraceLevel) Enum.Parse(typeof(TraceLevel), reader.GetAttribute(LevelAttribute), true);
                                break;
                            case "Bootup":
                                 m_TraceBootupLevel = (TraceLevel) Enum.Parse(typeof(TraceLevel), reader.GetAttribute(LevelAttribute), true);
                                break;
                            case "Internal":
                                m_TraceInternalLevel = (TraceLevel) Enum.Parse(typeof(TraceLevel), reader.GetAttribute(LevelAttribute), true);
                                break;
                        }
                    }
                    else if (String.Compare(reader.Name, "statistic") == 0)
                    {
                        // Only an attribute that parses as true turns console statistics on; false
                        // or missing leaves StatisticManager as it was.
                        bool log = false;
                        bool.TryParse(reader.GetAttribute("log.console"), out log);
                        if (log)
                        {
                            StatisticManager.GetInstance().LogToConsole = true;
                        }
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement && String.Compare(reader.Name, "system.diagnostics") == 0)
                {
                    return;
                }
            }
        }

        private void ParseServiceProviders(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (String.Compare(reader.Name, "service.provider") == 0)
                    {
                        // A repeated provider name throws from Add. The list keeps the file order,
                        // so providers can be iterated by index.
                        string name = reader.GetAttribute(NameAttribute);
                        m_ServiceProviders.Add(name, reader.GetAttribute(TypeAttribute));
                        m_ServiceProviderList.Add(name); // indexed array to save iteration time during service load
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement && String.Compare(reader.Name, "service.providers") == 0)
                {
                    return;
                }
            }
        }

        const string ApplyAttribute = "apply";
        const string IccNetworkRangeAttribute = "icc.network.range";
        const string NetworkInterfaceAttribute = "network.interface";
        private void ParseNetworking(XmlReader reader)
        {
            // A missing apply attribute gives false, not the field's default of true, because
            // Convert.ToBoolean of null returns false.
            m_ApplyNetworking = Convert.ToBoolean(reader.GetAttribute(ApplyAttribute));
            m_IccNetworkRange = reader.GetAttribute(IccNetworkRangeAttribute);

            // The network interface keeps its earlier value when the attribute is absent, unlike
            // the ICC range, which becomes null.
            if (reader.GetAttribute(NetworkInterfaceAttribute) != null)
            {
                m_NetworkInterface = reader.GetAttribute(NetworkInterfaceAttribute);
            }
        }

        const string EmulatorAttribute = "mac";
        const string EmulatorWebServerPortAttribute = "http";
        const string EmulatorRTSPServerPortAttribute = "rtsp";
        const string EmulatorSSLServerPortAttribute = "ssl";
        const string EmulatorConsoleServerPortAttribute = "console";
        const string EmulatorFTPServerPortAttribute = "ftp";
        const string EmulatorSerialPortPortAttribute = "serial.port";
        const string EmulatorWlsMacAttribute = "wls.mac";
        const string EmulatorOverlayPortAttribute = "overlay";
        private void ParseEmulator(XmlReader reader)
        {
            // Any emulator element turns emulator mode on. Missing port attributes give 0 rather
            // than -1, because Convert.ToInt32 of null returns 0, and missing mac attributes give
            // null.
            m_IsEmulator = true;
            m_EmulatorMacAddress = reader.GetAttribute(EmulatorAttribute);
            m_EmulatorWebServerPort = Convert.ToInt32(reader.GetAttribute(EmulatorWebServerPortAttribute));
            m_EmulatorRTSPServerPort = Convert.ToInt32(reader.GetAttribute(EmulatorRTSPServerPortAttribute));
            m_EmulatorSSLServerPort = Convert.ToInt32(reader.GetAttribute(EmulatorSSLServerPortAttribute));
            m_EmulatorFTPServerPort = Convert.ToInt32(reader.GetAttribute(EmulatorFTPServerPortAttribute));
            m_EmulatorConsoleServerPort = Convert.ToInt32(reader.GetAttribute(EmulatorConsoleServerPortAttribute));
            m_EmulatorSerialPortPort = Convert.ToInt32(reader.GetAttribute(EmulatorSerialPortPortAttribute));
            m_EmulatorWlsMacAddress = reader.GetAttribute(EmulatorWlsMacAttribute);
            m_EmulatorOverlayPort = Convert.ToInt32(reader.GetAttribute(EmulatorOverlayPortAttribute));
        }

		/// <summary>
		/// Reads only the first threadpool element and returns at once, before the system end tag.
		/// A missing max.threads.pooled attribute sets 0.
		/// </summary>
		private void ParseSystem(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (String.Compare(reader.Name, "threadpool") == 0)
                    {
                        m_MaxThreadsPooled = Convert.ToInt32(reader.GetAttribute("max.threads.pooled"));

                        return;
                    }
				}
				else if (reader.NodeType == XmlNodeType.EndElement && String.Compare(reader.Name, "system") == 0)
				{
					return;
				}
			}
		}

		#endregion Methods - Private

        #region Fields - Private
        /// <summary>
        /// The single instance that GetInstance keeps.
        /// </summary>
        static ConfigurationSettings m_settings;

        private string m_CultureInfo;
        private string m_IccNetworkRange;
        private string m_NetworkInterface;

        /// <summary>
        /// Maps provider names to type strings, while the list beside it keeps the names in load
        /// order for iteration.
        /// </summary>
        private Dictionary<string, string> m_ServiceProviders = new Dictionary<string, string>();
        private List<string> m_ServiceProviderList = new List<string>();

        private bool m_ApplyNetworking = true;

        /// <summary>
        /// Set in UTC when the instance is created.
        /// </summary>
        private DateTime m_Started = DateTime.UtcNow;

        private TraceLevel m_TraceConsoleLevel = TraceLevel.Info;
        private TraceLevel m_TraceVolatileLevel = TraceLevel.Info;
        private TraceLevel m_TraceSystemLevel = TraceLevel.Error;
        private TraceLevel m_TraceUserAccessLevel;
        private TraceLevel m_TraceBootupLevel = TraceLevel.Verbose;
        private TraceLevel m_TraceInternalLevel;
        private TraceModule m_TraceModuleMask = TraceModule.All;
        private int m_VolatileMaximumLogItems = Constants.MaxVolatileLogQueueLength;
        private int m_SystemMaximumLogItems = 5000;
        private int m_MaxThreadsPooled = 100;

        private bool m_IsEmulator;
        // -1: no override (the ports stored by each service are used).
        private int m_EmulatorWebServerPort = -1;
        private int m_EmulatorRTSPServerPort = -1;
        private int m_EmulatorSSLServerPort = -1;
        private int m_EmulatorFTPServerPort = -1;
        private int m_EmulatorConsoleServerPort = -1;
        private int m_EmulatorSerialPortPort = -1;
        private int m_EmulatorOverlayPort = -1;
        private string m_EmulatorMacAddress = string.Empty;
        private string m_EmulatorWlsMacAddress = string.Empty;

        /// <summary>
        /// Start arguments keyed with their leading dash; the dictionary is also the lock object
        /// for its own access.
        /// </summary>
        private Dictionary<string, string> m_GlobalArguments = new Dictionary<string, string>();

        private TraceLevel m_TraceUserInterfaceLevel = TraceLevel.Info;
        private int m_UserInterfaceMaximumLength = 500;
        private bool m_PlatformConfigurationWizardMode;
        private bool m_ShellWatchdogEnabled = true;
        private double m_ShellWatchdogWarningThresholdLevel = 80;
        private double m_ShellWatchdogCriticalThresholdLevel = 90;

        private bool m_Disposed;

        /// <summary>
        /// Fetched at construction so that ParseDiagnostics can log before LoadConfigFile fetches
        /// it again.
        /// </summary>
        private ILogger m_Logger = IonLogger.GetInstance();

        private bool m_ServerSide = true;

		private string m_PlateformConfigurationApplication = "SilverIon.xap";
		#endregion Fields - Private
	}
}
