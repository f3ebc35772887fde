/*
 * Turns decoder keyboard requests, addressed by tile strings, into display and camera actions. The
 * tile operations look up the display manager service on first use and cache it in
 * m_DisplayManager. They then either ask it to select or step tiles and data sources, or use
 * GetOnvifClientForTile to find the PTZ-enabled ONVIF source shown on a tile and drive that camera
 * through a cached OnVifClientHelper. A data source change is written as a property on the display
 * manager and saved. The tile operations catch every exception and report failure to callers only
 * as false, 0 or null.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Ion.Services.Media
{
    [DisplayName("PTZ Keyboard Manager Service")]
    [Description("PTZ Keyboard Manager Service")]
    [ServiceIdentifier("DecoderUIControllerService")]
    [ServiceVersion("1.0")]
    [HealthCheck("DecoderUIControllerService", "Decoder UI Controller", "internalservice")]
    public class DecoderUIController : BaseService, IDecoderUIController
    {
        /// <summary>
        /// Passed as the timeout of each continuous move that SendPtzCommand starts; the stop sent
        /// for all-zero speeds does not use it.
        /// </summary>
        private const int c_DefaultPtzCmdTimeout = 10;      // Timeout in seconds

        /// <summary>
        /// Each tile operation looks this up on first use and keeps it. While the lookup returns
        /// null the field stays null, and the next call tries again. GetOnvifClientForTile assumes
        /// it is already set.
        /// </summary>
        private IDisplayManager m_DisplayManager;
        private IServiceManager m_ServiceManager = ServiceManager.GetInstance();
        /// <summary>
        /// Helpers keyed by data source Id, so repeated commands to the same camera reuse one
        /// helper. This class adds entries but does not remove them.
        /// </summary>
        private Dictionary<int, OnVifClientHelper> m_OnvifHelpers = new Dictionary<int, OnVifClientHelper>();

        public DecoderUIController()
            : base("decoderuicontroller", true)
        { }

        public override bool InitializeDatabase()
        {
            return true;
        }

        /// <summary>
        /// If base initialization returns false or throws, the service is marked critical, gets an
        /// initialization error code and returns false. Only a clean base start sets the health
        /// state to healthy.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (false == base.Initialize())
                {
                    HealthCheckManager.GetInstance()[base.Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(base.Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[base.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(base.Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.TRACE_STARTUP, "Initialization error", e);
                return false;
            }

            HealthCheckManager.GetInstance()[base.Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        public override bool Validate()
        {
            return true;
        }

        #region IDecoderUIController

        /// <summary>
        /// An empty or null tile is replaced by "0" before it goes to the display manager, and that
        /// value reaches the caller through ref. An exception inside the call gives false.
        /// </summary>
        public bool SelectTile(ref string tile)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile))
            {
                tile = "0";
            }

            m_Logger.Log(TraceModule.TRACE_CONTROL, TraceLevel.STATUS, "Select tile " + tile);

            try
            {
                retVal = m_DisplayManager.SelectTile(tile);
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// The display manager receives tile by ref, so whatever value it leaves there is returned
        /// to the caller. Empty input is sent as "0", as in SelectTile, and any exception gives
        /// false.
        /// </summary>
        public bool SelectPreviousTile(ref string tile)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile))
            {
                tile = "0";
            }

            m_Logger.Log(TraceModule.TRACE_CONTROL, TraceLevel.STATUS, "Select previous tile (current = " + tile + ")");

            try
            {
                retVal = m_DisplayManager.SelectPreviousTile(ref tile);
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Same flow as SelectPreviousTile, stepping forward with the display manager's
        /// SelectNextTile.
        /// </summary>
        public bool SelectNextTile(ref string tile)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile))
            {
                tile = "0";
            }

            m_Logger.Log(TraceModule.TRACE_CONTROL, TraceLevel.STATUS, "Select next tile (current = " + tile + ")");

            try
            {
                retVal = m_DisplayManager.SelectNextTile(ref tile);
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Returns the Id of the data source shown on the tile. It returns 0 when the manager is
        /// missing, the tile is empty or "0", LocateTile returns false, or no source is assigned.
        /// Only displayIndex and outputIndex from LocateTile are used.
        /// </summary>
        public int GetDataSourceForTile(string tile)
        {
            int retVal = 0;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return 0;
            }

            if (string.IsNullOrEmpty(tile) || tile == "0")
            {
                return 0;
            }

            int displayBoard = -1;
            int displayIndex = -1;
            int outputIndex = -1;
            int windowIndex = -1;
            if (m_DisplayManager.LocateTile(tile, out displayBoard, out displayIndex, out outputIndex, out windowIndex))
            {
                IDataSource ds = m_DisplayManager.GetDatasourceForTile(displayIndex, outputIndex);
                retVal = ds == null ? 0 : ds.Id;
            }

            return retVal;
        }

        /// <summary>
        /// Assigns a source by writing the display manager's per-tile datasource property and
        /// saving it. datasource must parse as an integer: "0" is stored as -1, and any other value
        /// must lie in 1..DatasourceCount. Example: with 8 sources, "9" returns false, while "3" on
        /// a tile located at display 2, output 1 sets view_2:0.tile_1.datasource to 3. A
        /// non-numeric string throws inside the try, and the method returns false.
        /// </summary>
        public bool SelectDataSource(string tile, string datasource)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile) || string.IsNullOrEmpty(datasource))
            {
                return false;
            }

            m_Logger.Log(TraceModule.TRACE_CONTROL, TraceLevel.STATUS, "Select datasource " + datasource + " for tile " + tile);

            try
            {
                int displayBoard = -1;
                int displayIndex = -1;
                int outputIndex = -1;
                int windowIndex = -1;

                int index = Convert.ToInt32(datasource);
                if (index == 0)
                {
                    index = -1;
                }
                // The bool result is ignored here; the check below relies only on the index values
                // that LocateTile writes.
                m_DisplayManager.LocateTile(tile, out displayBoard, out displayIndex, out outputIndex, out windowIndex);

                if (displayIndex != -1 && outputIndex != -1)
                {
                    if (index == -1 || (index >= 1 && index <= m_DisplayManager.DatasourceCount))
                    {
                        var set = new Ion.Framework.Service.PropertyDescription("DataSource", String.Format("view_{0}:0.tile_{1}.datasource", displayIndex, outputIndex), AttributeStatus.ok);
                        set.Value = index;
                        (m_DisplayManager as IService).SetProperty(set);
                        (m_DisplayManager as IService).SaveProperties();
                        retVal = true;
                    }
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Asks the display manager for the source before the given Id (empty counts as 0) and
        /// applies it through SelectDataSource. datasource is rewritten with the new Id before the
        /// selection is tried, so the caller sees it even when SelectDataSource returns false.
        /// Non-numeric input throws before that assignment and leaves datasource unchanged.
        /// </summary>
        public bool SelectPreviousDataSource(string tile, ref string datasource)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(datasource))
            {
                datasource = "0";
            }

            try
            {
                int sourceId = Convert.ToInt32(datasource);
                sourceId = m_DisplayManager.GetPreviousDatasource(sourceId, true);
                datasource = sourceId.ToString();
                retVal = this.SelectDataSource(tile, datasource);
            }
            catch
            { }

            return retVal;
        }

        /// <summary>
        /// Same flow as SelectPreviousDataSource, stepping forward with GetNextDatasource.
        /// </summary>
        public bool SelectNextDataSource(string tile, ref string datasource)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(datasource))
            {
                datasource = "0";
            }

            try
            {
                int sourceId = Convert.ToInt32(datasource);
                sourceId = m_DisplayManager.GetNextDatasource(sourceId, true);
                datasource = sourceId.ToString();
                retVal = this.SelectDataSource(tile, datasource);
            }
            catch
            { }

            return retVal;
        }

        /// <summary>
        /// Any nonzero speed starts a continuous move with all three speeds narrowed to float. For
        /// example, pan 0.5, tilt 0, zoom 0 moves, while 0, 0, 0 sends a stop on all axes. Returns
        /// false when the tile does not map to a PTZ-enabled ONVIF source or the camera call
        /// throws.
        /// </summary>
        public bool SendPtzCommand(string tile, double panSpeed, double tiltSpeed, double zoomSpeed)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }

            m_Logger.Log(TraceModule.TRACE_CONTROL, TraceLevel.STATUS, String.Format("Pan {0}, tilt {1}, zoom {2}", panSpeed, tiltSpeed, zoomSpeed));

            try
            {
                OnVifClientHelper ovh;
                IDataSourceOnvif ds;
                retVal = this.GetOnvifClientForTile(tile, out ovh, out ds);
                    if (retVal)
                {
                    if (panSpeed != 0 || tiltSpeed != 0 || zoomSpeed != 0)
                    {
                        ovh.ContinuousMove(ds.ProfileToken, (float)panSpeed, (float)tiltSpeed, (float)zoomSpeed, c_DefaultPtzCmdTimeout);
                    }
                    else
                    {
                        ovh.StopPtz(ds.ProfileToken, true, true, true, true);
                    }
                    retVal = true;
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Returns the helper's preset list for the tile's profile token. It returns null when the
        /// manager or tile is missing, the tile has no PTZ-enabled ONVIF source, or the call
        /// throws.
        /// </summary>
        public List<PTZPreset> GetPresetsForTile(string tile)
        {
            List<PTZPreset> retVal = null;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(tile))
            {
                return null;
            }

            try
            {
                OnVifClientHelper ovh;
                IDataSourceOnvif ds;
                if (this.GetOnvifClientForTile(tile, out ovh, out ds))
                {
                    retVal = ovh.GetPresets(ds.ProfileToken);
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Compares presetToken exactly against the tokens in the list; a null list gives false.
        /// Each call fetches the list again through GetPresetsForTile.
        /// </summary>
        public bool IsPresetAvailable(string tile, string presetToken)
        {
            bool retVal = false;

            try
            {
                var presets = this.GetPresetsForTile(tile);
                if (presets != null)
                {
                    retVal = presets.Any(p => { return p.token == presetToken; });
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Both tile and presetToken must be non-empty. The preset is requested with speed 1 on
        /// pan, tilt and zoom.
        /// </summary>
        public bool GoToPresetForTile(string tile, string presetToken)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile) || string.IsNullOrEmpty(presetToken))
            {
                return false;
            }

            try
            {
                OnVifClientHelper ovh;
                IDataSourceOnvif ds;
                retVal = this.GetOnvifClientForTile(tile, out ovh, out ds);
                if (retVal)
                {
                    PTZSpeed speed = new PTZSpeed();
                    speed.PanTilt = new Vector2D { x = 1, y = 1 };
                    speed.Zoom = new Vector1D { x = 1 };
                    ovh.GotoPreset(ds.ProfileToken, presetToken, speed);
                    retVal = true;
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// tile and presetName must be non-empty, while presetToken may be empty or null. The
        /// helper's SetPreset is called with the tile's profile token.
        /// </summary>
        public bool SetPresetForTile(string tile, string presetName, string presetToken)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile) || string.IsNullOrEmpty(presetName))
            {
                return false;
            }

            // An empty token becomes null before reaching SetPreset; a null token passes through
            // as it is.
            presetToken = presetToken == "" ? null : presetToken;

            try
            {
                OnVifClientHelper ovh;
                IDataSourceOnvif ds;
                retVal = this.GetOnvifClientForTile(tile, out ovh, out ds);
                if (retVal)
                {
                    ovh.SetPreset(ds.ProfileToken, presetName, presetToken);
                    retVal = true;
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// tile and presetToken must be non-empty. The result is true once the tile resolves and
        /// RemovePreset returns without throwing.
        /// </summary>
        public bool RemovePresetForTile(string tile, string presetToken)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile) || string.IsNullOrEmpty(presetToken))
            {
                return false;
            }

            try
            {
                OnVifClientHelper ovh;
                IDataSourceOnvif ds;
                retVal = this.GetOnvifClientForTile(tile, out ovh, out ds);
                if (retVal)
                {
                    ovh.RemovePreset(ds.ProfileToken, presetToken);
                    retVal = true;
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        /// <summary>
        /// Picks the command string configured on the data source for the requested aux or wiper
        /// action and sends it for the tile's profile. A value outside the six handled cases leaves
        /// the command empty. An empty command or the literal "none" is not sent, yet the method
        /// still returns true, because retVal already holds the successful tile lookup.
        /// </summary>
        public bool SendAuxiliaryCommandForTile(string tile, AuxiliaryCommand auxCommand)
        {
            bool retVal = false;

            m_DisplayManager = m_DisplayManager == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") as IDisplayManager : m_DisplayManager;

            if (m_DisplayManager == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(tile))
            {
                return false;
            }

            try
            {
                OnVifClientHelper ovh;
                IDataSourceOnvif ds;
                retVal = this.GetOnvifClientForTile(tile, out ovh, out ds);
                if (retVal)
                {
                    string cmd = "";
                    switch (auxCommand)
                    {
                        case AuxiliaryCommand.Aux1On:
                            cmd = ds.PtzCommandAux1On;
                            break;

                        case AuxiliaryCommand.Aux1Off:
                            cmd = ds.PtzCommandAux1Off;
                            break;

                        case AuxiliaryCommand.Aux2On:
                            cmd = ds.PtzCommandAux2On;
                            break;

                        case AuxiliaryCommand.Aux2Off:
                            cmd = ds.PtzCommandAux2Off;
                            break;

                        case AuxiliaryCommand.WiperOn:
                            cmd = ds.PtzCommandWiperOn;
                            break;

                        case AuxiliaryCommand.WiperOff:
                            cmd = ds.PtzCommandWiperOff;
                            break;
                    }
                    if (false == String.IsNullOrEmpty(cmd) && cmd != "none")
                    {
                        ovh.SendAuxiliaryCommand(ds.ProfileToken, cmd);
                        retVal = true;
                    }
                }
            }
            catch (Exception)
            { }

            return retVal;
        }

        #endregion

        /// <summary>
        /// Succeeds only when the located source is an IDataSourceOnvif with DataType "videoonvif"
        /// and PtzEnabled set; otherwise it returns false with onvif null. The helper is cached by
        /// source Id and created from the source host on first use. Host, HTTP port, username and
        /// password are overwritten whenever any of them differs from the source, so configuration
        /// changes apply on the next command. m_DisplayManager must be non-null; the callers
        /// resolve it first.
        /// </summary>
        private bool GetOnvifClientForTile(string tile, out OnVifClientHelper onvif, out IDataSourceOnvif ds)
        {
            bool retVal = false;

            onvif = null;
            ds = null;

            int displayBoard = -1;
            int displayIndex = -1;
            int outputIndex = -1;
            int windowIndex = -1;
            m_DisplayManager.LocateTile(tile, out displayBoard, out displayIndex, out outputIndex, out windowIndex);

            if (displayIndex != -1 && outputIndex != -1)
            {
                ds = m_DisplayManager.GetDatasourceForTile(displayIndex, outputIndex) as IDataSourceOnvif;
                if (ds != null && ds.DataType == "videoonvif" && ds.PtzEnabled)
                {
                    if (false == m_OnvifHelpers.TryGetValue(ds.Id, out onvif))
                    {
                        onvif = OnVifClientHelper.GetInstance(ds.Host);
                        m_OnvifHelpers[ds.Id] = onvif;
                    }
                    if (ds.Host != onvif.Host || ds.HttpPort != onvif.HttpPort || String.Compare(ds.Username, onvif.Username) != 0 || String.Compare(ds.Password, onvif.Password) != 0)
                    {
                        onvif.Host = ds.Host;
                        onvif.HttpPort = ds.HttpPort;
                        onvif.Username = ds.Username;
                        onvif.Password = ds.Password;
                    }
                    retVal = true;
                }
            }

            return retVal;
        }
    }
}
