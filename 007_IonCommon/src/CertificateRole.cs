namespace Ion.Common {
    /// <summary>
    /// Roles select per-role storage directories and which add or remove path applies.
    /// </summary>
    public enum CertificateRole {
        WebServer,
        WifiClient,
        WifiRoot,
        AssetSigning,
        MilestoneSsl
    }
}
