using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;

using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// Defines the properties of a video playback input.
    /// 
    /// </summary>
    internal class BranoZoVideoPlaybackInput : DataObject, IVideoPlaybackInput
    {
        private readonly string m_Unit;
        private readonly string m_Input;

        /// <summary>
        /// Constructs a video playback input object.
        /// </summary>
        /// <param name="unit">unit name</param>
        /// <param name="input">input component name ("videoinput[_id]:boardId"</param>
        public BranoZoVideoPlaybackInput(string unit, string input)
        {
            m_Unit = unit;
            m_Input = input;
            if (!string.IsNullOrEmpty(m_Input))
            {
                // The board id is left unset when the input name is null or empty.
                m_BoardId = ServiceManager.GetRoundedBoardIdFromComponentName(m_Input);
            }

            // Must run after m_Input is assigned, because the input name becomes the component
            // name used for registration.
            RegisterDataObject();
        }

        /// <summary>
        /// Unit name
        /// </summary>
        public string Unit => m_Unit;

        /// <summary>
        /// Gets the BoardId of this Playback input.
        /// <remarks>
        /// Get method is overridden not to get the BoardId from DataConfiguration.
        /// </remarks>
        /// </summary>
        public override int BoardId { get => m_BoardId; set => m_BoardId = value; }

        /// <summary>
        /// Input name
        /// </summary>
        public string Input => m_Input;

        /// <summary>
        /// Uri to get playback stream
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.uri",
            IsExportable = false,
            ReadAccess = IonRole.User,
            ReadOnly = true,
            ServiceName = "VideoPlaybackService",
            HttpServiceName = "media",
            IsAttributeActiveProperty = "IsAttributeActive",
            MaxSize = 1024)]
        public string Uri
        {
            get
            {
                // For example, the input "videoinput_1:1000" yields
                // "/videoinput_1:1000/media.stm".
                return $"/{m_Input}/media.stm";
            }
        }

        private void RegisterDataObject()
        {
            DataConfiguration = new MemoryConfiguration(0);
            ComponentName = m_Input;
            // The board id becomes part of the registered attribute names.
            IncludeBoardId = true;
            AddPropertyRegInfo("Uri", IsAttributeActive);
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        private bool IsAttributeActive()
        {
            // Uri is active only when the product supports the "rtsp.media.playback" feature.
            return ProductManager.GetInstance().IsFeatureSupported("rtsp.media.playback") == true;
        }

        #region IDisposable implementation

        public override void Dispose()
        {
            ServiceManager.GetInstance().UnregisterComponentAttributes(this);
        }

        #endregion
    }
}
