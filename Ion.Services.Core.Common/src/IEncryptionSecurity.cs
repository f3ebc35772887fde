namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Supplies the default media encryption key as a string.
    /// </summary>
    public interface IEncryptionSecurity
    {
        /// <summary>
        /// Get default encryption key to use for mpg and wav container encryption.
        /// </summary>
        string GetDefaultMediaEncryptionKey();
    }
}
