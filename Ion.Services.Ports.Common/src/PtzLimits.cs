/*
 * Integer bounds for absolute positions, relative moves and speeds on each PTZ axis. Pan and tilt
 * span 0 to 35999, which is 36000 values. Zoom, focus and iris span 0 to 65535, and their relative
 * limits of ±65535 let one move go from 0 to 65535 or back.
 */
namespace Ion.Services.Ports.Common
{
    public class PtzLimits
    {
        public const int MINIMUM_PAN = 0;
        public const int MAXIMUM_PAN = 35999;
        /// <summary>
        /// Unary minus binds first, so this is (-35999)/2, and integer division truncates toward
        /// zero to give -17999, while the maximum is 18000.
        /// </summary>
        public const int MINIMUM_RELATIVE_PAN = -MAXIMUM_PAN/2;
        public const int MAXIMUM_RELATIVE_PAN = 18000;

        public const int MINIMUM_TILT = 0;
        public const int MAXIMUM_TILT = 35999;
        /// <summary>
        /// The same arithmetic gives -17999 for tilt.
        /// </summary>
        public const int MINIMUM_RELATIVE_TILT = -MAXIMUM_TILT/2;
        public const int MAXIMUM_RELATIVE_TILT = 18000;

        public const int MINIMUM_ZOOM = 0;
        public const int MAXIMUM_ZOOM = 65535;
        public const int MINIMUM_RELATIVE_ZOOM = -65535;
        public const int MAXIMUM_RELATIVE_ZOOM = 65535;

        public const int MINIMUM_FOCUS = 0;
        public const int MAXIMUM_FOCUS = 65535;
        public const int MINIMUM_RELATIVE_FOCUS = -65535;
        public const int MAXIMUM_RELATIVE_FOCUS = 65535;

        public const int MINIMUM_IRIS = 0;
        public const int MAXIMUM_IRIS = 65535;
        public const int MINIMUM_RELATIVE_IRIS = -65535;
        public const int MAXIMUM_RELATIVE_IRIS = 65535;

        /// <summary>
        /// Speeds run from 0 to 65535, and the relative speed limits have no negative side either.
        /// </summary>
        public const int MINIMUM_PAN_SPEED = 0; 
        public const int MAXIMUM_PAN_SPEED = 65535;
        public const int MINIMUM_RELATIVE_PAN_SPEED = 0; 
        public const int MAXIMUM_RELATIVE_PAN_SPEED = 65535; 

        public const int MINIMUM_TILT_SPEED = 0;
        public const int MAXIMUM_TILT_SPEED = 65535; 
        public const int MINIMUM_RELATIVE_TILT_SPEED = 0;
        public const int MAXIMUM_RELATIVE_TILT_SPEED = 65535; 

        public const int MINIMUM_ZOOM_SPEED = 0;
        public const int MAXIMUM_ZOOM_SPEED = 65535;
        public const int MINIMUM_RELATIVE_ZOOM_SPEED = 0;
        public const int MAXIMUM_RELATIVE_ZOOM_SPEED = 65535; 
    }
}
