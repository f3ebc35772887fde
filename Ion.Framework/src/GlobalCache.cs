/*
 * Holds name constants: two global cache keys, the identifiers and category identifiers of the FTP
 * and web server services, and the file name of the unmanaged library.
 */
namespace Ion.Framework
{
    /// <summary>
    /// These are static readonly fields, not const, so callers read the values at run time instead
    /// of compiling them in.
    /// </summary>
    public struct GlobalCache
    {
        public static readonly string ConfigurationSettings = "configuration.settings";
        public static readonly string ServiceManager        = "service.manager";
    }

	public sealed class ServiceIdentifiers
	{
		public const string FtpServerService          = "FtpServerService";
        public const string WebServerService          = "WebServerService";
	}

	public sealed class ServiceCategories
	{
		public const string ServiceProviderCategory   = "02D4E93E-7FE6-4cbd-A2E2-A20D134A2233";
		public const string FtpServerServiceCategory  = "AD69C111-BE39-44de-8058-15C06A6F43AD";
        public const string WebServerServiceCategory  = "2CADBCC6-2E52-4a5f-B296-D5CED58093C0";
	}
}

namespace Ion.Framework
{
    public class DllImportWrapper
    {
        public const string unmanagedDll = "Ion.Unmanaged.dll";
    }
}
