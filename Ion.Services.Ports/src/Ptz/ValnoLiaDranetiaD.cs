/*
 * Variant of DranetiaD that passes its source and both pools to the base constructor, then
 * replaces the inherited m_HigherPresetId with 254.
 */
using Ion.Framework.Helpers;
using System;


namespace Ion.Services.Ports.Ptz
{
    public class ValnoLiaDranetiaD : DranetiaD
    {
        #region Constructors
        public ValnoLiaDranetiaD(String source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base(source, BufferListPool, BufferPool)
        {
            m_HigherPresetId = 254;
        }
        #endregion
    }
}
