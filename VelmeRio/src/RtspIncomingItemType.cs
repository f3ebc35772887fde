/*
 * Lists the kinds of item an RTSP connection can deliver.
 */
using Ion.Framework;
using System.Security.Cryptography;

namespace VelmeRio
{
    internal enum RtspIncomingItemType
    {
        Response,
        InterleavedPacket,
        Rtp,
        ConnectionLost
    }
}
