/*
 * File module that claims every URI and reports every request as processed. Its pre-processing and
 * page helpers return without acting, bandwidth always reads 0, and path lookup yields null.
 */
using System;
using System.Text;
using HttpServer.HttpModules;


namespace Ion.Services.Web.Core
{
	public class AltetixFileModule : FileModule
	{
		public override bool CanHandle(Uri uri)
		{
			// True for any URI, so this module accepts every request offered to it.
			return true;
		}

		public override void PreProcessRequest(Ion.Framework.Http.IHttpRequest request)
		{
		}

		public override bool Process(Ion.Framework.Http.IHttpRequest request, Ion.Framework.Http.IHttpResponse response, Ion.Framework.Http.IHttpSession session)
		{

			return true;
		}

		public void ProcessSilverIonPage(Ion.Framework.Http.IHttpRequest request, Ion.Framework.Http.IHttpResponse response, Ion.Framework.Http.IHttpSession session)
		{
		}

		public void ProcessMediaStorePage(Ion.Framework.Http.IHttpRequest request, System.Text.StringBuilder sb)
		{
		}

		public void ProcessRedirectStorageFile(string path, Ion.Framework.Http.IHttpRequest request, Ion.Framework.Http.IHttpResponse response, Ion.Framework.Http.IHttpSession session)
		{
		}

		public int InstanceBandwidth
		{
			get
			{
				return 0;
			}
			// Assigned values are discarded, so the getter still returns 0.
			set
			{
			}
		}

		protected override string GetPath(Uri uri)
		{
			// Null for any URI, so no file path is resolved.
			return null;
		}
	}
}
