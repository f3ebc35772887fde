/*
 * PTZ contract tied to a writable camera. Move, pan and tilt take a PtzMove, while Zoom takes no
 * argument.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media
{
    public interface IPtz
    {
        ICamera Camera
        {
            get;
            set;
        }

        void Move(PtzMove move);
        void Pan(PtzMove move);
        void Tilt(PtzMove move);
        void Zoom();
    }
}
