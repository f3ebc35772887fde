/*
 * Names the web server and web services provider services and gives each one a category string;
 * the SOLRONIX module fetches IInternalWebServerService from ServiceManager under
 * WebServerService.
 */
namespace Ion.Services.Web
{
	#region WebSevices Identifiers class
	public sealed class WebServiceIdentifiers
	{
		#region Ion.Services.WebServer
		public const string WebServerService = "WebServerService";
		public const string WebServicesProvider = "WebServicesProvider";
		#endregion
	}
	#endregion

	#region WebServices Categories class
	public sealed class WebServiceCategories
	{
		#region Ion.Services.Web
		public const string WebServerServiceCategory = "9843BAD1-0C66-4986-BD7E-8C90EE9122A3";
		public const string WebServicesProviderCategory = "3CADBCC6-2E52-4a5f-B296-D5CED58093C3";
		#endregion
	}
	#endregion
}
