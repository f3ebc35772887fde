/*
 * Packs camera and lens feature flags into fixed-size byte images: two-byte control structs and
 * one-byte status structs. Each struct uses explicit field offsets to lay typed flag fields over
 * its raw storage. The boolean properties set or clear single bits in place, and Data reads or
 * replaces the whole byte image at once. Control structs add a second byte that reuses one flag
 * bit of the same enum as an activation flag. Status structs have only the first byte.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Ion.Services.Core
{
    /// <summary>
    /// The short at offset 0 spans both flag bytes, so writing InternalData rewrites Byte1 and
    /// Byte2 together, and changing either flag byte changes InternalData.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 2)]
    public struct CameraFeatureControl
    {
        [FieldOffset(0)]
        short InternalData;

        [FieldOffset(0)]
        CameraFeatures Byte1;

        [FieldOffset(1)]
        CameraFeatures Byte2;
        

        /// <summary>
        /// Each property tests or changes only its own bit of Byte1 and leaves the others alone.
        /// For example, with CameraPower and HeaterPower both set, setting HeaterPower to false
        /// clears just that bit and CameraPower stays true.
        /// </summary>
        public bool CameraPower { get { return (Byte1 & CameraFeatures.CameraPower) == CameraFeatures.CameraPower; } set { if (value) { Byte1 |= CameraFeatures.CameraPower; } else { Byte1 &= ~CameraFeatures.CameraPower; } } }
        public bool HeaterPower { get { return (Byte1 & CameraFeatures.HeaterPower) == CameraFeatures.HeaterPower; } set { if (value) { Byte1 |= CameraFeatures.HeaterPower; } else { Byte1 &= ~CameraFeatures.HeaterPower; } } }
        public bool Wiper { get { return (Byte1 & CameraFeatures.Wiper) == CameraFeatures.Wiper; } set { if (value) { Byte1 |= CameraFeatures.Wiper; } else { Byte1 &= ~CameraFeatures.Wiper; } } }
        public bool Washer { get { return (Byte1 & CameraFeatures.Washer) == CameraFeatures.Washer; } set { if (value) { Byte1 |= CameraFeatures.Washer; } else { Byte1 &= ~CameraFeatures.Washer; } } }
        public bool Blower { get { return (Byte1 & CameraFeatures.Blower) == CameraFeatures.Blower; } set { if (value) { Byte1 |= CameraFeatures.Blower; } else { Byte1 &= ~CameraFeatures.Blower; } } }

        /// <summary>
        /// Uses the CameraPower bit position, but in Byte2, so it is independent of the CameraPower
        /// property on Byte1.
        /// </summary>
        public bool CameraActivation { get { return (Byte2 & CameraFeatures.CameraPower) == CameraFeatures.CameraPower; } set { if (value) { Byte2 |= CameraFeatures.CameraPower; } else { Byte2 &= ~CameraFeatures.CameraPower; } } }


        /// <summary>
        /// GetBytes returns the short's bytes in memory order, so element 0 is Byte1 and element 1
        /// is Byte2 on any platform. The setter accepts exactly two bytes and throws for any other
        /// length; a null array fails when Length is read.
        /// </summary>
        public byte[] Data { get { return System.BitConverter.GetBytes(InternalData); } set { if (value.Length == 2) { InternalData = BitConverter.ToInt16(value, 0); } else { throw new Exception("Invalid length of CameraFeatureControl value."); } } }

    }

    /// <summary>
    /// Single-byte counterpart of CameraFeatureControl, without the activation byte.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 1)]
    public struct CameraFeatureStatus
    {
        [FieldOffset(0)]
        CameraFeatures Byte1;

        public bool CameraPower { get { return (Byte1 & CameraFeatures.CameraPower) == CameraFeatures.CameraPower; } set { if (value) { Byte1 |= CameraFeatures.CameraPower; } else { Byte1 &= ~CameraFeatures.CameraPower; } } }
        public bool HeaterPower { get { return (Byte1 & CameraFeatures.HeaterPower) == CameraFeatures.HeaterPower; } set { if (value) { Byte1 |= CameraFeatures.HeaterPower; } else { Byte1 &= ~CameraFeatures.HeaterPower; } } }
        public bool Wiper { get { return (Byte1 & CameraFeatures.Wiper) == CameraFeatures.Wiper; } set { if (value) { Byte1 |= CameraFeatures.Wiper; } else { Byte1 &= ~CameraFeatures.Wiper; } } }
        public bool Washer { get { return (Byte1 & CameraFeatures.Washer) == CameraFeatures.Washer; } set { if (value) { Byte1 |= CameraFeatures.Washer; } else { Byte1 &= ~CameraFeatures.Washer; } } }
        public bool Blower { get { return (Byte1 & CameraFeatures.Blower) == CameraFeatures.Blower; } set { if (value) { Byte1 |= CameraFeatures.Blower; } else { Byte1 &= ~CameraFeatures.Blower; } } }

        /// <summary>
        /// Data is a new one-element array holding Byte1. The setter casts the byte straight to the
        /// enum without checking which bits are defined.
        /// </summary>
        public byte[] Data { get { return new byte[] { (byte)Byte1 }; } set { if (value.Length == 1) { Byte1 = (CameraFeatures)value[0]; } else { throw new Exception("Invalid length of CameraFeatureStatus value."); } } }
    }

    /// <summary>
    /// Same two-byte overlay as CameraFeatureControl, but holding lens flags.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 2)]
    public struct LenFeatureControl
    {
        [FieldOffset(0)]
        short InternalData;

        [FieldOffset(0)]
        LenFeatures Byte1;

        [FieldOffset(1)]
        LenFeatures Byte2;
        
        
        public bool AutoIris { get { return (Byte1 & LenFeatures.AutoIris) == LenFeatures.AutoIris; } set { if (value) { Byte1 |= LenFeatures.AutoIris; } else { Byte1 &= ~LenFeatures.AutoIris; } } }
        public bool AutoFocus { get { return (Byte1 & LenFeatures.AutoFocus) == LenFeatures.AutoFocus; } set { if (value) { Byte1 |= LenFeatures.AutoFocus; } else { Byte1 &= ~LenFeatures.AutoFocus; } } }

        /// <summary>
        /// The activation flag is stored in the AutoIris bit position of Byte2, apart from AutoIris
        /// in Byte1.
        /// </summary>
        public bool LenActivation { get { return (Byte2 & LenFeatures.AutoIris) == LenFeatures.AutoIris; } set { if (value) { Byte2 |= LenFeatures.AutoIris; } else { Byte2 &= ~LenFeatures.AutoIris; } } }


        /// <summary>
        /// Exactly two bytes in memory order: index 0 is Byte1 and index 1 is Byte2.
        /// </summary>
        public byte[] Data { get { return System.BitConverter.GetBytes(InternalData); } set { if (value.Length == 2) { InternalData = BitConverter.ToInt16(value, 0); } else { throw new Exception("Invalid length of LenFeatureControl value."); } } }
    }

    [StructLayout(LayoutKind.Explicit, Size = 1)]
    public struct LenFeatureStatus
    {
        [FieldOffset(0)]
        LenFeatures Byte1;

        public bool AutoIris { get { return (Byte1 & LenFeatures.AutoIris) == LenFeatures.AutoIris; } set { if (value) { Byte1 |= LenFeatures.AutoIris; } else { Byte1 &= ~LenFeatures.AutoIris; } } }
        public bool AutoFocus { get { return (Byte1 & LenFeatures.AutoFocus) == LenFeatures.AutoFocus; } set { if (value) { Byte1 |= LenFeatures.AutoFocus; } else { Byte1 &= ~LenFeatures.AutoFocus; } } }

        public byte[] Data { get { return new byte[] { (byte)Byte1 }; } set { if (value.Length == 1) { Byte1 = (LenFeatures)value[0]; } else { throw new Exception("Invalid length of LenFeatureStatus value."); } } }
    }
}
