using System;
using System.Linq;
using System.Text;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;

namespace Ion.Services.Core.BodyCamService.QrCodeHelper
{
    /// <summary>
    /// Implement all the feature to detect if a QrCode have a Altetix Engineering special format 
    /// </summary>
    internal class AltetixQrCodeConfiguration : IQrCodeConfiguration
    {
        public QrCodeType QrCodeType { get; set; }

        public QrCodeErrors ErrorCode;
        public QrCodeInfos InfoCode;
        public string AdminPassword;
        public string Language;
        public string WifiSsid;
        public string WifiPasskey;
        public string AddApnModule;
        public string[] AddApn;
        public QrCodeCloudProviders? CloudProvider;
        public bool WifiFallback = true;
        public bool? SilentMode;
        public bool? WearerIdRequired;
        public bool? WearerIdResetWhenCharging;
        public string WearerId;
        public string WearerLanguage;
    }

    /// <summary>
    /// Interface identifying a Altetix Qr code, also need to parse it correctly
    /// </summary>
    public class AltetixQrCodeParser : IQrCodeParser
    {
        private readonly ILogger m_Logger;
        private readonly IServiceManager m_ServiceManager;
        private ISystemService m_SystemService;

        public AltetixQrCodeParser(ILogger logger, IServiceManager serviceManager)
        {
            m_Logger = logger;
            m_ServiceManager = serviceManager;
        }
        public virtual bool ParseQrCode(byte[] data, out IQrCodeConfiguration config)
        {
            var configuration = new AltetixQrCodeConfiguration();
            string content = Encoding.ASCII.GetString(data);

            // no data
            if (string.IsNullOrEmpty(content))
            {
                config = configuration;
                // Empty input is reported as a failure but still hands back a fresh configuration
                // with the default type and error code, so callers never get null.
                return false;
            }

            // Order matters: initial config is tried first, then wearer id, then network. A code
            // holding only a wifi line fails the initial parse for lack of an admin password, is
            // refused by the wearer parser and is then accepted as a network code.
            bool retval = ParseInitialConfigQrCode(content, out configuration);
            if (!retval)
            {
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Debug, $"ParseQrCode Initial config failed because: {configuration.ErrorCode}");
                // Each attempt starts from a new object so fields set by a failed parse (language,
                // APN, wifi) do not leak into the next attempt.
                configuration = new AltetixQrCodeConfiguration();
                retval = ParseWearerIdQrCode(content, out configuration);
            }

            if (!retval)
            {
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Debug, $"ParseQrCode WearerId config failed because: {configuration.ErrorCode}");
                configuration = new AltetixQrCodeConfiguration();
                retval = ParseNetworkQrCode(content, out configuration);
            }

