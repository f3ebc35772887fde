namespace Ion.Services.Cloud
{
    /// <summary>
    /// Credentials the AlriTra service uses when none are configured: the default API key (v2) and
    /// the OAuth client id and secret (v3, base64). They are issued to the product by AlriTra and
    /// are not part of the source, so they are empty here: v2 then runs with the configured or
    /// downloaded API key, and the v3 login is refused until real ones are supplied.
    /// </summary>
    internal static class AlriTraConstants
    {
        internal static readonly string s_AlriTraDefaultApiKey = string.Empty;
        internal static readonly string s_AlriTraClientId = string.Empty;
        internal static readonly string s_AlriTraClientSecret = string.Empty;
    }

    /// <summary>
    /// Shared access signature of the storage the AlriTra API key is downloaded from. It is issued
    /// to the product and not part of the source, so it is empty here and the download is refused.
    /// </summary>
    internal static class AzureConstants
    {
        internal static readonly string s_AltetixFENREROSas = string.Empty;
    }
}
