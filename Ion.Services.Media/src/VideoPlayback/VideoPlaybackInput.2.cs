/*
 * Models one playback input as a data object whose Uri is exposed read-only over HTTP by the media
 * service.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;

namespace Ion.Services.Media.VideoPlayback
{
    class VideoPlaybackInput : DataObject, IVideoPlaybackInput
    {
        /// <summary>
        /// Unit and input are not stored, so Unit, Input and Uri stay null.
        /// </summary>
        public VideoPlaybackInput(string unit, string input)
        {
        }

        private void RegisterDataObject()
        {
        }

        public string Unit { get; }

        public string Input { get; }

        [Property(IsCodeDefined = true, ReadOnly = true, MaxSize = 1024,
                  ComponentAttributeName = "#.uri", ServiceName = "VideoPlaybackService", HttpServiceName = "media",
                  IsAttributeActiveProperty = nameof(IsAttributeActive), IsExportable = false, ReadAccess = EndpointType.HTTP)]
        public string Uri { get; }

        /// <summary>
        /// Referenced by IsAttributeActiveProperty on Uri; it always returns true.
        /// </summary>
        bool IsAttributeActive()
        {
            return true;
        }
    }
}
