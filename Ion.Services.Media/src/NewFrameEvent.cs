/*
 * Hands over a frame as the buffer slice that starts at startIndex and spans size bytes.
 */
namespace Ion.Services.Media
{
    public delegate void NewFrameEventHandler(object sender, byte[] buffer, int startIndex, int size);
}
