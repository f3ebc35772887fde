using System.Globalization;
using System.Resources;

namespace Ion.Common
{
    /// <summary>
    /// Resources bundled with Ion.Common ("Ion.Common.Resources.resources"). The maker's root
    /// certificate (altetix) is not part of this tree, so the entry is absent and altetix is null.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager s_ResourceManager =
            new ResourceManager("Ion.Common.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// DER bytes of the maker's root certificate, or null when the entry is not bundled.
        /// </summary>
        internal static byte[] altetix => GetBytes("altetix");

        private static byte[] GetBytes(string name)
        {
            try
            {
                return (byte[])s_ResourceManager.GetObject(name, CultureInfo.InvariantCulture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
