using Ion.Services.Web.Core;
using Ion.Framework;
using System.ComponentModel;
using Ion.Services.Web.Helper;

namespace Ion.Services.Web
{
	/// <summary>
	/// Provides Http RESTful API for Configuration Error service
	/// </summary>
	[DisplayName("Http Configuration Error Service")]
	[Description("Http Configuration Error Service")]
	[ServiceIdentifier("error")]
	public class HttpConfigurationErrorService : HttpService
	{
		#region Constructor/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpConfigurationErrorService"/> class.
		/// </summary>
		public HttpConfigurationErrorService()
		{
		}
		#endregion

		/// <summary>
		/// Determines whether [is configuration component supported] [the specified name].
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public override bool IsConfigurationComponentSupported(string name)
		{
			return true;
		}

		/// <summary>
		/// POST /setparams
		/// Error component: returns the error components of the request
		/// </summary>
		/// <param name="args"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string SetParams(HttpContext context, HttpRequestArgs args)
		{
			var servicesToProcess = args.HttpComponentList;
			ComponentResponseBuilder responseBuilder = new ComponentResponseBuilder(args.RequestOutputFormat);

			foreach (var comp in servicesToProcess)
			{
				// Only components tagged "error" are returned, so the response lists just the
				// parts of the request that failed to resolve.
				if (comp.ComponentInfo.HttpServiceIdentifier == "error")
				{
					responseBuilder.AddHttpComponent(comp);
				}
			}

			return responseBuilder.ToString();
		}
	}
}
