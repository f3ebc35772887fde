namespace Ion.Framework
{
    /// <summary>
    /// Shared limits and relative paths. static readonly values are read at run time, not baked
    /// into callers like const.
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// Maximum widths for the thread, module and level columns in a log line. Columns are
        /// joined with LogFieldSeparator.
        /// </summary>
        public static readonly int MaxLogThreadName     = 15;
        public static readonly int MaxLogModuleName     = 15;
        public static readonly int MaxLogLevelName      = 10;
        public static readonly string LogFieldSeparator = "   ";
        /// <summary>
        /// Caps on the in-memory log queue, counted in entries, and on the system log length.
        /// </summary>
        public static readonly int MaxVolatileLogQueueLength = 500;
        public static readonly int MaxSystemLogLength = 1500000;
        public static readonly int MaxUserInterfaceLogLength = 500000;
        /// <summary>
        /// Lock wait, presumably in milliseconds as the usual .NET timeout unit.
        /// </summary>
        public static readonly int LockTimeOut = 2000;

        public static readonly string ConfigurationFile = "Ion.Framework.config";

        /// <summary>
        /// Loopback port of the web server's internal channel (its watchdog requests): 48081, or
        /// the "-http.internal" argument.
        /// </summary>
        public static int InternalWebServerChannelPort
        {
            get
            {
                int port = Core.ConfigurationSettings.GetInstance().OverrideInternalWebServerPort;
                return port != -1 ? port : 48081;
            }
        }
                
        public static readonly string IonDeviceDir = "IonDevice";    

        /// <summary>
        /// The paths below are relative, with forward slashes, and each nested directory repeats
        /// its parent prefix. Change a parent together with its children.
        /// </summary>
        public static readonly string IonAppDir    = "ionapp";
        public static readonly string BinDir       = "ionapp/bin";
        public static readonly string ThirdPartiesDir = "ionapp/bin/thirdparties";
        public static readonly string BinToolsDir = "ionapp/bin/tools";
        public static readonly string WwwDir       = "ionapp/bin/www";
        public static readonly string ConfigurationDir = "ionapp/configuration";   
        
        /// <summary>
        /// Folders of the user certificate store (EnvironmentInfo.GetUserCertificateDirectory), one
        /// per certificate role.
        /// </summary>
        public static readonly string UserCertificatesDir = "certificates";
        public static readonly string WebSrvCertsDir = "websrv";
        public static readonly string WifiPrivCertsDir = "wifipriv";
        public static readonly string CaRootCertsDir = "caroot";
        public static readonly string AssetSigningCertsDir = "assetsigning";
        public static readonly string MilestoneSslCertDir = "milestone";
        public static readonly string IonData0Dir = "iondata0";
        public static readonly string IonDataDir   = "iondata";
        public static readonly string ScriptsDir   = "scripts";
        public static readonly string IonDatabaseDir = "iondata/database";
        public static readonly string IonFwUpdDir    = "ionfwupd";

        public static readonly string IonProdDir    = "ionprod";
        /// <summary>
        /// Folder of the OEM branding files, under the application folder and on the web site.
        /// </summary>
        public static readonly string OemDir        = "oem";
        public static readonly string IonProdServerDir = "ionprodserver";
        /// <summary>
        /// File of the production folder that lists the manufacturer's packages and their versions.
        /// </summary>
        public static readonly string SupportFile = "support.xml";
        /// <summary>
        /// Folder of the volatile stores, under the system's temporary folder.
        /// </summary>
        public static readonly string TmpDataStoreDir = "iondata-tmp";

        public static readonly string ApplicationDataDir = "applicationdata"; 
        public static readonly string MediaStoreDir      = "mediastore";
        /// <summary>
        /// Store identifiers are fixed GUID strings. Every party that looks up a store must use the
        /// same value.
        /// </summary>
        public static readonly string CommonStoreId      = "0A7B2D14-8346-4b90-B063-203E2EBC54F5";
        public static readonly string FwPrivateStoreId   = "FD5F48BE-D7B4-4f8e-BE72-460B70154363";
        public static readonly string FwUpdateLogsFile   = "FwUpdateLogs.txt";
        /// <summary>
        /// File in which the video input of the Rennedor IoT mini board leaves the sensor variant
        /// (1 OV12A10, 2 IMX415) that the next start is to load.
        /// </summary>
        public static readonly string RennedorMicroDesiredVariantVersionFile = "ionprod/desiredvariantversion";

        public static readonly string SlaveVolatileStoreId      = "BE8A8940-5EAE-4412-8B88-E3EB08D7FFAE";

        /// <summary>
        /// Default network address for ICC, in dotted IPv4 form.
        /// </summary>
        public static readonly string DefaultIccNetwork = "198.18.0.0";
    }
}
