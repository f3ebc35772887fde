/*
 * Defines an HTTP service tagged "application" and derived from HttpService. Its public request
 * methods each take an HttpContext and HttpRequestArgs and return a string. As written, every one
 * of them returns null without reading its arguments, including the four parameter overrides. The
 * private helpers GetService, Execute and ExecuteRequestForService also return null. The only
 * state the class sets is the static logger, which the static constructor fills once before any
 * instance is used. IsConfigurationComponentSupported answers true for any name.
 */
namespace Ion.Services.Web
{
    /// <summary>
    /// Tags the service with the identifier "application". The two ComponentModel attributes supply
    /// the text used as its description and display name.
    /// </summary>
    [Ion.Framework.ServiceIdentifierAttribute("application")]
    [System.ComponentModel.Description("Http Application Service")]
    [System.ComponentModel.DisplayName("Http Application Service")]
    public class HttpApplicationService : HttpService
    {
        private Ion.Framework.IWebServer   m_WebServer;
        private Ion.Framework.IService     m_SetupService;

        /// <summary>
        /// Shared by all instances and set once by the static constructor. The runtime runs that
        /// constructor before the first instance is created or a static member is used.
        /// </summary>
        private static Ion.Framework.Logging.ILogger m_Logger;
        // Constructors -----------------------------------------------------------

        static HttpApplicationService()
        {
            // Runs once per application domain, so every instance shares the single logger
            // returned by IonLogger.
            m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
        }

        public HttpApplicationService()
        {
        }

        // Public Methods ---------------------------------------------------------

        /// <summary>
        /// Gets a value indicating if the configuration of the specified
        /// component is supported by this service.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            // Returns true for any name, including null or empty, so every configuration component
            // is reported as supported.
            return true;
        }

        // HTTP Service Methods ---------------------------------------------------

        public string Packages(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            // Answers every request with null. Neither context nor args is read, so null arguments
            // pass without error.
            return null;
        }
        /// <summary>
        /// Gets a flag that indicates is device has a license
        /// </summary>
        public string LicenseExist(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string InternetReachable(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string ConfigurationControl(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string ConfigurationControlResourceStrings(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string DownloadInstaller(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string AbortDownloadInstaller(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string DownloadInstallerStatus(Ion.Services.Web.Core.HttpContext context, 
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string UploadLicense(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string InstallApplication(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string InstallApplicationStatus(Ion.Services.Web.Core.HttpContext context, 
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }
        
        public string SetupOSLanguage(Ion.Services.Web.Core.HttpContext context, 
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string SetupKeyboardLanguage(Ion.Services.Web.Core.HttpContext context, 
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string SetupLanguageStatus(Ion.Services.Web.Core.HttpContext context, 
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string StartApplyingWizardConfiguration(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public string CleanupDrives(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        /// <summary>
        /// Overrides the base parameter handler and returns null whatever the request holds. The
        /// base implementation is not called from here, and the same holds for SetParams,
        /// SaveParams and ReloadParams.
        /// </summary>
        public override string ParamList(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public override string SetParams(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public override string SaveParams(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }

        public override string ReloadParams(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args)
        {
            return null;
        }


        // Private Methods --------------------------------------------------------

        private Ion.Framework.IService GetService(Ion.Services.Web.Core.HttpComponent httpComponent)
        {
            // Returns null for any component, including a null one, because the argument is never
            // read.
            return null;
        }


        /// <summary>
        /// Returns null for any action string, including null or empty; no request is dispatched.
        /// </summary>
        private string Execute(Ion.Services.Web.Core.HttpContext context, Ion.Services.Web.Core.HttpRequestArgs args, string action)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever service, component and action are passed. None of the arguments is
        /// dereferenced, so null values are accepted.
        /// </summary>
        private string ExecuteRequestForService(Ion.Services.Web.Core.HttpContext context,
            Ion.Services.Web.Core.HttpRequestArgs args,
            string action,
            Ion.Framework.IService service,
            string component)
        {
            return null;
        }
    }
}
