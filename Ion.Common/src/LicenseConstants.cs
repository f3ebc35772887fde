/*
 * Holds the licensing directory, relative to the working directory, together with fixed file names
 * and option IDs. CertManager scans this directory for .p12 files and skips the CPU file.
 */
namespace Ion.Common
{
    public static class LicenseConstants
    {
        public static readonly string c_LicensingBasePath = "../../ionprod";
        public static readonly string c_LicenseFileName = "license.lic";

        public static readonly string c_CpuP12FileName = "cpu.p12";
        public static readonly string c_BoardInfoFileName = "BoardInfoData.dat";

        public const string c_LicenseCameraOptionId = "40742863-7DED-4B20-B6B1-BF7555D8E869";
        public const string c_LicenseGpsOptionId = "456935A3-0CF2-47C7-BF70-188677419546";
    }
}
