/*
 * Names the configuration targets for setting, saving, reloading and resetting parameters and for
 * listing them, as lowercase strings that callers share.
 */
using System;

namespace Ion.Services.Web
{
    public sealed class HttpConfigurationTargetConstants
    {
        public HttpConfigurationTargetConstants()
        { }

        public static readonly String SetParams = "setparams";
        public static readonly String SaveParams = "saveparams";
        public static readonly String ReloadParams = "reloadparams";
        public static readonly String ResetParams = "resetparams";
        public static readonly String ParamList = "paramlist";
    }
}
