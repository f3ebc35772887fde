/*
 * Contract for looking up listener bindings by port or board id, running an HTTP request
 * internally with a payload, and registering or removing HTTP modules.
 */
using HttpServer.HttpModules;
using Ion.Services.Core;
using System;

namespace Ion.Services.Web
{
    public interface IInternalWebServerService
    {
        ListenerBindingInfo GetListenerBindingInfo(Int32 port);
        ListenerBindingInfo GetListenerBindingInfoFromBoardId(Int32 boardId);
        void ExecuteInternalHttpRequest(String request, String payload);
        void RegisterHttpModule(HttpModule httpModule);
        void UnRegisterHttpModule(HttpModule httpModule);
    }
}
