/*
 * Exposes a display output's settings as a data object: connection state, background color,
 * resolution, orientation, overlay visibility, stream details, selected view and tile id display.
 * Constructors and Initialize follow the same pattern as DisplayOsd, registering
 * "GetDisplayOutputExports" with DisplayManagerService and setting the export cache name. Allowed
 * values are either literal lists or names of private members that join DisplayManagerService
 * lists; for Resolution, the named list is itself a stored property. Access levels differ per
 * property rather than being Admin throughout.
 */
#pragma warning disable 108, 114
#region Using Directives

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Framework.Service;

using Ion.Services.Core;
using Ion.Services.Media.Data;

#endregion

namespace Ion.Services.Media
{
    public class DisplayOutput : DataObject, IDisplayOutput
    {
        [MethodImpl( MethodImplOptions.NoInlining )]
        public DisplayOutput ( int id )
            : base ( id )
        {
            Initialize ();
        }

        /// <summary>
        /// Same sequence as the other display objects: a fresh instance id from InstanceIdProvider,
        /// locations copied under the Semaphore lock, then Initialize.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public DisplayOutput ( DisplayOutputConfiguration config )
            : base ( InstanceIdProvider.Create_InstanceId () )
        {
            lock ( Semaphore )
            {
                OwnerServiceLocation =  config.OwnerServiceLocation;
                DspLocation = this.OwnerServiceLocation ;        
            }
            Initialize ();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        void Initialize ()
        {
            // The definition name serves both as the registration key paired with the
            // "GetDisplayOutputExports" method name and as ExportCachableName.
            DisplayManagerService.AddExportsToActiveConfigurationMethod ( DataObjectDefinitions_DisplayOutput.DisplayOutput_Name, "GetDisplayOutputExports" );
            ExportCachableName = DataObjectDefinitions_DisplayOutput.DisplayOutput_Name;
        }

        /// <summary>
        /// Not exportable, and writable at Monitoring level instead of Admin, unlike Orientation
        /// and the view settings.
        /// </summary>
        [Property( ComponentAttributeName = "#.connected", PossibleValues = "true,false", IsPossibleValuesDynamic = false, IsExportable = false, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Monitoring, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   Boolean Connected
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Unboxing cast: a null or non-Boolean stored value throws here.
                return ( Boolean ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Unlike the OSD's UInt32 colors, this is a string chosen from BgColorPossibleValues, and
        /// it is writable at Operator level.
        /// </summary>
        [Property( ComponentAttributeName = "#.bgcolor", PossibleValues = "BgColorPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Operator, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.String BgColor
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( System.String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        string BgColorPossibleValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Comma-joins DisplayManagerService.ListAllBgColors. An empty list gives an empty
                // string, and a color name containing a comma would be indistinguishable from two
                // names.
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListAllBgColors.ToArray () );
            }
        }

        /// <summary>
        /// Unlike every other property in this class, no WriteAccess is given. Its allowed values
        /// are named as ResolutionPossibleValues, which is the stored property below rather than a
        /// computed join.
        /// </summary>
        [Property( ComponentAttributeName = "#.resolution", PossibleValues = "ResolutionPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, 
                               HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true, MaxSize = 16 )]
        public   System.String Resolution
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( System.String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Holds the resolution choices as stored data, readable and writable at Monitoring level.
        /// The list therefore changes through SetProperty rather than being derived from a
        /// DisplayManagerService list.
        /// </summary>
        [Property( ComponentAttributeName = "#.resolutionpossiblevalues", ReadAccess = AccessLevel.Monitoring, WriteAccess = AccessLevel.Monitoring, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.String ResolutionPossibleValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( System.String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// Stored as Int32 but limited to the literal list 0,90,180,270, and exportable; the
        /// unboxing cast needs an exact boxed Int32.
        /// </summary>
        [Property( ComponentAttributeName = "#.orientation", PossibleValues = "0,90,180,270", IsPossibleValuesDynamic = false, IsExportable = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.Int32 Orientation
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( System.Int32 ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        [Property( ComponentAttributeName = "#.overlayvisibility", PossibleValues = "OverlayVisibilityPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.String OverlayVisibility
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( System.String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        string OverlayVisibilityPossibleValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Comma-joins DisplayManagerService.ListAllOverlayVisibilities, so the allowed
                // overlay modes follow the service's list.
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListAllOverlayVisibilities.ToArray () );
            }
        }

        [Property( ComponentAttributeName = "#.showstreamdetails", PossibleValues = "true,false", IsPossibleValuesDynamic = false, IsExportable = false, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   Boolean ShowStreamDetails
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( Boolean ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        /// <summary>
        /// An Int32 whose allowed values come as strings from the list joined by
        /// SelectedViewPossibleValues.
        /// </summary>
        [Property( ComponentAttributeName = "#.selectedview", PossibleValues = "SelectedViewPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.Int32 SelectedView
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( System.Int32 ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }

        string SelectedViewPossibleValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListAllViewPossibleValues.ToArray () );
            }
        }

        /// <summary>
        /// A string restricted to the literal list none,local,global, and excluded from export like
        /// Connected and ShowStreamDetails.
        /// </summary>
        [Property( ComponentAttributeName = "#.showtileids", PossibleValues = "none,local,global", IsPossibleValuesDynamic = false, IsExportable = false, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   String ShowTileIds
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return ( String ) GetProperty ();
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                SetProperty ( value );
            }
        }
    }
}
