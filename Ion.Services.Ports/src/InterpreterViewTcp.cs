/*
 * Callback that receives bytes to send, with their length passed separately as a uint.
 */
namespace Ion.Services.Ports
{
    public delegate void InterpreterDataToSend(byte[] data, uint dataLen);
}
