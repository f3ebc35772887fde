/*
 * Normalizes the PTZ configuration tied to VideoPtzConfiguration.xml when the root node has child
 * elements. First it fixes four keys by hand, each write in its own TransactionScope that commits
 * after Enlist(true) succeeds. A null or empty ControlProtocol becomes the name of
 * PtzProtocol.none, a DefaultPreset or PtzId that is null or -1 becomes 1, and a null or empty
 * SerialPortId becomes none. It then guards the speed, tour, preset and proportional speed keys
 * with defaults, including BuiltIn, which is derived from the local board type and OEM id.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoPtzConfiguration.xml", "configuration.xsd")]
    public class VideoPtzConfiguration : Configuration
    {
        public VideoPtzConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                // Board type and OEM id are read once and used only for the BuiltIn default
                // further down.
                BoardInfoBoardType localBoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
                BoardInfoOemId localOemId = BoardInfoWrapper.GetOemId();

                if (base["ControlProtocol"] == null)
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["ControlProtocol"] = PtzProtocol.none.ToString();
                    ts.Complete();
                }
                else if (string.IsNullOrEmpty(Convert.ToString(base["ControlProtocol"])))
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["ControlProtocol"] = PtzProtocol.none.ToString();
                    ts.Complete();
                }

                if (base["DefaultPreset"] == null)
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["DefaultPreset"] = "1";
                    ts.Complete();
                }
                else if (Convert.ToString(base["DefaultPreset"]) == "-1")
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["DefaultPreset"] = "1";
                    ts.Complete();
                }

                // Null and empty are folded into one condition here, with the same outcome as for
                // ControlProtocol: the key ends up as none.
                if (base["SerialPortId"] == null || Convert.ToString(base["SerialPortId"]) == string.Empty)
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["SerialPortId"] = "none";
                    ts.Complete();
                }

                if (base["PtzId"] == null)
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["PtzId"] = "1";
                    ts.Complete();
                }
                else if (Convert.ToString(base["PtzId"]) == "-1")
                {
                    using TransactionScope ts = new TransactionScope(TransactionScopeOption.Required);
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    base["PtzId"] = "1";
                    ts.Complete();
                }

                GenericConfigurationGuard<int>("PtzSubId", 0);
                // MaxPanSpeed, AutoPatrolSpeed and MaxZoomSpeed are guarded as strings made from
                // 120, 100 and 3, while the tilt and focus limits use the int overload with 120.
                GenericConfigurationGuard<string>("MaxPanSpeed", 120.ToString());
                GenericConfigurationGuard<int>("MaxTiltSpeed", 120);
                GenericConfigurationGuard<int>("MaxFocusSpeed", 120);
                GenericConfigurationGuard<string>("AutoPatrolSpeed", 100.ToString());
                GenericConfigurationGuard<string>("MaxZoomSpeed", 3.ToString());
                // BuiltIn defaults to true only when the board type is one of the three listed and
                // the OEM id is one of the two listed; for example, a listed board with any other
                // OEM id gets false.
                GenericConfigurationGuard<bool>("BuiltIn", (localBoardType == BoardInfoBoardType.KX || localBoardType == BoardInfoBoardType.DM365_NAS || localBoardType == BoardInfoBoardType.DM368_NDVR) && (localOemId == BoardInfoOemId.RENNONOR || localOemId == BoardInfoOemId.Quasario));
                // Eight tour slots, Tour1 to Tour8, each default to an empty string.
                GenericConfigurationGuard<string>("Tour1", string.Empty);
                GenericConfigurationGuard<string>("Tour2", string.Empty);
                GenericConfigurationGuard<string>("Tour3", string.Empty);
                GenericConfigurationGuard<string>("Tour4", string.Empty);
                GenericConfigurationGuard<string>("Tour5", string.Empty);
                GenericConfigurationGuard<string>("Tour6", string.Empty);
                GenericConfigurationGuard<string>("Tour7", string.Empty);
                GenericConfigurationGuard<string>("Tour8", string.Empty);
                GenericConfigurationGuard<bool>("OverrideDefaultSpeed", false);
                GenericConfigurationGuard<bool>("BypassPresetCreation", false);
                GenericConfigurationGuard<bool>("OverrideMaximumNumberOfProgrammablePresets", false);
                // The override count defaults to int.MinValue and its flag above defaults to
                // false.
                GenericConfigurationGuard<int>("OverridedMaximumNumberOfProgrammablePresets", int.MinValue);
                GenericConfigurationGuard<bool>("EnableProportionalSpeed", false);
                GenericConfigurationGuard<int>("ProportionalSpeedRatio", 0);
                // Minimum pan and tilt speeds default to 50, below the 120 maximums guarded above.
                GenericConfigurationGuard<int>("MinPanSpeed", 50);
                GenericConfigurationGuard<int>("MinTiltSpeed", 50);
            }
        }
    }
}
