/*
 * Abstracts the byte connection an RTSP client uses: connecting, timed reads, writing requests,
 * and closing or disposing.
 */
using Ion.Framework;
using System;

namespace VelmeRio
{
    internal interface IRtspClientTransport : IDisposable
    {
        bool IsConnected { get; }
        bool HasDataAvailable { get; }

        void Connect(int timeoutMs);
        int Read(byte[] buffer, int offset, int count, int timeoutMs);
        void WriteRtspRequest(byte[] request);
        void Close();
    }
}
