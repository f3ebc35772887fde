/*
 * Defines console control event codes, valued 0 to 2 and then 5 and 6, plus a handler delegate
 * receiving one.
 */
namespace Loader
{
    internal delegate bool ConsoleEventHandlerDelegate(ConsoleHandlerEventCode eventCode);

    internal enum ConsoleHandlerEventCode : uint
    {
        CTRL_C_EVENT = 0,
        CTRL_BREAK_EVENT,
        CTRL_CLOSE_EVENT,
        CTRL_LOGOFF_EVENT = 5,
        CTRL_SHUTDOWN_EVENT
    }
}
