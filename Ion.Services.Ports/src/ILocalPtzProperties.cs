/*
 * Callback signature reporting a PTZ keyboard and whether it is now connected.
 */
using Ion.Services.Media.Common;

namespace Ion.Services.Ports
{
    public delegate void PtzKeyboardConnectionChangedHandler(IPtzKeyboard keyboard, bool connected);
}
