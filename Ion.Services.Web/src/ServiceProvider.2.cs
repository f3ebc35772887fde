using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media;

namespace Ion.Services.Web
{
    /// <summary>
    /// Main class for publish and register all web services
    /// </summary>
    [DisplayName("Web Services Providers")]
    [Description("Publish and register all web services")]
    [ServiceVersion("1.0")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceIdentifier("WebServicesProvider")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Registers all services
        /// </summary>
        public override void RegisterServices()
        {
            // This override is the plug-in's only registration step, so every web service the host
            // exposes through this provider comes from this single call.
            Web.Register();
		}
    }
}
