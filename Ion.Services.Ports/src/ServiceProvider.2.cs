/*
 * Declares the port services provider under the PortServicesProviders identifier; RegisterServices
 * has an empty body, so calling it registers no services.
 */
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Ports
{
	[Description("Publish and register all media services")]
	[DisplayName("Media Services Providers")]
	[ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
	[ServiceIdentifier("PortServicesProviders")]
	[ServiceVersion("1.0")]
	public class ServiceProvider : BaseServiceProvider
	{
		#region IServiceProvider Members

		public override void RegisterServices()
		{
			
		}
		#endregion
	}
}
