using System;
using System.Linq;
using System.Text;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.PerceptServices.QrCodeHelper
{
    /// <summary>
    /// Used by the <see cref="QrCodeService"/> to parse AlteTix QR Codes
    /// </summary>
    public class AltetixQrCodeParser : IQrCodeParser
    {
        private readonly ILogger m_Logger;
        private readonly IServiceManager m_ServiceManager;
        private ISystemService m_SystemService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger">The service logger</param>
        /// <param name="serviceManager">The service manager</param>
        public AltetixQrCodeParser(ILogger logger, IServiceManager serviceManager)
        {
            m_Logger = logger;
            m_ServiceManager = serviceManager;
        }

        /// <summary>
        /// Parses an AlteTix QR Code
        /// </summary>
        /// <param name="data">The data from the QR Code previously read</param>
        /// <param name="config">The configuration parsed in the QR Code</param>
        /// <returns>True if successful</returns>
        public virtual bool ParseQrCode(byte[] data, out IQrCodeConfiguration config)
        {
            // This initial instance is only returned when the content is empty; every handler
            // attempt below gets a fresh one.
            AltetixQrCodeConfiguration qrConfig = new AltetixQrCodeConfiguration();

            // convert data array into string
            string content = Encoding.ASCII.GetString(data);
            // Bytes are decoded as ASCII, so any byte above 127 becomes '?' and is then rejected
            // by the line parsers rather than here.
            if (string.IsNullOrEmpty(content))
            {
                config = qrConfig;
                return false;
            }

            // Order matters: the first handler that succeeds wins, so a code accepted by the
            // initial config parser is never tried as a network or wearer code.
            var handlers = new[]
            {
                new { Name = "Initial config", Parse = (ParseQrCodeHandler)ParseInitialConfigQrCode },
                new { Name = "WearerId config", Parse = (ParseQrCodeHandler)ParseWearerIdQrCode },
                new { Name = "Network config", Parse = (ParseQrCodeHandler)ParseNetworkQrCode }
            };

            var bSucceeded = false;
            foreach (var handler in handlers)
            {
                // A fresh config per attempt keeps fields set by a failed handler from leaking
                // into the next one.
                qrConfig = new AltetixQrCodeConfiguration();
                bSucceeded = handler.Parse(content, ref qrConfig);
                if (bSucceeded)
                {
                    break;
                }

                m_Logger.Log(TraceModule.PERCEPT, TraceLevel.Verbose, string.Format("ParseQrCode {0} failed because: {1}", handler.Name, qrConfig.ErrorCode));

                // we found a qr code but the wifi credentials are invalid
                if (qrConfig.ErrorCode == QrCodeErrors.InvalidWifiPassword)
                {
                    break;
                }
            }

            // qr code was none of the known kinds, return error
            if (!bSucceeded && qrConfig.ErrorCode != QrCodeErrors.InvalidWifiPassword)
            {
                qrConfig = new AltetixQrCodeConfiguration { QrCodeType = QrCodeType.Unknown };
                m_Logger.Log(TraceModule.PERCEPT, TraceLevel.Info, "ParseQrCode doesn't know what kind of code to scan");
            }

            config = qrConfig;

            return bSucceeded;
        }

        /// <summary>
        /// Parses the language of the config QR Code
        /// </summary>
        /// <param name="content">The content of the line to parse</param>
        /// <param name="config">The read configuration to fill</param>
        /// <param name="possibleLanguage">Possible languages for the lines</param>
        /// <exception cref="FormatException">Raised when the QR Code is malformed</exception>
        private static void ParseLanguageLine(string content, ref AltetixQrCodeConfiguration config, string[] possibleLanguage)
        {
            ParseLanguage(content, ref config.Language, possibleLanguage, ref config.ErrorCode, QrCodeErrors.InvalidLanguage);
        }

        /// <summary>
        /// Parses the language of the wearer QR Code
        /// </summary>
        /// <param name="content">The content of the line to parse</param>
        /// <param name="config">The read configuration to fill</param>
        /// <param name="possibleLanguage">Possible languages for the lines</param>
        /// <exception cref="FormatException">Raised when the QR Code is malformed</exception>
        private static void ParseWearerLanguageLine(string content, ref AltetixQrCodeConfiguration config, string[] possibleLanguage)
        {
            ParseLanguage(content, ref config.WearerLanguage, possibleLanguage, ref config.ErrorCode, QrCodeErrors.InvalidWearerLanguage);
        }

        /// <summary>
        /// Parses the language
        /// </summary>
        /// <param name="content">The content of the line to parse</param>
        /// <param name="languageOut">The language config</param>
        /// <param name="possibleLanguage">Possible languages for the lines</param>
        /// <param name="errorConfig">Error code configuration</param>
        /// <param name="errorCode">Error code</param>
        /// <exception cref="FormatException">Raised when the QR Code is malformed</exception>
        private static void ParseLanguage(string content, ref string languageOut, string[] possibleLanguage, ref QrCodeErrors errorConfig, QrCodeErrors errorCode)
        {
            // Exact, case-sensitive match, so "EN" or " en" is rejected.
            if (possibleLanguage.Contains(content))
            {
                languageOut = content;
                return;
            }

            // The error code is set before the throw so the caller's catch can report why the code
            // was rejected.
            errorConfig = errorCode;
            throw new FormatException("Bad language");
        }

        /// <summary>
        /// Parses the wearer ID on the config QR Code
        /// </summary>
        /// <param name="content">The content of the line to parse</param>
        /// <param name="config">The read configuration to fill</param>
        private static void ParseWearerIdLine(string content, ref AltetixQrCodeConfiguration config)
        {
            try
            {
                // Invalid Base64 throws FormatException; the error is recorded and the exception
                // rethrown to abort the whole code.
                config.WearerId = Encoding.UTF8.GetString(Convert.FromBase64String(content));
            }
            catch
            {
                config.ErrorCode = QrCodeErrors.InvalidCurrentWearerId;
                throw;
            }
        }

        /// <summary>
        /// Parses the network SSID and passkey on the config QR Code
        /// </summary>
        /// <param name="line">The content of the line to parse</param>
        /// <param name="config">The read configuration to fill</param>
        /// <exception cref="FormatException">Raised when the QR Code is malformed</exception>
        private static void ParseNetworkQrCodeLine(string line, ref AltetixQrCodeConfiguration config)
        {
            // Expects exactly "ssid/passkey", both Base64; since the Base64 alphabet contains '/',
            // the separator is the only '/' that leaves both parts whole Base64 blocks.
            string[] split = SplitBase64Pair(line);
            if (split.Length != 2)
            {
                config.ErrorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw new FormatException("Bad Wifi and Passkey formatting in QR Code");
            }

            // convert ssid and passkey from base64
            try
            {
                config.WifiSsid = Encoding.UTF8.GetString(Convert.FromBase64String(split[0]));
                config.WifiPasskey = Encoding.UTF8.GetString(Convert.FromBase64String(split[1]));
            }
            catch
            {
                config.ErrorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw;
            }
            
            if(!IonNetInterface.IsValidWiFiSsid(config.WifiSsid))
            {
                config.ErrorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw new FormatException("Invalid WiFi SSID");
            }

            // The only path that sets InvalidWifiPassword, which ParseQrCode treats as a
            // recognised code and stops on.
            if (!IonNetInterface.IsValidWpaPersonalCredential(config.WifiPasskey))
            {
                config.ErrorCode = QrCodeErrors.InvalidWifiPassword;
                throw new FormatException("Invalid WiFi password");
            }
        }

        /// <summary>
        /// Splits "first/second" where both parts are Base64 and may contain '/'
        /// </summary>
        /// <param name="line">The content of the line to split</param>
        /// <returns>The two parts, or the plain split when no single separator fits</returns>
        private static string[] SplitBase64Pair(string line)
        {
            string[] plain = line.Split('/');
            if (plain.Length == 2)
                return plain;

            string[] found = null;
            for (int i = line.IndexOf('/'); i >= 0; i = line.IndexOf('/', i + 1))
            {
                string first = line.Substring(0, i);
                string second = line.Substring(i + 1);
                if (first.Length % 4 != 0 || second.Length % 4 != 0)
                    continue;
                // Padding closes a Base64 block, so a part with '=' before its end is not whole.
                if (first.TrimEnd('=').Contains("=") || second.TrimEnd('=').Contains("="))
                    continue;
                if (found != null)
                    return plain;
                found = new[] { first, second };
            }

            return found ?? plain;
        }

        /// <summary>
        /// Parses the APN values on the config QR Code
        /// </summary>
        /// <param name="line">The content of the line to parse</param>
        /// <param name="config">The read configuration to fill</param>
        /// <exception cref="FormatException">Raised when the QR Code is malformed</exception>
        private void ParseApnQrCodeLine(string line, ref AltetixQrCodeConfiguration config)
        {
            // Fields are name|apn|mcc|mnc with optional username and password, so 4 to 6 parts.
            string[] apnConfig = line.Split('|');
            if (apnConfig.Length > 6 || apnConfig.Length < 4)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("Array size invalid");
            }

            // Name
            if (apnConfig[0].Length > 32 || apnConfig[0].Length == 0)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("Name size invalid");
            }

            // APN name
            if (apnConfig[1].Length > 32 || apnConfig[1].Length == 0)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("APN Name size invalid");
            }

            // MCC
            if (short.Parse(apnConfig[2]) < 1 || short.Parse(apnConfig[2]) > 999)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("MCC value invalid");
            }

            // MNC
            if (short.Parse(apnConfig[3]) < 0 || short.Parse(apnConfig[3]) > 999)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("MNC value invalid");
            }

            // Convert username from Base64
            if (apnConfig.Length > 4)
            {
                try
                {
                    apnConfig[4] = Encoding.UTF8.GetString(Convert.FromBase64String(apnConfig[4]));
                }
                catch
                {
                    config.ErrorCode = QrCodeErrors.InvalidAddApn;
                    throw;
                }
            }

            // Convert password from Base64
            if (apnConfig.Length > 5)
            {
                try
                {
                    apnConfig[5] = Encoding.UTF8.GetString(Convert.FromBase64String(apnConfig[5]));
                }
                catch
                {
                    config.ErrorCode = QrCodeErrors.InvalidAddApn;
                    throw;
                }
            }

            try
            {
                // The system service is resolved lazily and cached for later calls.
                if (m_SystemService == null)
                    m_SystemService = m_ServiceManager.GetService("SystemService") as ISystemService;

                // A null or empty module name means the MCC/MNC pair is not known to any SIM
                // module, so the APN is rejected.
                config.AddApnModule = m_SystemService.GetSimCardModule(short.Parse(apnConfig[2]), apnConfig[3]);

                if (config.AddApnModule == "" || config.AddApnModule == null)
                    throw new FormatException("bad MCC/MNC");
            }
            catch
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw;
            }

            config.AddApn = apnConfig;
        }

        /// <summary>
        /// Parses an initial configuration config QR Code.
        /// </summary>
        /// <param name="content">Parsed data from the QR Code.</param>
        /// <param name="config">The structure to populate with configuration from the QR Code.</param>
        /// <returns>True if the code is an initial configuration config QR Code.</returns>
        /// <returns>Returns false if there was an error</returns>
        private bool ParseInitialConfigQrCode(string content, ref AltetixQrCodeConfiguration config)
        {
            bool success = false;

            // Assume success at the beginning
            config.ErrorCode = QrCodeErrors.Success;

            try
            {
                // Lines are separated by end of carriage (newline)
                string[] lines = content.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);

                foreach (string line in lines)
                {
                    // Position of the equal sign or -1
                    int n = line.IndexOf('=');
                    if (n >= 0)
                    {
                        // Parameter index (in hexadecimal)
                        string paramIndex = line.Substring(0, n);

                        // Content after the equal sign
                        string contentLine = line.Substring(n + 1);

                        // Parse the parameter value and switch according to its type
                        int p = Convert.ToInt32(paramIndex, 16);
                        switch ((QrCodeParams)p)
                        {
                        case QrCodeParams.OemId:
                        {
                            // Should not have been injected in the qr code
                            continue;
                        }

                        case QrCodeParams.WifiFallback:
                        {
                            // Ignore
                            continue;
                        }

                        case QrCodeParams.AdminPassword:
                        {
                            // Parse the password
                            try
                            {
                                config.AdminPassword = Encoding.UTF8.GetString(Convert.FromBase64String(contentLine));
                            }
                            catch
                            {
                                config.ErrorCode = QrCodeErrors.InvalidAdminPassword;
                                throw;
                            }
                        }
                        break;

                        case QrCodeParams.Language:
                        {
                            // Parse the language
                            string[] possibleLanguage = {"fr", "en", "es"};
                            ParseLanguageLine(contentLine, ref config, possibleLanguage);
                        }
                        break;

                        case QrCodeParams.WifiSsidAndPasskey:
                        {
                            // Parse the network
                            ParseNetworkQrCodeLine(contentLine, ref config);
                        }
                        break;

                        case QrCodeParams.CloudProvider:
                        {
                            QrCodeCloudProviders provider;
                            switch (contentLine)
                            {
                            case "0":
                            {
                                provider = QrCodeCloudProviders.None;
                            }
                            break;
                            case "1":
                            {
                                provider = QrCodeCloudProviders.Altetix;
                            }
                            break;
                            case "2":
                            {
                                provider = QrCodeCloudProviders.TalraNex;
                            }
                            break;
                            case "3":
                            {
                                provider = QrCodeCloudProviders.OmniCloud;
                            }
                            break;
                            default:
                                {
                                config.ErrorCode = QrCodeErrors.InvalidCloudProvider;
                                throw new FormatException("Invalid Cloud Provider");
                            }}
                            config.CloudProvider = provider;
                            break;
                        }

                        case QrCodeParams.SilentMode:
                        {
                            switch (contentLine)
                            {
                                case "0":
                                    {
                                        config.SilentMode = false;
                                    }
                                    break;
                                case "1":
                                    {
                                        config.SilentMode = true;
                                    }
                                    break;
                                default:
                                    {
                                        config.ErrorCode = QrCodeErrors.InvalidSilentMode;
                                        throw new FormatException("Invalid Silent Mode");
                                    }
                            }
                            break;
                        }


                        case QrCodeParams.WearerIdRequired:
                        {
                            switch (contentLine)
                            {
                                case "0":
                                    {
                                        config.WearerIdRequired = false;
                                    }
                                    break;
                                case "1":
                                    {
                                        config.WearerIdRequired = true;
                                    }
                                    break;
                                default:
                                    {
                                        config.ErrorCode = QrCodeErrors.InvalidWearerIdRequired;
                                        throw new FormatException("Invalid Wearer Id");
                                    }
                            }
                            break;
                        }

                        case QrCodeParams.CurrentWearerId:
                        {
                            ParseWearerIdLine(contentLine, ref config);
                        }
                        break;

                        case QrCodeParams.WearerIdResetWhenCharging:
                        {
                            switch (contentLine)
                            {
                                case "0":
                                    {
                                        config.WearerIdResetWhenCharging = false;
                                    }
                                    break;
                                case "1":
                                    {
                                        config.WearerIdResetWhenCharging = true;
                                    }
                                    break;
                                default:
                                    {
                                        config.ErrorCode = QrCodeErrors.InvalidWearerIdResetWhenCharging;
                                        throw new FormatException("Invalid Wearer Id Reset When Charging");
                                    }
                            }
                            break;
                        }

                        case QrCodeParams.AddApn:
                        {
                            ParseApnQrCodeLine(contentLine, ref config);
                        }
                        break;

                        default:
                        {
                            config.ErrorCode = QrCodeErrors.UnknownParam;
                            throw new FormatException(string.Format("Invalid QRCode configuration param {0} (???).", p));
                        }
                        }
                    }
                    else
                    {
                        config.ErrorCode = QrCodeErrors.MalformedQrCode;
                        throw new FormatException("Malformed QRCode configuration.");
                    }
                }

                // Info codes are hints only: an APN takes precedence over the no-Wi-Fi notice.
                if (config.AddApn != null)
                {
                    config.InfoCode = QrCodeInfos.ApnFound;
                }
                else if (config.WifiSsid == null)
                {
                    config.InfoCode = QrCodeInfos.NoWifi;
                }

                // Something must tell us that it is an initial configuration
                // For now we use the presence of the admin password.
                if (config.AdminPassword != null)
                {
                    success = true;
                    config.QrCodeType = QrCodeType.AltetixInitialConfig;
                }
                else
                {
                    // Admin password is mandatory. If not present,
                    // this is an error.
                    config.ErrorCode = QrCodeErrors.InvalidAdminPassword;
                }
            }
            catch (Exception xcpt)
            {
                success = false;
                m_Logger.Log(TraceModule.PERCEPT, TraceLevel.Info, string.Format("ParseInitialConfig Exception: {0}", xcpt));
            }

            return success;
        }

        /// <summary>
        /// Parses an Wearer Id config QR Code
        /// </summary>
        /// <param name="content">The QR Code parsed data.</param>
        /// <param name="config">The structure to populate with configuration from the QR Code.</param>
        /// <returns>True if the code is a wearer ID config QR Code</returns>
        /// <returns>Returns false if there was an error</returns>
        private bool ParseWearerIdQrCode(string content, ref AltetixQrCodeConfiguration config)
        {
            bool success = false;
            bool foundLanguageParam = false;
            
            // Assume success at the beginning
            config.ErrorCode = QrCodeErrors.Success;

            try
            {
                // Lines are separated by end of carriage (newline)
                string[] lines = content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string line in lines)
                {
                    // Position of the equal sign or -1
                    int n = line.IndexOf('=');
                    if (n >= 0)
                    {
                        // Parameter index (in hexadecimal)
                        string paramIndex = line.Substring(0, n);

                        // Content after the equal sign
                        string contentLine = line.Substring(n + 1);

                        // Parse the parameter value and switch according to its type
                        // For parameters that only matter at the OEM-Id level, we simply
                        // ignore them.
                        int p = Convert.ToInt32(paramIndex, 16);
                        switch ((QrCodeParams)p)
                        {
                            case QrCodeParams.OemId:
                            {
                                continue;
                            }

                            case QrCodeParams.Language:
                            {
                                string[] possibleLanguage = { "fr", "en", "es" };
                                // In a wearer code the language goes to WearerLanguage, not
                                // Language.
                                ParseWearerLanguageLine(contentLine, ref config, possibleLanguage);
                                foundLanguageParam = true;
                            }
                                break;

                            case QrCodeParams.CurrentWearerId:
                            {
                                ParseWearerIdLine(contentLine, ref config);
                                break;
                            }

                            default:
                            {
                                // will not make this error if we don't expect wearer ID on login
                                if(!Convert.ToBoolean(m_ServiceManager.GetPropertyDescription("bodycamera.weareridrequired")?.Value))
                                {
                                    return false;
                                }
                                config.ErrorCode = QrCodeErrors.UnknownParam;
                                throw new FormatException(string.Format("Invalid QRCode configuration param {0} (???).", p));
                            }

                        }
                    }
                    else
                    {
                        config.ErrorCode = QrCodeErrors.MalformedQrCode;
                        throw new FormatException("Malformed Wearer QRCode configuration.");
                    }


                }

                if (!foundLanguageParam)
                {
                    // if no language provided, that means it's the legacy wearer id QR code, so reset the language to default
                    config.WearerLanguage = string.Empty;
                }

                success = true;
                // A code with no lines at all still reaches here; ParseInitialConfigQrCode
                // runs first and fails it, and this parser then accepts it.
                config.QrCodeType = QrCodeType.AltetixWearerIdConfig;
            }
            catch (Exception xcpt)
            {
                success = false;
                m_Logger.Log(TraceModule.PERCEPT, TraceLevel.Info, string.Format("ParseWearerIdQrCode Exception: {0}", xcpt));
            }

            return success;
        }

        /// <summary>
        /// Parses an network config QR Code
        /// </summary>
        /// <param name="content">The QR Code parsed data.</param>
        /// <param name="config">The structure to populate with configuration from the QR Code.</param>
        /// <returns>True if the code is an network config QR Code</returns>
        /// <returns>Returns false if there was an error</returns>
        private bool ParseNetworkQrCode(string content, ref AltetixQrCodeConfiguration config)
        {
            // Assume success at the beginning
            config.ErrorCode = QrCodeErrors.Success;

            bool success;
            try
            {
                // Lines are separated by end of carriage (newline)
                string[] lines = content.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);

                foreach (string line in lines)
                {
                    // Position of the equal sign or -1
                    int n = line.IndexOf('=');
                    if (n >= 0)
                    {
                        // Parameter index (in hexadecimal)
                        string paramIndex = line.Substring(0, n);

                        // Content after the equal sign
                        string contentLine = line.Substring(n + 1);

                        // Parse the parameter value and switch according to its type
                        // For parameters that only matter at the OEM-Id level, we simply
                        // ignore them.
                        int p = Convert.ToInt32(paramIndex, 16);
                        switch ((QrCodeParams) p)
                        {
                            case QrCodeParams.OemId:
                            {
                                continue;
                            }

                            case QrCodeParams.Language:
                            {
                                string[] possibleLanguage = {"fr", "en", "es"};
                                // Language in a network code also fills WearerLanguage.
                                ParseWearerLanguageLine(contentLine, ref config, possibleLanguage);
                            }
                            break;

                            case QrCodeParams.AddApn:
                            {
                                ParseApnQrCodeLine(contentLine, ref config);
                            }
                            break;

                            case QrCodeParams.WifiSsidAndPasskey:
                            {
                                // Parse the network
                                ParseNetworkQrCodeLine(contentLine, ref config);
                            }
                            break;

                            case QrCodeParams.CurrentWearerId:
                            {
                                ParseWearerIdLine(contentLine, ref config);
                            }
                            break;

                            default:
                            {
                                config.ErrorCode = QrCodeErrors.UnknownParam;
                                throw new FormatException(string.Format("Invalid QRCode configuration param {0} (???).", p));
                            }

                        }
                    }
                    else
                    {
                        config.ErrorCode = QrCodeErrors.MalformedQrCode;
                        throw new FormatException("Malformed APN QRCode configuration.");
                    }


                }

                success = true;
                config.QrCodeType = QrCodeType.AltetixNetworkConfig;
            }
            catch (Exception xcpt)
            {
                // Exceptions thrown without a specific error, such as a non-hex key, are reported
                // as malformed here, unlike in the other parsers.
                if (config.ErrorCode == QrCodeErrors.Success) config.ErrorCode = QrCodeErrors.MalformedQrCode;
                m_Logger.Log(TraceModule.PERCEPT, TraceLevel.Info, string.Format("exception when trying to detect the apn QR code {0}", xcpt));
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Returns an empty and successful config
        /// </summary>
        /// <returns>Empty and successful config</returns>
        public virtual IQrCodeConfiguration GenerateEmptySucessfullConfig()
        {
            // Typed as an initial config with no fields set, so every nullable setting stays null.
            return new AltetixQrCodeConfiguration
            {
                QrCodeType = QrCodeType.AltetixInitialConfig,
                ErrorCode = QrCodeErrors.Success
            };
        }

        /// <summary>
        /// Parse configuration
        /// </summary>
        private delegate bool ParseQrCodeHandler(string content, ref AltetixQrCodeConfiguration config);
    }
}