            if (!retval)
            {
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Debug, $"ParseQrCode Network config failed because: {configuration.ErrorCode}");
                // After all three parsers fail, the type is forced to Unknown and the last error
                // code is dropped, so callers see no specific error.
                configuration= new AltetixQrCodeConfiguration()
                {
                    QrCodeType = QrCodeType.Unknown
                };
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, "ParseQrCode doesn't know what kind of code to scan");
            }

            config = configuration;
            return retval;
        }

        private static void ParseLanguageLine(string content, ref AltetixQrCodeConfiguration config, string[] possibleLanguage)
        {
            ParseLanguage(content, ref config.Language, possibleLanguage, ref config.ErrorCode, QrCodeErrors.InvalidLanguage);
        }

        private static void ParseWearerLanguageLine(string content, ref AltetixQrCodeConfiguration config, string[] possibleLanguage)
        {
            ParseLanguage(content, ref config.WearerLanguage, possibleLanguage, ref config.ErrorCode, QrCodeErrors.InvalidWearerLanguage);
        }

        private static void ParseLanguage(string content, ref string languageOut, string[] possibleLanguage, ref QrCodeErrors errorConfig, QrCodeErrors errorCode)
        {
            // The match is exact and case sensitive, so "EN" or "en " is rejected.
            if (possibleLanguage.Contains(content))
            {
                languageOut = content;
            }
            else
            {
                errorConfig = errorCode;
                // The error code is written before the throw so the caller's catch can report
                // which field failed.
                throw new FormatException("Bad language");
            }
        }

        private static void ParseWearerIdLine(string content, ref AltetixQrCodeConfiguration config)
        {
            try
            {
                // The value is Base64 of UTF-8 text; for example "Sm9obg==" decodes to "John".
                // Invalid Base64 throws FormatException.
                config.WearerId = Encoding.UTF8.GetString(Convert.FromBase64String(content));
            }
            catch
            {
                config.ErrorCode = QrCodeErrors.InvalidCurrentWearerId;
                throw;
            }
        }

        private static void ParseNetworkQrCodeLine(string line, ref AltetixQrCodeConfiguration config)
        {
            // The expected form is "ssid/passkey" with each half Base64 encoded. Base64 holds '/'
            // too, so with more than one '/' the separator is the only one that leaves both halves
            // whole Base64 blocks (a length that is a multiple of 4, '=' only at the end).
            string[] values = line.Split('/');
            int[] cuts = Enumerable.Range(0, line.Length).Where(i => line[i] == '/' && i % 4 == 0 && (line.Length - 1 - i) % 4 == 0
                && !line.Substring(0, i).TrimEnd('=').Contains("=") && !line.Substring(i + 1).TrimEnd('=').Contains("=")).ToArray();
            if (values.Length > 2 && cuts.Length == 1)
            {
                values = new[] { line.Substring(0, cuts[0]), line.Substring(cuts[0] + 1) };
            }

            // If we have more or less that two value in this case, something is wrong, reject the config
            if (values.Count() != 2)
            {
                config.ErrorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw new FormatException("Bad Wifi and Passkey formating in QR Code");
            }

            // if something goes wrong with the decoding then bail out
            try
            {
                config.WifiSsid = Encoding.UTF8.GetString(Convert.FromBase64String(values[0]));
                config.WifiPasskey = Encoding.UTF8.GetString(Convert.FromBase64String(values[1]));
            }
            catch
            {
                config.ErrorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw;
            }
        }

        private void ParseApnQrCodeLine(string line, ref AltetixQrCodeConfiguration config)
        {
            // The fields are name|apn|mcc|mnc, optionally followed by two Base64 fields that are
            // decoded in place at indexes 4 and 5.
            string[] values = line.Split('|');

            //if number of values is incorrect, bail out
            if (values.Length > 6 || values.Length < 4)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("Array size invalid");
            }

            // Name and APN must each be 1 to 32 characters long, measured before any decoding.
            if (values[0].Length > 32 || values[0].Length == 0)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("Name size invalid");
            }

            if (values[1].Length > 32 || values[1].Length == 0)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("APN Name size invalid");
            }

            //checking for invalid MCC or MNC values
            if (short.Parse(values[2]) < 1 || short.Parse(values[2]) > 999)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("MCC value invalid");
            }

            if (short.Parse(values[3]) < 0 || short.Parse(values[3]) > 999)
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw new FormatException("MNC value invalid");
            }

            // Decoding writes back into the same array, and that array is later stored as AddApn,
            // so the stored fields 4 and 5 hold plain text, not Base64.
            if (values.Length > 4)
            {
                try
                {
                    values[4] = Encoding.UTF8.GetString(Convert.FromBase64String(values[4]));
                }
                catch
                {
                    config.ErrorCode = QrCodeErrors.InvalidAddApn;
                    throw;
                }
            }

            if (values.Length > 5)
            {
                try
                {
                    values[5] = Encoding.UTF8.GetString(Convert.FromBase64String(values[5]));
                }
                catch
                {
                    config.ErrorCode = QrCodeErrors.InvalidAddApn;
                    throw;
                }
            }

            try
            {
                 // The system service is looked up lazily on first APN use and cached for later
                 // calls.
                 if (m_SystemService == null)
                {
                    m_SystemService = m_ServiceManager.GetService("SystemService") as ISystemService;
                }
                // MCC is passed as a number but MNC as the raw string, so leading zeros in the MNC
                // (for example "01") are kept.
                config.AddApnModule = m_SystemService.GetSimCardModule(short.Parse(values[2]), values[3]);
                // An empty or null module means the MCC/MNC pair matched no SIM module, so the
                // whole APN line is rejected.
                if (config.AddApnModule == "" || config.AddApnModule == null)
                {
                    throw new FormatException("bad MCC/MNC");
                }
            }
            catch
            {
                config.ErrorCode = QrCodeErrors.InvalidAddApn;
                throw;
            }

            // The array is assigned only after every check passes, so AddApn is non-null only for
            // a fully valid line.
            config.AddApn = values;
        }


        /// <summary>
        /// Parse a Initial config QR Code
        /// </summary>
        private bool ParseInitialConfigQrCode(string content, out AltetixQrCodeConfiguration config)
        {
            var retval = false;
            config = new AltetixQrCodeConfiguration();
            // Set our return value to success
            config.ErrorCode = QrCodeErrors.Success;

            try
            {
                //separate the Qr Code into lines before parsing all parameters
                //every param should end with CRLF
                string[] lines = content.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);

                // for each line, split the id from the data at "="
                // The format should be alway XX=YYYYYYYYYYYYYY
                // XX is the id in hex
                // YYYY.... Is the data
                // if either the id or the data are missing the qrcode is rejected
                foreach (var line in lines)
                {
                    int paramIdIndex = line.IndexOf('=');
                    if (paramIdIndex >= 0)
                    {
                        string paramId = line.Substring(0, paramIdIndex);
                        // Only the first '=' separates id from data. This matters because Base64
                        // padding adds '=' characters to the data.
                        string param = line.Substring(paramIdIndex + 1);
                        // The id is hex, so "0A=..." selects parameter 10. A non-hex id throws and
                        // ends up in the catch below as a failed parse.
                        int tempoId = Convert.ToInt32(paramId, 16);
                        switch ((QrCodeParams) tempoId)
                        {
                            // These ids are accepted and ignored, so WifiFallback always keeps its
                            // default of true.
                            case QrCodeParams.OemId:
                                //keep for future implementation if needed
                                break;
                            case QrCodeParams.WifiFallback:
                                //keep for future implementation if needed
                                break;
                            case QrCodeParams.AdminPassword:
                            {
                                try
                                {
                                    config.AdminPassword = Encoding.UTF8.GetString(Convert.FromBase64String(param));
                                }
                                catch
                                {
                                    config.ErrorCode = QrCodeErrors.InvalidAdminPassword;
                                    throw;
                                }
                                break;
                            }
                            case QrCodeParams.Language:
                            {
                                // possible languages in Unit:  English, French or Spanish
                                var possibleLanguage = new[] { "fr", "en", "es" };
                                //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                //and validate tests against each other later on
                                ParseLanguageLine(param, ref config, possibleLanguage);
                                break;
                            }
                            case QrCodeParams.WifiSsidAndPasskey:
                            {
                                //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                //and validate tests against each other later on
                                ParseNetworkQrCodeLine(param, ref config);
                                break;
                            }
                            case QrCodeParams.CloudProvider:
                            {
                                switch (param)
                                {
                                    case "0":
                                    {
                                        config.CloudProvider = QrCodeCloudProviders.None;
                                        break;
                                    }
                                    case "1":
                                    {
                                        config.CloudProvider = QrCodeCloudProviders.Altetix;
                                        break;
                                    }
                                    case "2":
                                    {
                                        config.CloudProvider = QrCodeCloudProviders.TalraNex;
                                        break;
                                    }
                                    case "3":
                                    {
                                        config.CloudProvider = QrCodeCloudProviders.OmniCloud;
                                        break;
                                    }
                                    default:
                                    {
                                        config.ErrorCode = QrCodeErrors.InvalidCloudProvider;
                                        throw new FormatException("Invalid Cloud Provider");
                                    }
                                }

                                break;
                            }
                            case QrCodeParams.SilentMode:
                            {
                                switch (param)
                                {
                                    case "0":
                                    {
                                        config.SilentMode = false;
                                        break;
                                    }
                                    case "1":
                                    {
                                        config.SilentMode = true;
                                        break;
                                    }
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
                                switch (param)
                                {
                                    case "0":
                                    {
                                        config.WearerIdRequired = false;
                                        break;
                                    }
                                    case "1":
                                    {
                                        config.WearerIdRequired = true;
                                        break;
                                    }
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
                                try
                                {
                                    ParseWearerIdLine(param, ref config);
                                }
                                catch
                                {
                                    config.ErrorCode = QrCodeErrors.InvalidCurrentWearerId;
                                    throw;
                                }
                                break;
                            }
                            case QrCodeParams.WearerIdResetWhenCharging:
                            {
                                switch (param)
                                {
                                    case "0":
                                    {
                                        config.WearerIdResetWhenCharging = false;
                                        break;
                                    }
                                    case "1":
                                    {
                                        config.WearerIdResetWhenCharging = true;
                                        break;
                                    }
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
                                //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                //and validate tests against each other later on
                                ParseApnQrCodeLine(param, ref config);
                                break;
                            }
                            default:
                            {
                                config.ErrorCode = QrCodeErrors.UnknownParam;
                                // Any id not listed above rejects the whole code, which lets the
                                // next parser in ParseQrCode try it.
                                throw new FormatException(string.Format("Invalid QRCode configuration param {0} (???).",
                                        tempoId));
                            }
                        }
                    }
                    else
                    {
                        config.ErrorCode = QrCodeErrors.MalformedQrCode;
                        throw new FormatException("Malformed QRCode configuration.");
                    }
                }

                // add a infoCode in th case we got a APN config
                if (config.AddApn != null)
                {
                    config.InfoCode = QrCodeInfos.ApnFound;
                }
                //Check if we got no wifi information
                else if (config.WifiSsid == null)
                {
                    config.InfoCode = QrCodeInfos.NoWifi;
                }

                // check for an Admin Password
                if (config.AdminPassword != null)
                {
                    retval = true;
                    config.QrCodeType = QrCodeType.AltetixInitialConfig;
                    return retval;

                }
                // nah, not present, so the QR code is rejected
                else
                {
                    config.ErrorCode = QrCodeErrors.InvalidAdminPassword;
                    return retval;
                }
            }
            catch (Exception x)
            {
                retval = false;
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, $"ParseInitialConfig Exception: {x}");
                return retval;
            }
        }

        /// <summary>
        /// Parse a WearerId config QR Code
        /// </summary>
        private bool ParseWearerIdQrCode(string content, out AltetixQrCodeConfiguration config)
        {
            var retval = false;
            var foundLanguage = false;
            config = new AltetixQrCodeConfiguration();
            // Set our return value to success
            config.ErrorCode = QrCodeErrors.Success;

            try
            {
                //separate the Qr Code into lines before parsing all parameters
                //every param should end with CRLF
                string[] lines = content.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);

                // for each line, split the id from the data at "="
                // The format should be alway XX=YYYYYYYYYYYYYY
                // XX is the id in hex
                // YYYY.... Is the data
                // if either the id or the data are missing the qrcode is rejected
                foreach (var line in lines)
                {
                    int paramIdIndex = line.IndexOf('=');
                    if (paramIdIndex >= 0)
                    {
                        string paramId = line.Substring(0, paramIdIndex);
                        string param = line.Substring(paramIdIndex + 1);
                        int tempoId = Convert.ToInt32(paramId, 16);
                        switch ((QrCodeParams) tempoId)
                        {
                            case QrCodeParams.OemId:
                                //keep for future implementation if needed
                                break;
                            case QrCodeParams.Language:
                            {
                                // possible languages in Unit:  English, French or Spanish
                                var possibleLanguage = new[] { "fr", "en", "es" };
                                //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                //and validate tests against each other later on
                                ParseWearerLanguageLine(param, ref config, possibleLanguage);
                                foundLanguage = true;
                                break;
                            }
                            case QrCodeParams.CurrentWearerId:
                                {
                                    try
                                    {
                                       ParseWearerIdLine(param, ref config);
                                    }
                                    catch
                                    {
                                        config.ErrorCode = QrCodeErrors.InvalidCurrentWearerId;
                                        throw;
                                    }
                                    break;
                                }
                            // An unknown id fails quietly when the device does not require a
                            // wearer id. When a wearer id is required, the code is marked
                            // UnknownParam instead. In both cases the result is false.
                            default:
                            {
                                // We want to check if we require a WearerId, if not, return false.
                                var requiredWearerId = System.Convert.ToBoolean(m_ServiceManager.GetPropertyDescription("bodycamera.weareridrequired")?.Value);
                                if (!requiredWearerId)
                                {
                                    return false;
                                }

                                config.ErrorCode = QrCodeErrors.UnknownParam;
                                throw new FormatException(string.Format("Invalid QRCode configuration param {0} (???).",
                                        tempoId));
                            }
                        }
                    }
                    else
                    {
                        config.ErrorCode = QrCodeErrors.MalformedQrCode;
                        throw new FormatException("Malformed Wearer QRCode configuration.");
                    }
                }

                // if Wearer language wasnt passed in the QR code, the qrcode is not rejected, instead return an empty string to override the current wearer language
                if (!foundLanguage)
                {
                    config.WearerLanguage = string.Empty;
                }

                // A code with no lines after splitting can still succeed here with no wearer id
                // set.
                retval = true;
                config.QrCodeType = QrCodeType.AltetixWearerIdConfig;
                return retval;
            }
            catch (Exception x)
            {
                retval = false;
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, $"ParseWearerIdQrCode Exception: {x}");
                return retval;
            }
        }

        /// <summary>
        /// Parse a Network config QR Code
        /// </summary>
        private bool ParseNetworkQrCode(string content, out AltetixQrCodeConfiguration config)
        {
            config = new AltetixQrCodeConfiguration();
            // Set our return value to success
            config.ErrorCode = QrCodeErrors.Success;
            bool retval;
            try
            {
                //separate the Qr Code into lines before parsing all parameters
                //every param should end with CRLF
                string[] lines = content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                // for each line, split the id from the data at "="
                // The format should be alway XX=YYYYYYYYYYYYYY
                // XX is the id in hex
                // YYYY.... Is the data
                // if either the id or the data are missing the qrcode is rejected
                foreach (var line in lines)
                {
                    int paramIdIndex = line.IndexOf('=');
                    if (paramIdIndex >= 0)
                    {
                        string paramId = line.Substring(0, paramIdIndex);
                        string param = line.Substring(paramIdIndex + 1);
                        int tempoId = Convert.ToInt32(paramId, 16);
                        switch ((QrCodeParams)tempoId)
                        {
                            case QrCodeParams.OemId:
                                //keep for future implementation if needed
                                break;
                            case QrCodeParams.Language:
                                {
                                    // possible languages in Unit:  English, French or Spanish
                                    var possibleLanguage = new[] { "fr", "en", "es" };
                                    //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                    //and validate tests against each other later on
                                    ParseWearerLanguageLine(param, ref config, possibleLanguage);
                                    break;
                                }
                            case QrCodeParams.AddApn:
                                {
                                    //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                    //and validate tests against each other later on
                                    ParseApnQrCodeLine(param, ref config);
                                    break;
                                }
                            case QrCodeParams.WifiSsidAndPasskey:
                                {
                                    //We check for errors here and set it in the AltetixQrCodeConfiguration config. If we get here, then the error code will already be set
                                    //and validate tests against each other later on
                                    ParseNetworkQrCodeLine(param, ref config);
                                    break;
                                }
                            case QrCodeParams.CurrentWearerId:
                            {
                                try
                                {
                                    ParseWearerIdLine(param, ref config);
                                }
                                catch
                                {
                                    config.ErrorCode = QrCodeErrors.InvalidCurrentWearerId;
                                    throw;
                                }
                                break;
                            }

                            default:
                                {
                                    config.ErrorCode = QrCodeErrors.UnknownParam;
                                    throw new FormatException(string.Format("Invalid QRCode configuration param {0} (???).",
                                            tempoId));
                                }
                        }
                    }
                    else
                    {
                        config.ErrorCode = QrCodeErrors.MalformedQrCode;
                        throw new FormatException("Malformed APN QRCode configuration.");
                    }
                }

                retval = true;
                config.QrCodeType = QrCodeType.AltetixNetworkConfig;
                return retval;
            }
            catch (Exception ex)
            {
                // This overwrites the specific error set by the failing line, so callers always
                // see MalformedQrCode for network codes.
                config.ErrorCode = QrCodeErrors.MalformedQrCode;
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, $"exception when trying to detect the apn QR code {ex}");
                retval = false;
                return retval;
            }
        }

        /// <summary>
        /// The result is typed as an initial config with Success and every field left unset.
        /// </summary>
        public virtual IQrCodeConfiguration GenerateEmptySucessfullConfig()
        {
            return new AltetixQrCodeConfiguration()
            {
                QrCodeType = QrCodeType.AltetixInitialConfig,
                ErrorCode = QrCodeErrors.Success
                //Don't fill anything by default
            };
        }
    }
}
