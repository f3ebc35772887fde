/*
 * Reads and writes configuration values by name as untyped objects, so callers cast.
 */
namespace Ion.Services.Core
{
    public interface IConfigurationManager
    {
        object ReadConfiguration(string name);
        void WriteConfiguration(string name, object value);
    }
}
