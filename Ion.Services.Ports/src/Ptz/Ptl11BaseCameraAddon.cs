/*
 * Builds the raw command frames used by the Ptl11 camera addons, and exposes lens-mode state that
 * the concrete addons fill in. Subclasses implement the interface members and call the three
 * protected builders. Each builder checks out a buffer from the pool given to the constructor,
 * then writes the device id, a command byte and a parameter byte. The parameter byte packs a
 * camera selector with a six-bit index. The mode fields and supported-mode lists are written only
 * by subclasses, and the public properties just read them.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    public abstract class Ptl11BaseCameraAddon  : IPtzControlCameraAddon
    {
        /// <summary>
        /// Written as the first byte of every frame. It is cast to byte, so only its low 8 bits
        /// reach the device.
        /// </summary>
        protected int m_PtzId;
        /// <summary>
        /// Only the value 1 sets bit 0x40 of the parameter byte in every builder below; any other
        /// value leaves it clear.
        /// </summary>
        protected int m_CamId;

        protected SimpleObjectPool<IPtzCommandBuffer> m_BufferPool;
        protected SimpleObjectPool<PtzCommandBufferList> m_CmdListPool;

        protected LensFeatureMode m_CurrentAutoFocusMode;
        protected LensFeatureMode m_CurrentAutoIrisMode;

        protected Ptl11 m_BaseCtrl;

        protected int m_LogLevel;
        
        public Ptl11BaseCameraAddon(int PtzId, int CamId, Ptl11 BaseCtrl, 
            SimpleObjectPool<IPtzCommandBuffer> BufferPool, SimpleObjectPool<PtzCommandBufferList> CmdListPool)
        {
            m_PtzId = PtzId;
            m_CamId = CamId;
            m_BaseCtrl = BaseCtrl;
            m_BufferPool = BufferPool;
            m_CmdListPool = CmdListPool;
        }
        //
        // Interface for IPtzControlCameraAddon
        public abstract string AddonName
        {
            get;
        }
        //
        // Interface for IPtzControlCamera restricted
        public abstract IPtzCommandBuffer SetIrisLevel(int level);
        public abstract IPtzCommandBuffer Iris(PtzIrisCommand irisCommand);
        public abstract IPtzCommandBuffer AutoIris(bool on);
        public abstract IPtzCommandBuffer AutoFocus(bool on);

        //
        // Interface for IPtzControlCameraAddon
        public abstract void ParseStatus(byte[] Status, DateTime Timestamp,
                                    ref List<IPtzControlDriverMessage> Message);
        //
        // IPtzControlCameraAddon Protected Variables
        protected List<LensFeatureMode> m_SupportedFocusModes = new List<LensFeatureMode>();
        protected List<LensFeatureMode> m_SupportedIrisModes = new List<LensFeatureMode>();

        public LensFeatureMode CurrentAutoIrisMode
        {
            get
            {
                return m_CurrentAutoIrisMode;
            }
        }
        public LensFeatureMode CurrentAutoFocusMode
        {
            get { return m_CurrentAutoFocusMode; }
        }
        public List<LensFeatureMode> SupportedFocusModes
        {
            // Returns the live list rather than a copy, so a caller that modifies it changes what
            // this addon reports.
            get { return m_SupportedFocusModes; }
        }
        public List<LensFeatureMode> SupportedIrisModes
        {
            get { return m_SupportedIrisModes; }
        }
        public Int32 LogLevel
        {
            set
            {
                m_LogLevel = value;
            }
        }
        /// <summary>
        /// Builds a 3-byte frame. The parameter byte has bit 0x80 set when On is true, bit 0x40 set
        /// for camera 1, and FlagId minus one in its low six bits. Example: FlagId 7, On true,
        /// camera 1 gives 0x80 | 0x40 | 0x06 = 0xC6. FlagId 0 becomes -1 and masks to 0x3F, and ids
        /// above 64 wrap.
        /// </summary>
        protected IPtzCommandBuffer ChangeToggleFlag(Int32 FlagId, Boolean On)
        {
            IPtzCommandBuffer Buffer;

            Buffer = m_BufferPool.Checkout();

            Buffer.Buffer[0] = (byte)m_PtzId;
            Buffer.Buffer[1] = 0x65;
            Buffer.Buffer[2] = (byte)((On ? (byte)0x80 : (byte)0x0) |
                                      (m_CamId == 1 ? (byte)0x40 : (byte)0x0) |
                                      ((FlagId-1) & 0x3F));
            Buffer.ValidSize = 3;

            return Buffer;
        }

        /// <summary>
        /// Builds a 4-byte frame whose index is Parameter plus one, the opposite offset to
        /// ChangeToggleFlag, so Parameter 2 on camera 0 gives 0x03. Value is cast to byte: 255
        /// stays 0xFF, 256 wraps to 0, and negative values keep only their low 8 bits.
        /// </summary>
        protected IPtzCommandBuffer SetCameraValue(Int32 Parameter, Int32 Value)
        {
            IPtzCommandBuffer Buffer;

            Buffer = m_BufferPool.Checkout();

            Buffer.Buffer[0] = (byte)m_PtzId;
            Buffer.Buffer[1] = 0x64;
            
            Buffer.Buffer[2] = (byte)((m_CamId == 1 ? (byte)0x40 : (byte)0x0) |
                                      ((Parameter+1) & 0x3F));
            Buffer.Buffer[3] = (byte)Value;
            Buffer.ValidSize = 4;

            return Buffer;
        }

        /// <summary>
        /// Uses the same layout as SetCameraValue under its own command byte, but the index is
        /// Parameter plus 31, masked to six bits. Parameter 1 gives 0x20, and Parameter 33 wraps to
        /// 0.
        /// </summary>
        protected IPtzCommandBuffer SetExtendedValue(Int32 Parameter, Int32 Value)
        {
            IPtzCommandBuffer Buffer;

            Buffer = m_BufferPool.Checkout();

            Buffer.Buffer[0] = (byte)m_PtzId;
            Buffer.Buffer[1] = 0x6E;

            Buffer.Buffer[2] = (byte)((m_CamId == 1 ? (byte)0x40 : (byte)0x0) |
                                      ((Parameter + 31) & 0x3F));
            Buffer.Buffer[3] = (byte)Value;
            Buffer.ValidSize = 4;

            return Buffer;
        }
    }
}
