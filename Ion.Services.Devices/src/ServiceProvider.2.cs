/*
 * The service provider's attributes identify it as DeviceServicesProviders, version 1.0.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Devices
{
	[ServiceVersion("1.0"), ServiceIdentifier("DeviceServicesProviders"), DisplayName("Device Services Providers"), Description("Publish and register all device services"), ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
	public class ServiceProvider : BaseServiceProvider
	{
		/// <summary>
		/// This override's body registers nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RegisterServices()
		{
		}
	}
}
