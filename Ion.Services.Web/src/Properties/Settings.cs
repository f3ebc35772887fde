namespace Ion.Services.Web.Properties
{
    /// <summary>
    /// Defaults of the web server configuration (WebServerConfiguration.xml), written by
    /// WebServerServiceConfiguration into a configuration that lacks them.
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings s_Default = new Settings();

        public static Settings Default
        {
            get { return s_Default; }
        }

        /// <summary>
        /// Folder of the web pages, under the agent's root.
        /// </summary>
        public string ConfigurationDefault_ServerDirectory
        {
            get { return "www"; }
        }

        /// <summary>
        /// Address the web server binds to: all of this machine's.
        /// </summary>
        public string ConfigurationDefault_ServerIP
        {
            get { return "0.0.0.0"; }
        }

        public ushort ConfigurationDefault_ServerPort
        {
            get { return 80; }
        }

        public ushort ConfigurationDefault_SslServerPort
        {
            get { return 443; }
        }

        public bool ConfigurationDefault_UseHTTPS
        {
            get { return true; }
        }

        public bool ConfigurationDefault_AcceptHttpsOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Certificate files: none, the server certificate comes from the certificate manager.
        /// </summary>
        public string ConfigurationDefault_Pkcs12File
        {
            get { return string.Empty; }
        }

        public string ConfigurationDefault_CertificateFile
        {
            get { return string.Empty; }
        }

        public string ConfigurationDefault_PrivateKeyFile
        {
            get { return string.Empty; }
        }

        public string ConfigurationDefault_PrivateKeyPassword
        {
            get { return string.Empty; }
        }

        public string ConfigurationDefault_SSLProtocols
        {
            get { return "Tls12"; }
        }

        /// <summary>
        /// The only mode the web server offers (WebServerService.AuthenticationMode).
        /// </summary>
        public string ConfigurationDefault_AuthenticationMode
        {
            get { return "Digest"; }
        }

        /// <summary>
        /// The mDNS domain; "local" reads as an empty domain.
        /// </summary>
        public string ConfigurationDefault_DiscoveryDomain
        {
            get { return "local"; }
        }

        /// <summary>
        /// WebSockets are served by the web server's own listeners.
        /// </summary>
        public ushort ConfigurationDefault_WebSocketPort
        {
            get { return 80; }
        }

        public ushort ConfigurationDefault_WebSocketSslPort
        {
            get { return 443; }
        }

        public bool ConfigurationDefault_WebSocketEnabled
        {
            get { return true; }
        }

        public bool ConfigurationDefault_WebSocketSecureEnabled
        {
            get { return true; }
        }

        public string ConfigurationDefault_WebSocketAuthenticationMode
        {
            get { return "Digest"; }
        }

        /// <summary>
        /// Seconds a digest nonce stays valid (0 to 1800).
        /// </summary>
        public int ConfigurationDefault_HttpDigestNonceTimeout
        {
            get { return 300; }
        }

        /// <summary>
        /// Name of the entry that allows MD5 digest answers beside SHA-256.
        /// </summary>
        public string ConfigurationDefault_AllowMD5_Tag
        {
            get { return "AllowMD5"; }
        }

        public bool ConfigurationDefault_AllowMD5_Value
        {
            get { return true; }
        }
    }
}
