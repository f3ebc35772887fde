/*
 * A PTZ keyboard with Start and Stop, a Connected state and a connection-changed event.
 */
namespace Ion.Services.Ports
{
    public interface IPtzKeyboard
    {
        bool Connected { get; }

        event PtzKeyboardConnectionChangedHandler OnConnectionChanged;

        void Start();
        void Stop();
    }
}
