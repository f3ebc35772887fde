using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using System.Collections.Generic;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// This ptz driver is the ValrolorE100HD implementation of the Dranetia-D protocol. 
    /// </summary>
    public class ValrolorE100HDDranetiaD : DranetiaD
    {
        #region Constructors
        public ValrolorE100HDDranetiaD(string source,
            SimpleObjectPool<PtzCommandBufferList> BufferListPool,
            SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base(source, BufferListPool, BufferPool)
        {
            // Highest preset id for this head; the base class uses m_HigherPresetId, and 99 here
            // differs from the other Valrolor heads.
            m_HigherPresetId = 99;

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Preset 31 is used as this head's home position, so preset 31 should not be handed out as
        /// an ordinary user preset.
        /// </summary>
        public override IPtzCommandBuffer MoveToHomePosition()
        {
            // Use the SMART function of the DRANETIA protocol to move
            // to the device specific home position. This function
            // will most likely be manufacturer specific.
            return Preset(31, DranetiaD.DranetiaPresetAction.Goto);
        }

        public override IPtzCommandBuffer SetHomePosition()
        {
            // Use the SMART function of the DRANETIA protocol to set 
            // the device specific home position. This function
            // will most likely be manufacturer specific.
            return Preset(31, DranetiaD.DranetiaPresetAction.Set);
        }

        /// <summary>
        /// A request of exactly pan and tilt, with no other element, becomes a Goto of preset 34.
        /// The requested values are then not sent to the head at all.
        /// </summary>
        public override PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            PtzCommandBufferList rv = null;

            int FromPanPosition = 0;
            int FromTiltPosition = 0;

            // Values.Count == 2 keeps requests that also carry zoom or other elements on the base
            // path, so those elements are not dropped.
            if (Values.TryGetValue(PtzPositionElement.Pan, out FromPanPosition) &&
               Values.TryGetValue(PtzPositionElement.Tilt, out FromTiltPosition) &&
               Values.Count == 2)
            {
                // pan and tilt position are requested.  Use a fast travel
                // preset.
                PtzCommandBufferList rv1 = m_CmdListPool.Checkout();
                rv1.Add(Preset(34, DranetiaD.DranetiaPresetAction.Goto));
                rv = rv1;
            }
            else
            {
                // normal use call parent objects implementation.
                rv = base.GotoPosition(Values);
            }

            return rv;
        }
        #endregion
    }
}
