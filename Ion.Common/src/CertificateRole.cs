namespace Ion.Common {
    /// <summary>
    /// Roles select per-role storage directories and which add or remove path applies.
    /// </summary>
    public enum CertificateRole {
        WebServer,
        WifiClient,
        WifiRoot,
        AssetSigning,
        MilestoneSsl,

        /// <summary>
        /// Other spellings the callers use for the roles above.
        /// </summary>
        ServerCert = WebServer,
        Standard = WebServer,
        ClientCert = WifiClient,
        Client = WifiClient,
        Application = WifiClient,
        RootCert = WifiRoot,
        RootCa = WifiRoot,
        OperatingSystem = WifiRoot,
        SigningCert = AssetSigning,
        MilestoneCert = MilestoneSsl
    }
}
