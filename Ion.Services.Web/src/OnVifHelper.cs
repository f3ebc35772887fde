/*
 * Provides static accessors that fetch the service registered as "OnVifService" and cast it to one
 * of its interfaces (core, media, recording, PTZ, I/O, analytics). Each call looks the service up
 * again and caches nothing. A result is null if the manager is null, the service is absent, or it
 * lacks that interface.
 */
using Ion.Framework.Core;
namespace Ion.Services.Web
{
    internal static class OnVifHelper
    {
        public static IOnVifService GetInstance()
        {
            return ServiceManager.GetInstance()?.GetService("OnVifService") as IOnVifService;
        }
        public static IOnVifServiceMedia GetMediaInstance()
        {
            return ServiceManager.GetInstance()?.GetService("OnVifService") as IOnVifServiceMedia;
        }
        public static IOnVifServiceRecording GetRecordingInstance()
        {
            return ServiceManager.GetInstance()?.GetService("OnVifService") as IOnVifServiceRecording;
        }
        public static IOnVifServicePtz GetPtzInstance()
        {
            return ServiceManager.GetInstance()?.GetService("OnVifService") as IOnVifServicePtz;
        }
        public static IOnVifServiceIo GetIoInstance()
        {
            return ServiceManager.GetInstance()?.GetService("OnVifService") as IOnVifServiceIo;
        }
        public static IOnVifServiceAnalytic GetAnalyticInstance()
        {
            return ServiceManager.GetInstance()?.GetService("OnVifService") as IOnVifServiceAnalytic;
        }
    }
}
