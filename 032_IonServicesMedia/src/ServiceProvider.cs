using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    /// <summary>
    /// The host identifies this provider by the category GUID and the identifier string, so
    /// changing either makes it a different provider.
    /// </summary>
    [Description("Publish and register all media services")]
    [DisplayName("Media Services Providers")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceIdentifier("MediaServicesProviders")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Host hook where the media services are registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegisterServices()
        {
        }
    }
}
