using System;
using System.Linq;

using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Framework;

using System.Collections.Generic;


using Ion.Services.Media.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// This ptz driver is the ValrolorDranetia implementation of the Dranetia-D protocol.  
    /// See the manufacture documentation for a more on the details.
    /// </summary>
    public class ValrolorDranetiaD : DranetiaD
    {
        #region Public Memebers
        public override PtzFeatures SupportedPtzFeatures
        {
            get
            {
                // Adds absolute positioning to whatever the base class supports, because GotoPan
                // and GotoTilt are overridden here.
                return base.SupportedPtzFeatures |
                       PtzFeatures.PositioningControl;
            }
        }

        /// <summary>
        /// In response to user experience feedback, we need to enable
        /// arrow key control for the Valrolor PTZ head, however this does
        /// so at great cost.  Some amount of a "taper stop" effect
        /// needs to be applied because the encoder resolution is so
        /// low.
        /// </summary>
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get
            {
                return base.SupportedPtzMoveOptions |
                       PtzMoveOptions.Direction |
                       PtzMoveOptions.PanTiltZoomStep;
            }
        }

        /// <summary>
        /// Always true: QueryPosition sends pan and tilt queries, and ProcessExtendedResponse
        /// decodes the replies.
        /// </summary>
        [Property
        (
        ComponentAttributeName = @"#.supportspositionquerying",
        IsPublic = true,
        ReadAccess = IonRole.User,
        HttpServiceName = "io",
        ServiceName = "PtzManager",
        IsExportable = false,
        ReadOnly = true
        )]
        public override bool SupportsPositionQuerying
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region ValrolorDranetiaD Constructors
        /// <summary>
        /// This constructor invokes the base class constructor passing in the 
        /// provided values for the source, BufferListPool and BufferPool.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="BufferListPool"></param>
        /// <param name="BufferPool"></param>
        public ValrolorDranetiaD(string source,
            SimpleObjectPool<PtzCommandBufferList> BufferListPool,
            SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base(source, BufferListPool, BufferPool)
        {
        }
        #endregion

        #region virtual member overrides
        /// <summary>
        /// This method will obtain the current PTZ position/state from
        /// the PTZ head.  This new PTZ position must be reflected
        /// within the PtzPositionInfo member within this layer.
        /// </summary>
        /// <returns></returns>
        public override PtzCommandBufferList QueryPosition()
        {
            PtzCommandBufferList vList = m_CmdListPool.Checkout();

            // Each query goes in its own pooled buffer. The pan and tilt replies are decoded
            // separately in ProcessExtendedResponse.
            IPtzCommandBuffer PanPosition = m_BufferPool.Checkout();
            IPtzCommandBuffer TiltPosition = m_BufferPool.Checkout();

            // Pan
            DranetiaD.Message.GetMessage(
                m_PtzId,
                (byte)0x00,
                (byte)0x51,
                (byte)0x00, (byte)0x00,
                ref PanPosition);
            // Tilt
            DranetiaD.Message.GetMessage(
                m_PtzId,
                (byte)0x00,
                (byte)0x53,
                (byte)0x00, (byte)0x00,
                ref TiltPosition);

            // Pan is queued before tilt. Each reply updates only its own axis, so the order only
            // sets which one is asked first.
            vList.Add(PanPosition);
            vList.Add(TiltPosition);

            return vList;
        }

        /// <summary>
        /// This method will return a list of commands responsible for
        /// retrieving version information.  The response will contain
        /// two messages to obtain the pan and tilt version numbers.
        /// </summary>
        /// <returns></returns>
        public override PtzCommandBufferList QueryVersion()
        {
            PtzCommandBufferList vList = m_CmdListPool.Checkout();

            // Preset 60 and 61 Goto requests ask the head for the pan and tilt firmware versions.
            // The replies arrive as extended responses and set m_PanVer and m_TiltVer.
            vList.Add(Preset(60,
                                        DranetiaD.DranetiaPresetAction.Goto));
            vList.Add(Preset(61,
                                        DranetiaD.DranetiaPresetAction.Goto));

            return vList;
        }

        /// <summary>
        /// See base comments
        /// </summary>
        /// <param name="LeftLimit"></param>
        /// <param name="RigthLimit"></param>
        /// <returns></returns>
        public override bool GetPanLimits(out int LeftLimit, out int RigthLimit)
        {
            // The valrolor dranetia head will report that it can go
            // left and right until 35350 which is not correct.
            // In fact the head hits the top stop early and thus
            // we use this cheap patch.
            LeftLimit = 0;
            // Returning false reports that no pan limits are available, so the zero values must
            // not be used as limits.
            RigthLimit = 0;

            return false;
        }

        /// <summary>
        /// See base comments.
        /// </summary>
        /// <param name="UpLimit"></param>
        /// <param name="DownLimit"></param>
        /// <returns></returns>
        public override bool GetTiltLimits(out int UpLimit, out int DownLimit)
        {
            // Tilt limits are in raw encoder counts, not angles. Up is numerically larger than
            // down.
            UpLimit = 35340;
            DownLimit = 9360;

            return true;
        }

        /// <summary>
        /// This method is responsible for providing the ptz step angle.  This step
        /// angle is critical for determining the maximum pan and tilt angles.
        /// 
        /// This specific ptz driver will support two different versions.  Version
        /// differentiation is achieved via the bit pattern within the head.  Each
        /// version is represented by a uint16 within the pan and tilt encoders.
        /// </summary>
        /// <param name="PanStep">Angular step within the pan axis</param>
        /// <param name="TiltStep">Angular step within the tilt axis</param>
        /// <returns></returns>
        public override bool GetStepAngle(out int PanStep, out int TiltStep)
        {
            // By determination of the pan version we will
            // know what step angle to support and expose.
            if (m_PanVer < 200)
            {
                PanStep = 140;
                TiltStep = 12;
            }
            else
            {
                PanStep = 2;
                TiltStep = 2;
            }

            return true;
        }

        /// <summary>
        /// Iris function expect a call to be made to set the lens to 'auto'.
        /// For this particular PTZ driver, the iris does not go to auto, after
        /// iris 'sets' it stops, we need to extend the timeout because only a
        /// stop will allow another call to be made to set the IRIS.
        /// </summary>
        /// <returns>Timeout value in ms</returns>
        public override int GetIrisTimeout()
        {
            // Value in milliseconds.
            return 500;
        }

        /// <summary>
        /// This method will execute the GotoPosition command on the pan axis of the
        /// PTZ head.  This method has been overridden from the base implementation
        /// to account for two different versions of the DRANETIA PTZ drivers.
        /// </summary>
        /// <param name="Pan"></param>
        /// <returns></returns>
        protected override IPtzCommandBuffer GotoPan(UInt32 Pan)
        {
            Byte mHi;
            Byte mLo;

            // The same version split as GetStepAngle. Before any version reply, the pre-200
            // scaling is used.
            if (m_PanVer < 200)
            {
                // Earlier versions of the Valrolor Dranetia use pan encoder counts
                // in the range [0 - 70], after we were provided with the Pan
                // we must scale the value between the library and PTZ encoder.
                UInt32 tempPan = 0;

                // A Pan of 0 maps to count 0 instead of (36000 * 5 / 700) = 257. Angles are in
                // hundredths of a degree and run opposite to the encoder. Example: Pan 9000 gives
                // 27000 * 5 / 700 = 192.86, which rounds to 193.
                if (Pan != 0)
                {
                    Double Position = Pan;
                    Position = ((36000 - Position) * 5.0 / 700.0);
                    tempPan = (UInt32)(Position + 0.5);
                }
                // The count is clamped to 260 and sent as two bytes, high byte first.
                tempPan = System.Math.Min(260, System.Math.Max(0, tempPan));
                mHi = (byte)((tempPan >> 8) & 0x00FF);
                mLo = (byte)((tempPan) & 0x00FF);
            }
            else
            {
                // later versions of the Valrolor Dranetia use pan encoder counts in the
                // range [0 - 28799] scale the value accordingly
                UInt32 tempPan = 0;

                if (Pan != 0)
                {
                    // Integer arithmetic, 0.8 counts per hundredth of a degree, reversed. Example:
                    // Pan 9000 gives 27000 * 4 / 5 = 21600. Pan 0 gives 0, not 28800.
                    tempPan = (36000 - Pan) * 4 / 5;
                }
                tempPan = System.Math.Min(28799, System.Math.Max(0, tempPan));
                mHi = (byte)((tempPan >> 8) & 0x00FF);
                mLo = (byte)((tempPan) & 0x00FF);
            }

            IPtzCommandBuffer rv = m_BufferPool.Checkout();

            // Goto pan position
            DranetiaD.Message.GetMessage(m_PtzId,
                                      0x00,
                                      (byte)0x4B,
                                      mHi, mLo, ref rv);

            return rv;
        }

        /// <summary>
        /// This method will execute the GotoPosition command on the tilt axis of the
        /// PTZ head.  This method has been overridden from the base implementation
        /// to account for two different versions of the DRANETIA PTZ drivers.
        /// </summary>
        /// <param name="Pan"></param>
        /// <returns></returns>
        protected override IPtzCommandBuffer GotoTilt(UInt32 Pan)
        {
            Byte mHi;
            Byte mLo;

            // Angles above 180.00 degrees become negative, so 27000 turns into -9000. Tilt is then
            // symmetric around the centre count.
            Int32 localPan = (Int32)Pan;
            if (localPan > 18000)
            {
                localPan -= 36000;
            }

            if (m_PanVer < 200)
            {
                // Centre is 830, and counts fall as the angle rises. Example: 3000 gives -250 +
                // 830 = 580. -9000 gives 1580, which the clamp brings down to 885.
                UInt32 tempPan = (UInt32)((localPan) * -25.0 / 300.0 + 830);
                tempPan = System.Math.Min(885, System.Math.Max(50, tempPan));
                mHi = (byte)((tempPan >> 8) & 0x00FF);
                mLo = (byte)((tempPan) & 0x00FF);
            }
            else
            {
                // Centre is 5000, at -160 counts per 300. Example: 3000 gives 5000 - 1600 = 3400.
                // -9000 gives 9800, which is clamped to 5301.
                UInt32 tempPan = (UInt32)((localPan * -160 / 300) + 5000);
                tempPan = Math.Min(5301u, System.Math.Max(300u, tempPan));
                mHi = (byte)((tempPan >> 8) & 0x00FF);
                mLo = (byte)((tempPan) & 0x00FF);
            }

            IPtzCommandBuffer rv = m_BufferPool.Checkout();

            // Goto tilt position
            DranetiaD.Message.GetMessage(m_PtzId,
                                      0x00,
                                      (byte)0x4D,
                                      mHi, mLo, ref rv);

            return rv;
        }
        #endregion

        #region DranetiaD.DranetiaPic Abstraction
        protected override void ProcessExtendedResponse(
            ref List<IPtzControlDriverMessage> Message)
        {
            // There could be a PTZ heads that doesn't respond to
            // pan or tilt position query, to avoid any potential
            // burps in motion control, we don't respond to that
            // request.  The subsequent timer cycle will yield
            // queries to both pan and tilt at once.
            if ((byte)0x59 ==
                m_IncommingData[3])
            {
                // Pan position response
                UInt32 Position =
                    (UInt32)((m_IncommingData[4] << 8) | (m_IncommingData[5] << 0));
                // The raw count is stored. The message's Value getter converts it to hundredths of
                // a degree when read.
                Message.Add(new ValrolorDranetiaControlerPanPositionMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.Pan,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = Position
                });

                // m_PtzPositionInfo keeps the raw encoder count, not the converted angle.
                m_PtzPositionInfo.PanPosition = (int)Position;
            }
            else if ((byte)0x5B ==
                     m_IncommingData[3])
            {
                // Tilt position response
                UInt32 Position =
                    (UInt32)((m_IncommingData[4] << 8) | (m_IncommingData[5] << 0));
                Message.Add(new ValrolorDranetiaControlerTiltPositionMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.Tilt,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = Position
                });

                m_PtzPositionInfo.TiltPosition = (int)Position;
            }
            else if ((byte)0x6C
                     == m_IncommingData[3])
            {
                // In the event that PanVersionResponse is
                // recieved, it contains the version of the
                // pan head in three digits [e.g. xxx] where
                // 1.00 = 100, 2.00 = 200
                UInt32 vFirmware;

                // A low byte of 100 or more is read as a 16-bit number. Otherwise the bytes are
                // read as major and minor parts. Example: bytes 2 and 10 give 210, shown as
                // "2.10".
                if (100 <= m_IncommingData[5])
                {
                    vFirmware = (UInt32)((m_IncommingData[4] << 8) |
                                          (m_IncommingData[5] << 0));
                }
                else
                {
                    vFirmware = (UInt32)((m_IncommingData[4] * 100) +
                                         (m_IncommingData[5] * 1));
                }

                // This value switches GetStepAngle, GotoPan and GotoTilt to the new scaling once
                // it reaches 200.
                m_PanVer = vFirmware;

                // ToString uses the current culture, so the decimal separator may not be a dot.
                String vData = ((float)vFirmware / 100).ToString("0.00");
                Message.Add(new DranetiaControlerMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.PanFirmwareVersion,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = vData
                });
            }
            else if ((byte)0x6E ==
                m_IncommingData[3])
            {
                // Tilt version response
                UInt32 vFirmware;
                if (100 <= m_IncommingData[5])
                {
                    vFirmware = (UInt32)((m_IncommingData[4] << 8) |
                                          (m_IncommingData[5] << 0));
                }
                else
                {
                    vFirmware = (UInt32)((m_IncommingData[4] * 100) +
                                         (m_IncommingData[5] * 1));
                }

                // m_TiltVer is stored here, but the scaling choices elsewhere only depend on
                // m_PanVer.
                m_TiltVer = vFirmware;

                String vData = ((float)vFirmware / 100).ToString("0.00");
                Message.Add(new DranetiaControlerMessage()
                {
                    m_MessageType = IPtzControlDriverMessageType.TiltFirmwareVersion,
                    m_Timestamp = DateTime.UtcNow,
                    m_Value = vData
                });
            }
        }
        #endregion

        #region Valrolor Dranetia Controler Pan/Tilt Position Message

        /// <summary>
        /// This class represents a Valrolor Dranetia compatable controller event
        /// containing the pan position response
        /// </summary>
        class ValrolorDranetiaControlerPanPositionMessage : DranetiaD.DranetiaControlerMessage
        {
            /// <summary>
            /// Accessor to the position value contained in this event
            /// </summary>
            public override Object Value
            {
                get
                {
                    // Reverses the encoder direction and converts to hundredths of a degree. Raw 0
                    // stays 0. Example: raw 7200 gives 28800 - 7200 = 21600, then / 80 * 100 =
                    // 27000.
                    Int32 Position = Convert.ToInt32(base.Value);
                    if (0 != Position)
                    {
                        Position = 28800 - Position;
                    }
                    return (Int32)((Position / 80.0) * 100.0);
                }
            }
        }

        /// <summary>
        /// This class represents a Valrolor Dranetia compatable controller event
        /// containing the tilt position response.
        /// </summary>
        class ValrolorDranetiaControlerTiltPositionMessage : DranetiaD.DranetiaControlerMessage
        {
            /// <summary>
            /// Accessor to the position value contained in this event
            /// </summary>
            public override Object Value
            {
                get
                {
                    // Centre count 5000 maps to 0 degrees, at 3/160 degree per count. Example: raw
                    // 3400 gives 30.0, returned as 3000.
                    Double Position = ((5000 - Convert.ToInt32(base.Value)) * 3 / 160.0);
                    // Negative angles wrap into 0 to 360. Example: raw 5300 gives -5.625, which
                    // becomes 354.375 and is returned as 35437.
                    if (Position < 0)
                    {
                        Position = 360 + Position;
                    }
                    return (Int32)(Position * 100.0);
                }
            }
        }
        #endregion

        #region ValrolorDranetiaD Class Variables
        /// <summary>
        /// PanVer contains the version of the pan axis controller within
        /// the PTZ head expressed as 3 range [0 - 5000].  (1.00 = 100,
        /// and 10.00 = 1000.
        /// </summary>
        private UInt32 m_PanVer;

        /// <summary>
        /// TiltVer contains the version of the tilt axis controller within
        /// the PTZ head expressed as 3 range [0 - 5000].  (1.00 = 100,
        /// and 10.00 = 1000
        /// </summary>
        private UInt32 m_TiltVer;
        #endregion
    }
}
