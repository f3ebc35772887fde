/*
 * Registers a hosted service, through the class attributes, that exposes the tile, data-source,
 * PTZ and preset operations of IDecoderUIController. Each operation returns a fixed result without
 * reading its arguments: true for the bool methods, 0 for the data-source lookup and null for the
 * preset list. The ref parameters are never written, so callers get no tile or source state back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    [ServiceIdentifier("DecoderUIControllerService")]
    [DisplayName("PTZ Keyboard Manager Service")]
    [Description("PTZ Keyboard Manager Service")]
    [HealthCheck("DecoderUIControllerService", "Decoder UI Controller", "internalservice")]
    [ServiceVersion("1.0")]
    public class DecoderUIController : BaseService, IDecoderUIController
    {
        public DecoderUIController()
        {
        }

        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// The ref tile is left as passed in, so a caller reading it after the call sees its own
        /// value.
        /// </summary>
        public bool SelectTile(ref string tile)
        {
            return true;
        }

        public bool SelectPreviousTile(ref string tile)
        {
            return true;
        }

        public bool SelectNextTile(ref string tile)
        {
            return true;
        }

        /// <summary>
        /// Returns 0 for any tile name, null included.
        /// </summary>
        public int GetDataSourceForTile(string tile)
        {
            return 0;
        }

        public bool SelectDataSource(string tile, string datasource)
        {
            return true;
        }

        public bool SelectPreviousDataSource(string tile, ref string datasource)
        {
            return true;
        }

        public bool SelectNextDataSource(string tile, ref string datasource)
        {
            return true;
        }

        public bool SendPtzCommand(string tile, double panSpeed, double tiltSpeed, double zoomSpeed)
        {
            return true;
        }

        /// <summary>
        /// Callers get null here, not an empty list, and must check for it.
        /// </summary>
        public List<PTZPreset> GetPresetsForTile(string tile)
        {
            return null;
        }

        public bool GoToPresetForTile(string tile, string presetToken)
        {
            return true;
        }

        public bool SetPresetForTile(string tile, string presetName, string presetToken)
        {
            return true;
        }

        public bool RemovePresetForTile(string tile, string presetToken)
        {
            return true;
        }

        /// <summary>
        /// A true result comes with both out values set to null, so callers need to null-check
        /// them.
        /// </summary>
        private bool GetOnvifClientForTile(string tile, out OnVifClientHelper onvif, out IDataSourceOnvif ds)
        {
            onvif = null;
            ds = null;
            return true;
        }
    }
}
