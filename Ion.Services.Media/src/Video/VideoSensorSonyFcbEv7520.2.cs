/*
 * Defines VideoSensorSonyFcbEv7520 as VideoSensorSonyFcbEv7500 with one change:
 * DefogPossibleValues, which the Defog attribute names as its value list, is overridden to return
 * null.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv7520 : VideoSensorSonyFcbEv7500
    {
        #region Constructor(s)

        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEv7520()
        {
            
        }
       #endregion Constructor(s) //

        #region Public Properties

        /// <summary>
        /// Null, so the Defog attribute's dynamic value list is empty.
        /// </summary>
        public override string DefogPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        #endregion
        #region Private Methods
        #endregion Private Methods //
        #region Public Methods
        #endregion Public Methods // 
    }
}
