/*
 * Describes a device by its MAC, its name and a read-only list of services, and Dump returns its
 * text as a StringBuilder.
 */
using System.Collections.Generic;
using System.Text;

namespace Ion.Services.Bluetooth.Common
{
    public interface IDeviceDescriptor
    {

        string Mac
        {
            get;
        }

        string Name
        {
            get;

        }

        IReadOnlyList<string> Services
        {
            get;

        }

        StringBuilder Dump();

    }
}
