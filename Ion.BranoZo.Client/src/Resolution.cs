/*
 * Groups a height and a width as settable ConfigurationElement properties.
 */
using System.Net.NetworkInformation;

namespace Ion.BranoZo.Client
{
    public class Resolution
    {
        public ConfigurationElement height { get; set; }
        public ConfigurationElement width { get; set; }
    }
}
