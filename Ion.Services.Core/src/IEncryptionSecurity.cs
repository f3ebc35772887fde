/*
 * A single query that returns the default media encryption key as a string.
 */
namespace Ion.Services.Core
{
    public interface IEncryptionSecurity
    {
        string GetDefaultMediaEncryptionKey();
    }
}
