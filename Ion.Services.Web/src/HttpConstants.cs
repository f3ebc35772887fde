/*
 * Holds the fixed Guid that identifies the HTTP request logger store in framework logging.
 */
using System;

namespace Ion.Services.Web
{
	public sealed class HttpConstants
	{
		public HttpConstants()
		{ }


		#region Framework Log Constant
		/// <summary>
		/// http request Logger Store
		/// </summary>
		public static readonly Guid c_HttpRequestLoggerStoreId = new Guid("{7867F5C1-E9F6-4b29-939A-F960492DC12C}");
		#endregion
	}
}
