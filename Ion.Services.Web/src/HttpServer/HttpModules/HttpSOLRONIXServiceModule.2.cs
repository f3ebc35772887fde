/*
 * Defines an HTTP module whose CanHandle accepts any URI and whose Process returns true without
 * reading the request, response or session. Dispose releases nothing.
 */
using Ion.Services.Web.Core;
using System;


namespace HttpServer.HttpModules
{
    public class HttpSOLRONIXServiceModule : HttpModuleBase
    {
        #region Constructor

        public HttpSOLRONIXServiceModule()
        {
        }
        #endregion

        #region IHttpModule Members
        public override void Dispose()
        {
        }

        /// <summary>
        /// Indicates of the module can handle a URL
        /// </summary>
        public override bool CanHandle(Uri uri)
        {
            // Returns true even for a null URI, because the argument is never read.
            return true;
        }

        public override bool Process(Ion.Framework.Http.IHttpRequest request, 
            Ion.Framework.Http.IHttpResponse response, 
            Ion.Framework.Http.IHttpSession session)
        {
            return true;
        }



        #endregion
    }
}
