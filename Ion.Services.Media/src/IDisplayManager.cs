using System.Collections.Generic;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    /// <summary>
    /// StartVideoOutput returns a session id that StopVideoOutput takes to end that output.
    /// </summary>
    public interface IDisplayManager : IDisplayManagerInfo
    {
        int StartVideoOutput(string identifier, string ip, int port);

        bool StopVideoOutput(int sessionId);

        /// <summary>
        /// The test result is returned as a string.
        /// </summary>
        string TestDataSourceConnection(string datasource);

        int GetTotalTileCount();

        /// <summary>
        /// Determines the complete location of a tile that may have completely
        /// non-contiguous identifiers.
        /// </summary>
        bool LocateTile(string tile, out int displayId, out int viewId, out int tileId, out int globalTileId);

        /// <summary>
        /// Select the specified tile. Sequence pauses.
        /// </summary>
        bool SelectTile(string tile);

        /// <summary>
        /// Select the previous tile. Sequence pauses.
        /// </summary>
        bool SelectPreviousTile(ref string tile);

        /// <summary>
        /// Select the next tile. Sequence pauses.
        /// </summary>
        bool SelectNextTile(ref string tile);

        /// <summary>
        /// Get a datasource for the specified tile. null is returned if the tile is anything other than
        /// defined and enabled.
        /// </summary>
        IDataSource GetDatasourceForTile(int viewId, int tileId);

        /// <summary>
        /// Get the id of the previous datasource that may or may not have an associated view, relative to
        /// the specified datasource. Disabled datasources are skipped if skipDisabled is true.
        /// 0 is returned if no more datasources are found.
        /// </summary>
        int GetPreviousDatasource(int datasourceId, bool skipDisabled);

        /// <summary>
        /// Get the id of the next datasource that may or may not have an associated view, relative to
        /// the specified datasource. Disabled datasources are skipped if skipDisabled is true.
        /// 0 is returned if no more datasources are found.
        /// </summary>
        int GetNextDatasource(int datasourceId, bool skipDisabled);

        /// <summary>
        /// Returns the display outputs or an empty collection e.g not null.
        /// </summary>
        IReadOnlyList<IDisplayOutput> GetDisplayOutputs();

        /// <summary>
        /// Gets a snapshot (jpeg) for the specified display output.
        /// <para>Throws <see cref="NotFoundException"/> if the output is not found.</para>
        /// </summary>
        byte[] GetDisplayOutputSnapshot(string output);
        
        /// <summary>
        /// Sets a snapshot (jpeg) for the specified display output.
        /// <para>Throws <see cref="NotFoundException"/> if the output is not found.</para>
        /// </summary>
        void SetDisplayOutputSnapshot(string output, byte[] image);
    }
}
