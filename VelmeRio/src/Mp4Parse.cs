/*
 * Declares plain data holders for values read from MP4 atoms: atom flags, codec configuration,
 * header fields and sample tables. The structs hold no logic, so their meaning comes from how the
 * reading code fills them.
 */
using System;
using System.Collections.Generic;

namespace VelmeRio
{ 
    #region Public Structures

    /// <summary>
    /// These are bit flags, so an atom can carry several at once; for example, Container | Skipper
    /// is 0x03. Test them with HasFlag or a mask.
    /// </summary>
    [Flags]
    public enum AtomFlags
    {
        None                = 0x00,
        Container           = 0x01,
        Skipper             = 0x02,
        Tagitem             = 0x04,
        Novern              = 0x08,
        Xtagitem            = 0x10,
        ContainerEnd        = 0x20
    }

    /// <summary>
    /// The parameter sets are held as raw byte arrays, and a default instance has null arrays.
    /// </summary>
    public struct AvcConfig
    {
        public byte Version;
        public byte AvcProfile;
        public byte ProfileCompatibility;
        public byte AvcLevel;
        public byte[] Sps;
        public byte[] Pps;
    }

    public struct CompositionOffsetEntry
    {
        public UInt32 SampleCount;
        public UInt32 CompositionOffset;
    }

    public struct HandlerData
    {
        public byte Version;
        public int Flags;
        public string ComponentType;
        public string ComponentSubType;
        public int ComponentManufacturer;
        public int ComponentFlags;
        public int ComponentFlagMask;
        public string ComponentName;
    }

    public struct HevcConfig
    {
        public byte Version;
        public byte[] Vps;
        public byte[] Sps;
        public byte[] Pps;
    }

    public struct MediaHeader
    {
        public byte Version;
        public UInt32 Flags;
        public UInt32 CreationTime;
        public UInt32 ModificationTime;
        /// <summary>
        /// Duration counts units of TimeScale, so a TimeScale of 90000 with a Duration of 180000 is
        /// two seconds.
        /// </summary>
        public UInt32 TimeScale;
        public UInt32 Duration;
        public UInt16 Language;
        public UInt16 Quality;
    }

    public struct MovieHeader
    {
        public byte Version;
        public UInt32 Flags;
        public UInt32 CreationTime;
        public UInt32 ModificationTime;
        public UInt32 TimeScale;
        public UInt32 Duration;
        public UInt32 PreferredRate;
        public UInt16 PreferredVolume;
        public byte[] Matrix;
        public UInt32 PreviewTime;
        public UInt32 PreviewDuration;
        public UInt32 PosterTime;
        public UInt32 SelectionTime;
        public UInt32 SelectionDuration;
        public UInt32 CurrentTime;
        public UInt32 NextTrackId;
    }

    public struct SampleSizeInfo
    {
        /// <summary>
        /// In the MP4 sample size table, a nonzero default size applies to every sample and the
        /// per-sample table is then empty.
        /// </summary>
        public uint DefaultSampleSize;
        public uint[] SampleSizeTable;
    }

    public struct SampleToChunkEntry
    {
        /// <summary>
        /// Each entry starts a run at this one-based chunk number, and the run lasts until the next
        /// entry's FirstChunk.
        /// </summary>
        public uint FirstChunk;
        public uint SamplesPerChunk;
        public uint SampleDescId;
    }

    public struct TimeToSampleEntry
    {
        /// <summary>
        /// This is a run-length entry: a SampleCount of 30 with a SampleDuration of 3000 at a
        /// TimeScale of 90000 means thirty samples of a thirtieth of a second each.
        /// </summary>
        public uint SampleCount;
        public uint SampleDuration;
    }

    public struct VideoSampleDescription
    {
        public UInt32 SampleSize;
        public string DataFormat;
        public UInt16 DataRef;
        public UInt16 Version;
        public UInt16 Revision;
        public UInt32 Vendor;
        public UInt32 TemporalQuality;
        public UInt32 SpatialQuality;
        public UInt16 Width;
        public UInt16 Height;
        public UInt32 HResolution;
        public UInt32 VResolution;
        public UInt32 DataSize;
        public UInt16 FrameCount;
        public string CompressorName;
        public UInt16 Depth;
        public UInt16 ColorTable;
        public List<AtomInfo> Extensions;
    }

    #endregion


}
