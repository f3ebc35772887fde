/*
 * Three function-key states: not pressed, pressed and been pressed.
 */
namespace Ion.Services.Core
{
    public enum FKState
    {
        notpressed = 0,
        pressed = 1,
        beenpressed = 2,
    }
}
