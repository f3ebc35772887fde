/*
 * Drives a decoder screen by tile: choosing tiles and their data sources, sending PTZ speeds,
 * managing presets by token and sending aux commands.
 */
using Ion.OnVif.Client;
using System.Collections.Generic;

namespace Ion.Services.Media.Common
{
    public interface IDecoderUIController
    {
        /// <summary>
        /// The tile is passed by ref so the method can write the resulting tile back to the caller.
        /// </summary>
        bool SelectTile(ref string tile);
        bool SelectPreviousTile(ref string tile);
        bool SelectNextTile(ref string tile);

        // copy screen  PTZ & Aux keys
        int GetDataSourceForTile(string tile);
        bool SelectDataSource(string tile, string datasource);
        bool SelectPreviousDataSource(string tile, ref string datasource);
        bool SelectNextDataSource(string tile, ref string datasource);
        bool SendPtzCommand(string tile, double panSpeed, double tiltSpeed, double zoomSpeed);
        List<PTZPreset> GetPresetsForTile(string tile);
        bool IsPresetAvailable(string tile, string presetToken);
        bool GoToPresetForTile(string tile, string presetToken);
        /// <summary>
        /// Presets are addressed by token; only setting a preset also takes a display name.
        /// </summary>
        bool SetPresetForTile(string tile, string presetName, string presetToken);
        bool RemovePresetForTile(string tile, string presetToken);

        // Add auxiliary controls
        bool SendAuxiliaryCommandForTile(string tile, AuxiliaryCommand auxCommand);

    }
}
