
namespace Ion.Services.Ports.IO
{
    public enum InputPinState
    {
        /// <summary>
        /// UNKNOWN is -1, so SET is 0, the default value, not UNKNOWN.
        /// </summary>
        INPUT_PIN_UNKNOWN = -1,
        INPUT_PIN_SET = 0,
        INPUT_PIN_UNSET = 1,
        /// <summary>
        /// Name InputPin.State uses for the set state, the one it reports as "on".
        /// </summary>
        INPUT_PIN_OFF = INPUT_PIN_SET
    }
}
