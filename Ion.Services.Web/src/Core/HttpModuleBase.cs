/*
 * Guards requests that need authentication until security has been set up. Remote callers may then
 * only change the password, while loopback callers and requests without authentication pass
 * through.
 */
using System;
using System.Net;
using System.Security;
using HttpServer.HttpModules;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Services.Core;

namespace Ion.Services.Web.Core
{
    public class HttpModuleBase : HttpModule
    {
        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            if(request.AuthenticationRequired)
            {
                bool securityInitialized = AccessControlService.IsSecurityInitialized;
                bool requestIsLoopback = IPAddress.IsLoopback(IPAddress.Parse(request.Headers["remote_addr"]));
                // Example: with security uninitialized, a remote request with
                // ?action=ChangePassword passes, since the value is lowercased before comparing. A
                // request with ?action=list throws SecurityException, and so does a query with no
                // action key, through actionCount staying 0.
                if (!securityInitialized && !requestIsLoopback)
                {
                    int actionCount = 0;
                    foreach(var key in request.QueryString.AllKeys)
                    {
                        if(String.Compare(key, "action", true) == 0)
                        {
                            actionCount += 1;
                            if(String.Compare(request.QueryString["action"].Value.ToLower(), "changepassword") != 0)
                            {
                                throw new SecurityException(StringTable.Load("E_SECURITY_NOT_INITIALIZED"));
                            }
                        }
                    }
                    if (actionCount == 0)
                    {
                        throw new SecurityException(StringTable.Load("E_SECURITY_NOT_INITIALIZED"));
                    }
                }
            }
            return true;
        }
    }
}
