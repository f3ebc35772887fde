/*
 * Mutable holder pairing an item kind with a one-byte channel and a byte payload.
 */
namespace VelmeRio
{
    internal sealed class RtspIncomingItem
    {
        public RtspIncomingItemType Type { get; set; }
        public byte Channel { get; set; }
        public byte[] Data { get; set; }
    }
}
