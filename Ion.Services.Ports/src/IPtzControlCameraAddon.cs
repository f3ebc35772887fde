using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;

namespace Ion.Services.Ports
{
    /// <summary>
    /// Builds command buffers for lens features (iris, focus) that sit on top of a PTZ driver.
    /// </summary>
    public interface IPtzControlCameraAddon
    {
        String AddonName { get; }

        Int32 LogLevel { set; }

        IPtzCommandBuffer SetIrisLevel(int level);
        IPtzCommandBuffer Iris(PtzIrisCommand irisCommand);

        IPtzCommandBuffer AutoIris(bool on);
        IPtzCommandBuffer AutoFocus(bool on);

        LensFeatureMode CurrentAutoFocusMode { get; }
        LensFeatureMode CurrentAutoIrisMode { get; }
        List<LensFeatureMode> SupportedFocusModes { get; }
        List<LensFeatureMode> SupportedIrisModes { get; }

        // Until we can check the status of the PTZ device using a Ptz Command and the response we
        // receive.... we will run this function every time we send a ptz command and if we have new 
        // messages to send... provided that this function was called like this we can worry about
        // sending updates about position periodically.
        void ParseStatus(Byte[] Status, System.DateTime Timestamp, 
                         ref List<IPtzControlDriverMessage> Message);
    }
}
