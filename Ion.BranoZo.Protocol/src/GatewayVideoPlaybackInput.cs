/*
 * Exposes one playback input as a registered data object. The constructor stores the unit and
 * input names, then registers the object under the input name with its board ID included. The
 * read-only Uri attribute is built from the input name and reported active only while the RTSP
 * playback feature check passes.
 */
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Media;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Protocol
{
    internal class GatewayVideoPlaybackInput : DataObject, IVideoPlaybackInput
    {
        private readonly string m_Unit;
        private readonly string m_Input;

        public GatewayVideoPlaybackInput(string unit, string input)
        {
            m_Unit = unit;
            m_Input = input;

            // Registration uses m_Input as the component name, so both fields must be set before
            // this call.
            this.RegisterDataObject();
        }

        public string Unit
        {
            get
            {
                return m_Unit;
            }
        }

        public string Input
        {
            get
            {
                return m_Input;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.uri",
            IsExportable = false,
            ReadAccess = IonRole.User,
            ReadOnly = true,
            HttpServiceName = "media",
            ServiceName = "VideoPlaybackService",
            IsAttributeActiveProperty = "IsAttributeActive",
            IsCodeDefined = true,
            MaxSize = 1024)]
        public string Uri
        {
            // Built on each read from the input name, e.g. input "cam1" gives "/cam1/media.stm"; a
            // null input is formatted as empty, giving "//media.stm".
            get { return string.Format("/{0}/{1}", m_Input, @"media.stm"); }
        }

        private void RegisterDataObject()
        {
            this.DataConfiguration = new MemoryConfiguration(0);
            this.ComponentName = m_Input;
            this.IncludeBoardId = true;

            // The URI attribute is active only while the product supports RTSP playback.
            this.AddPropertyRegInfo("Uri", IsAttributeActive);

            // Called last so the configuration, component name and Uri entry set above are in
            // place when the object is registered with the service manager.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        private bool IsAttributeActive()
        {
            // An unknown feature result (null) counts as unsupported.
            return ProductManager.GetInstance().IsFeatureSupported("rtsp.media.playback") ?? false;
        }
    }
}
