/*
 * Groups pooled command buffers. Reset checks every buffer in the list back into the pool given at
 * construction, then empties the list.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Ports.Ptz
{
    public class PtzCommandBufferList : List<IPtzCommandBuffer>, IResettable
    {
        private SimpleObjectPool<IPtzCommandBuffer> m_BufferPool;

        #region Constructors
        public PtzCommandBufferList(SimpleObjectPool<IPtzCommandBuffer> BufferPool)
        {
            m_BufferPool = BufferPool;
        }
        #endregion

        #region IResettable Members

        public void Reset()
        {
            foreach (IPtzCommandBuffer command in this)
            {
                m_BufferPool.Checkin(command);
            }

            // Clearing afterwards stops a later Reset from checking the same buffers in twice.
            Clear();
        }

        #endregion
    }
}
