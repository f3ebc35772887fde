/*
 * Orders Onvif video resolutions by pixel area for sorting.
 */
using Ion.OnVif.Client;
using System.Collections.Generic;

namespace Ion.Services.Media.Common
{
    internal class VideoResolutionComparer : IComparer<Ion.OnVif.Client.VideoResolution>
    {
        #region IComparer Support

        public int Compare(Ion.OnVif.Client.VideoResolution v1, Ion.OnVif.Client.VideoResolution v2)
        {
            // Example: 1920x1080 (2,073,600 pixels) against 1280x720 (921,600) returns 1; only
            // identical sizes return 0.
            if (v1.Height == v2.Height && v1.Width == v2.Width)
                return 0;
            else if (v1.Height * v1.Width > v2.Height * v2.Width)
                return 1;
            else
                return -1;
        }

        #endregion

    }

}
