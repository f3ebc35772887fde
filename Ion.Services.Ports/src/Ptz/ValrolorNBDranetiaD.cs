using Ion.Framework.Helpers;
using Ion.Framework;
using Ion.Services.Ports.Common;

using Ion.Services.Media.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// This ptz driver is the ValrolorNB implementation of the Dranetia-D protocol.
    /// </summary>
    public class ValrolorNBDranetiaD : DranetiaD
    {
        #region Constructors
        public ValrolorNBDranetiaD(string source,
            SimpleObjectPool<PtzCommandBufferList> BufferListPool,
            SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base(source, BufferListPool, BufferPool)
        {
            // Highest preset id for this head; it is one lower than the E100HD's 99.
            m_HigherPresetId = 98;
        }
        #endregion
    }
}
