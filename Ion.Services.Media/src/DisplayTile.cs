/*
 * Exposes one tile of a display view as a data object holding the tile's data source and its OSD
 * selection. Its id is derived as viewId * 100 + tileId, so view 3, tile 7 gets 307. Initialize
 * registers "GetDisplayTileExports" with DisplayManagerService and sets the export cache name. The
 * config constructor runs Initialize after copying the owner location under the Semaphore lock.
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
    public class DisplayTile : DataObject, IDisplayTile
    {
        /// <summary>
        /// Ids stay distinct only while tileId lies in 0–99: view 1, tile 100 and view 2, tile 0
        /// both give 200. Both constructors use the same arithmetic, so either path yields the same
        /// id for the same pair.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public DisplayTile ( int viewId, int tileId )
            : base ( viewId * 100 + tileId )
        {
            Initialize ();
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public DisplayTile ( int viewId, int tileId, DisplayTileConfiguration config )
            : base ( viewId * 100 + tileId )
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
            DisplayManagerService.AddExportsToActiveConfigurationMethod ( DataObjectDefinitions_DisplayTile.DisplayTile_Name, "GetDisplayTileExports" );
            ExportCachableName = DataObjectDefinitions_DisplayTile.DisplayTile_Name;
        }

        [Property( ComponentAttributeName = "#.datasource", PossibleValues = "DataSourcePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.Int32 DataSource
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

        /// <summary>
        /// Reads the list from this object's own PrivateValues rather than from a
        /// DisplayManagerService list, so the choices are kept per tile object. Any exception from
        /// reading or casting the list reaches the caller.
        /// </summary>
        string DataSourcePossibleValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                try
                {
                    return String.Join ( ",", ( string [] ) PrivateValues.DataSourcePossibleValues.ToArray () );
                }
                catch ( Exception ex )
                {
                   throw ex;
                }                              
            }
        }

        /// <summary>
        /// An Int32 whose allowed values are the strings joined from DisplayManagerService.ListOsds
        /// by OsdPossibleValues.
        /// </summary>
        [Property( ComponentAttributeName = "#.osd", PossibleValues = "OsdPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin, HttpServiceName = "media", ServiceName = "DisplayManagerService", IsCodeDefined = true )]
        public   System.Int32 Osd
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

        string OsdPossibleValues
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return String.Join ( ",", ( string [] ) DisplayManagerService.ListOsds.ToArray () );
            }
        }
    }
}
