namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Encryption of the payloads of an ASF file, as the encryption header stores it.
    /// </summary>
    public enum EncryptionMode : uint
    {
        None = 0,
        AesXts = 2,
    }
}
