/*
 * Holds a device's security key, which can be read and written as a string.
 */
namespace Ion.Framework
{
    public interface IDeviceSecurity
    {
        string SecurityKey { get; set; }
    }
}
