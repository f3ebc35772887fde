using System;
using System.Collections.Generic;
using System.Linq;

namespace VelmeRio
{
    /// <summary>
    /// Four-character codes for the boxes (atoms) of a QuickTime / ISO base media file. Each value
    /// must be exactly four ASCII characters, since the code is matched byte for byte against the
    /// type field that follows a box's size. Case matters: "avcC" and "hvcC" carry an upper-case
    /// final letter, and lower-casing them would stop them from ever matching.
    /// </summary>
    public class AtomTypes
    {
        /// <summary>
        /// File Type Atom
        /// </summary>
        public const string FileType = "ftyp";

        /// <summary>
        /// Movie resource(metadata) Atom
        /// </summary>
        public const string Movie = "moov";

        /// <summary>
        /// Movie data Atom
        /// </summary>
        public const string MovieData = "mdat";

        /// <summary>
        /// Atoms 'free', 'skip', and 'wide' are interchangeable; they are all free space
        /// </summary>
        public const string Free = "free";

        /// <summary>
        /// Atoms 'free', 'skip', and 'wide' are interchangeable; they are all free space
        /// </summary>
        public const string Skip = "skip";

        /// <summary>
        /// Atoms 'free', 'skip', and 'wide' are interchangeable; they are all free space
        /// </summary>
        public const string Reserved = "wide";

        /// <summary>
        /// Preview(poster) Atom
        /// </summary>
        public const string Preview = "pnot";

        /// <summary>
        /// Metadata Atom
        /// </summary>
        public const string Metadata = "meta";

        /// <summary>
        /// Profile Atom
        /// </summary>
        public const string Profile = "prfl";

        /// <summary>
        /// Clipping Atom
        /// </summary>
        public const string Clipping = "clip";

        /// <summary>
        /// User Data Atom
        /// </summary>
        public const string UserData = "udta";

        /// <summary>
        /// Movie Header Atom
        /// </summary>
        public const string MovieHeader = "mvhd";

        /// <summary>
        /// Trak Atom
        /// </summary>
        public const string Track = "trak";

        /// <summary>
        /// Color Table Atom
        /// </summary>
        public const string ColorTable = "ctab";

        /// <summary>
        /// Compressed Movie
        /// </summary>
        public const string CompressedMovie = "cmov";

        /// <summary>
        /// Rerefence Movie
        /// </summary>
        public const string ReferenceMovie = "rmra";

        /// <summary>
        /// Track Header Atom
        /// </summary>
        public const string TrackHeader = "tkhd";

        /// <summary>
        /// Track Aperture Atom
        /// </summary>
        public const string TrackApertureMode = "tapt";

        /// <summary>
        /// Track matte Atom
        /// </summary>
        public const string TrackMatte = "matt";

        /// <summary>
        /// Edit Atom
        /// </summary>
        public const string Edit = "edts";

        /// <summary>
        /// Track Reference Atom
        /// </summary>
        public const string TrackRef = "tref";

        /// <summary>
        /// QTSE - Track Exclude from Autoselection Atom
        /// </summary>
        public const string TrackExcludeAutoSelect = "txas";

        /// <summary>
        /// QTSE - Track load settings Atom
        /// </summary>
        public const string TrackLoadSettings = "load";

        /// <summary>
        /// Track Input Map Atom
        /// </summary>
        public const string TrackInputMap = "imap";

        /// <summary>
        /// Media Atom
        /// </summary>
        public const string Media = "mdia";

        /// <summary>
        /// Media header Atom
        /// </summary>
        public const string MediaHeader = "mdhd";

        /// <summary>
        /// Extended language tag Atom
        /// </summary>
        public const string ExtendedLanguage = "elng";

        /// <summary>
        /// Handler Reference Atom
        /// </summary>
        public const string HandlerRef = "hdlr";

        /// <summary>
        /// Media Information Atom
        /// </summary>
        public const string MediaInfo = "minf";

        /// <summary>
        /// Video media info
        /// </summary>
        public const string VideoMediaHeader = "vmhd";

        /// <summary>
        /// Data Information Atom
        /// </summary>
        public const string DataInfo = "dinf";

