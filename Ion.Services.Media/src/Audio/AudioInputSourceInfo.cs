using System;
using Ion.Framework;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    ///     Container class relative to a single audio input instance.
    /// </summary>
    internal class AudioInputSourceInfo
    {
        /// <summary>
        ///     Audio Input instance
        /// </summary>
        public object Instance = null;

        /// <summary>
        ///     Attribute mask of the audio input instance properties changed
        ///     since last check
        /// </summary>
        public PropertyNameList PNList = new PropertyNameList();
    }
}
