namespace Ion.Framework.Http.Authentication
{
    /// <summary>
    /// Hash algorithm of an HTTP Digest authentication (RFC 7616): MD5, SHA-256, SHA-512 and
    /// SHA-512-256.
    /// </summary>
    public enum DigestAlgorithm
    {
        MD5,
        SHA256,
        SHA512,
        SHA512_256,

        // Name the services use.
        Md5 = MD5,
    }
}
