/*
 * Holds one display view's settings as a data object: whether it is static or a sequence, its
 * name, tile layout, custom layout, borders, content stretching and view sequence with its
 * interval. Both constructors run the same Initialize step. Each public setting carries a
 * PropertyAttribute that sets its attribute name, its limits and its read and write access. The
 * tile layout and border settings take their allowed values from TileLayoutHelper, through private
 * properties that the attributes name.
 */
using System;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media
{
    public class DisplayView : DataObject, IDisplayView
    {
        /// <summary>
        /// Whichever constructor builds the view, it ends in Initialize, so setup shared by both
        /// belongs there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisplayView(int id)
        {
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisplayView(DisplayViewConfiguration config)
        {
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
        }


        #region Metadata

        /// <summary>
        /// Only "static" and "sequence" are listed, as a fixed list; write access is INTERNAL, so
        /// it is not open like the other settings.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.type", PossibleValues = "static,sequence", IsPossibleValuesDynamic = false, IsExportable = false, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.INTERNAL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// MinSize 0 lets the name be empty; MaxSize caps it at 32 characters.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name", MinSize = 0, MaxSize = 32, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ALL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// PossibleValues holds the name of the private TileLayoutPossibleValues property, not the
        /// values; IsPossibleValuesDynamic true marks the list as coming from that property.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tilelayout", PossibleValues = "TileLayoutPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ALL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public string TileLayout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Private, but its name is tied to the TileLayout attribute's PossibleValues text, so
        /// renaming it means changing that text too.
        /// </summary>
        private string TileLayoutPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return TileLayoutHelper.CurrentTileLayoutList;
            }
        }

        /// <summary>
        /// Up to 512 characters, writable only at ADMIN level and left out of export.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customtilelayout", IsExportable = false, MaxSize = 512, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ADMIN, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public string CustomTileLayout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Follows the same pattern as TileLayout; its allowed values come from
        /// TileBordersPossibleValues below.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.tileborders", PossibleValues = "TileBordersPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ALL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public int TileBorders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Its name is tied to the TileBorders attribute's PossibleValues text; it returns
        /// TileLayoutHelper.TileBordersPossibleValues.
        /// </summary>
        private string TileBordersPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return TileLayoutHelper.TileBordersPossibleValues;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.stretchtilecontent", PossibleValues = "true,false", IsPossibleValuesDynamic = false, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ALL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public bool StretchTileContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [PropertyAttribute(ComponentAttributeName = "#.viewsequence", MaxSize = 32, ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ALL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public string ViewSequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The allowed range is 5 to 30 seconds, given as one text range; for example, 10 falls
        /// inside it and 3 does not.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.viewsequenceinterval", PossibleValues = "5 - 30", MeasuringUnit = "sec", ReadAccess = AccessLevel.ALL, WriteAccess = AccessLevel.ALL, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public int ViewSequenceInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        #endregion
    }
}