        /// <summary>
        /// Sample Table Atom
        /// </summary>
        public const string SampleTable = "stbl";

        /// <summary>
        /// Sound media info
        /// </summary>
        public const string SoundMediaHeader = "smhd";

        /// <summary>
        /// Sample Description Atom
        /// </summary>
        public const string SampleDescription = "stsd";

        /// <summary>
        /// Time To Sample Atom
        /// </summary>
        public const string TimeToSample = "stts";

        /// <summary>
        /// Composition Offset Atom
        /// </summary>
        public const string CompositionOffset = "ctts";

        /// <summary>
        /// Composition to Decode Atom
        /// </summary>
        public const string CompositionSLG = "cslg";

        /// <summary>
        /// Sync Sample Atom
        /// </summary>
        public const string SyncSample = "stss";

        /// <summary>
        /// Partial Sync Sample Atom
        /// </summary>
        public const string PartialSyncSample = "stps";

        /// <summary>
        /// Sample To Chunk Atom
        /// </summary>
        public const string SampleToChunk = "stsc";

        /// <summary>
        /// Sample Size Atom
        /// </summary>
        public const string SampleSize = "stsz";

        /// <summary>
        /// Chunk Offset Atom
        /// </summary>
        public const string ChunkOffset = "stco";

        /// <summary>
        /// 64-bit Chunk Offset Atom
        /// </summary>
        public const string ChunkOffset64 = "co64";

        /// <summary>
        /// Shadow Sync Atom
        /// </summary>
        public const string ShadowSync = "stsh";

        /// <summary>
        /// Sample Group Description Atom
        /// </summary>
        public const string SampleGroupDesc = "sgpd";

        /// <summary>
        /// Sample To Group Atom
        /// </summary>
        public const string SampleToGroup = "sbgp";

        /// <summary>
        /// Sample dependency flags Atom
        /// </summary>
        public const string SampleDependencyFlags = "sdtp";

        // VisualSampleEntry extensions

        /// <summary>
        /// Gamma Atom
        /// </summary>
        public const string VidExtGamma = "gama";

        /// <summary>
        /// Field Handling Atom
        /// </summary>
        public const string VidExtFieldHandling = "fiel";

        /// <summary>
        /// Default quantisation table extension of a Motion-JPEG visual sample entry.
        /// </summary>
        public const string VidExtDefQuantTable = "mjqt";

        /// <summary>
        /// Default Huffman table extension of a Motion-JPEG visual sample entry.
        /// </summary>
        public const string VidExtDefHuffTable = "mjht";

        /// <summary>
        /// Elementary stream Atom
        /// </summary>
        public const string VidExtElemStream = "esds";

        /// <summary>
        /// AVC decoder configuration record. It carries the H.264 SPS and PPS that a decoder needs
        /// before the first frame.
        /// </summary>
        public const string VidExtAvcConfig = "avcC";

        /// <summary>
        /// HEVC decoder configuration record. It carries the H.265 VPS, SPS and PPS that a decoder
        /// needs before the first frame.
        /// </summary>
        public const string VidExtHevcConfig = "hvcC";

        /// <summary>
        /// Pixel Aspect Ratio Atom
        /// </summary>
        public const string VidExtPixelAspectRatio = "pasp";

        /// <summary>
        /// Color Parameter Atom
        /// </summary>
        public const string VidExtColorParams = "colr";

        /// <summary>
        /// Clean Aperture (width/height) Atom
        /// </summary>
        public const string VidExtCleanAperture = "clap";

        /// <summary>
        /// Metadata Header Atom
        /// </summary>
        public const string MetadataHeader = "mhdr";

        /// <summary>
        /// Metadata Keys Atom
        /// </summary>
        public const string MetadataKeys = "keys";

        /// <summary>
        /// Metadata Items List Atom
        /// </summary>
        public const string MetadaItems = "ilst";

        /// <summary>
        /// Country Item Atom
        /// </summary>
        public const string CountryList = "ctry";

        /// <summary>
        /// Language Item Atom
        /// </summary>
        public const string LanguageList = "lang";

        /// <summary>
        /// Genre Item Atom
        /// </summary>
        public const string Genre = "gnre";
    }
}
