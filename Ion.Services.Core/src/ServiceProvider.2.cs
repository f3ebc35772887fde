using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
	/// <summary>
	/// The identifier under which this provider registers the system services.
	/// </summary>
	[ServiceIdentifier("SystemServicesProvider")]
	[System.ComponentModel.Description("Publish and register all system services")]
	[System.ComponentModel.DisplayName("System Services Providers")]
	[ServiceVersion("1.0")]
	[ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
	public class ServiceProvider : BaseServiceProvider
	{
		#region Public methods
		/// <summary>
		/// Get a list of services provided by this class,
		/// register each of the provided services
		/// </summary>
		public override void RegisterServices(List<string> identifiers)
		{
		}

		/// <summary>
		/// Get a list of services provided by this class,
		/// register each of the provided services
		/// </summary>
		public override void RegisterServices()
		{
		}
		#endregion
	}
}
