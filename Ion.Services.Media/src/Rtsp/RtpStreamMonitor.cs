/*
 * Abstract base for RTP stream monitors: derived classes implement Start for a stream id and Stop,
 * and may override the E64 parameter-set properties, which default to empty strings, and SetDirty,
 * which does nothing here.
 */
using System;
using Ion.Framework;

namespace Ion.Services.Media.Rtsp
{
    internal abstract class RtpStreamMonitor
    {
        private IntPtr m_Handle = IntPtr.Zero;

        virtual public string E64Sps
        {
            get { return string.Empty; }
        }

        virtual public string E64Pps
        {
            get { return string.Empty; }
        }

        virtual public string E64Vps
        {
            get { return string.Empty; }
        }

        internal abstract void Start(uint StreamId);

        internal abstract void Stop();

        virtual public void SetDirty()
        {
        }
    }
}
