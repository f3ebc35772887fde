/*
 * Presents the device's cellular modem and its first SIM as one cloud Cellular model, and converts
 * incoming model changes into property updates. The constructor asks the system service for the
 * first wireless WAN interface to name the section. It then binds mappers under two fixed
 * components, "system.cellular" and "system.sim_1". GetConfiguration reads every mapper into a
 * model with exactly one SIM entry. SetConfig goes the opposite direction, adding a PropertyInfo
 * to the caller's list for each non-null value.
 */
using System.Linq;
using System.Net.NetworkInformation;
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Network;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Services.Core.Common;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class CellularConfig
    {
        /// <summary>
        /// Both interface fields stay null when no Wwanpp interface is found, and that null
        /// triggers the fallbacks used for m_Id and m_Name.
        /// </summary>
        protected string m_CellInterface = null;
        protected string m_CellInterfaceName = null;

        protected string m_CompName = null;
        /// <summary>
        /// Id and Name are fixed read-only params, and SetConfig never writes them.
        /// </summary>
        protected ConfigurationParam m_Id = null;
        protected ConfigurationParam m_Name = null;
        protected ParamMapper m_Enabled = null;
        protected ParamMapper m_CellType = null;
        protected ParamMapper m_CellOperator = null;
        /// <summary>
        /// Bound under the cellular component, but reported and accepted on the SIM entry.
        /// </summary>
        protected ParamMapper m_Connected = null;

        protected string m_SimCompName = null;
        protected ConfigurationParam m_SimId = null;
        protected ParamMapper m_Number = null;
        protected ParamMapper m_State = null;
        protected ParamMapper m_Imei = null;
        protected ParamMapper m_Carrier = null;
        protected ParamMapper m_PreferredApn = null;
        protected ParamMapper m_DataEnabled = null;
        protected ParamMapper m_RoamingEnabled = null;

        public CellularConfig()
        {
            ISystemService systemService = ServiceManager.GetInstance().GetService("SystemService") as ISystemService;
            // The loop stops at the first Wwanpp interface, so when there are several, only that
            // one names the section.
            foreach (INetworkInterface netIface in systemService.GetNetworkInterfaces())
            {
                if (netIface.InterfaceType == NetworkInterfaceType.Wwanpp)
                {
                    m_CellInterface = netIface.ToString();
                    m_CellInterfaceName = netIface.InterfaceName;
                    break;
                }
            }

            m_CompName = "system.cellular";
            m_SimCompName = "system.sim_1";
            // With no such interface, Id falls back to "system.cellular" and Name to "Cellular".
            m_Id = new ConfigurationParam(m_CellInterface??m_CompName) { Readonly = true };
            m_Name = new ConfigurationParam(m_CellInterfaceName??"Cellular") { Readonly = true };
            m_Enabled = new ParamMapper(m_CompName + ".enabled", "enabled");
            m_CellType = new ParamMapper(m_CompName + ".type", "cellType");
            m_CellOperator = new ParamMapper(m_CompName + ".operator", "cellOperator");
            m_Connected = new ParamMapper(m_CompName + ".connected", "connected");

            // The SIM component is fixed to "sim_1", so this class binds only one SIM.
            m_SimId = new ConfigurationParam(m_SimCompName) { Readonly = true };
            m_Number = new ParamMapper(m_SimCompName + ".simnumber", "number");
            m_State = new ParamMapper(m_SimCompName + ".state", "state");
            m_Imei = new ParamMapper(m_SimCompName + ".imei", "imei");
            m_Carrier = new ParamMapper(m_SimCompName + ".carrier", "carrier");
            m_PreferredApn = new ParamMapper(m_SimCompName + ".preferredapn", "preferredApn");
            m_DataEnabled = new ParamMapper(m_SimCompName + ".dataenabled", "dataEnabled");
            m_RoamingEnabled = new ParamMapper(m_SimCompName + ".dataroamingenabled", "roamingEnabled");
        }

        /// <summary>
        /// Returns the component name rather than the interface-derived m_Id, so it stays
        /// "system.cellular" whether or not an interface was found.
        /// </summary>
        public string Id
        {
            get { return m_CompName; }
        }

        /// <summary>
        /// Each call builds a fresh model. Its Sims list always holds one entry, built from the
        /// sim_1 mappers plus m_Connected.
        /// </summary>
        public SystemNetworkConfigurationV1Cellular GetConfiguration()
        {
            return new SystemNetworkConfigurationV1Cellular()
            {
                Id = m_Id,
                Name = m_Name,
                Enabled = m_Enabled.GetConfigurationParam(),
                CellType = m_CellType.GetConfigurationParam(),
                CellOperator = m_CellOperator.GetConfigurationParam(),
                Sims = new System.Collections.Generic.List<SystemNetworkConfigurationV1Sim>()
                {
                    new SystemNetworkConfigurationV1Sim()
                    {
                        Id = m_SimId,
                        Number = m_Number.GetConfigurationParam(),
                        State = m_State.GetConfigurationParam(),
                        Imei = m_Imei.GetConfigurationParam(),
                        Carrier = m_Carrier.GetConfigurationParam(),
                        Connected = m_Connected.GetConfigurationParam(),
                        PreferredApn = m_PreferredApn.GetConfigurationParam(),
                        DataEnabled = m_DataEnabled.GetConfigurationParam(),
                        RoamingEnabled = m_RoamingEnabled.GetConfigurationParam()
                    }
                }
            };
        }

        /// <summary>
        /// A null cellular model, or null fields, add nothing, and Id and Name cannot be set here.
        /// </summary>
        internal void SetConfig(SystemNetworkConfigurationV1Cellular cellular, System.Collections.Generic.List<PropertyInfo> propertiesInfo)
        {
            if (cellular?.Enabled != null)
            {
                propertiesInfo.Add(m_Enabled.GenerateNewProperty(cellular?.Enabled));
            }
            if (cellular?.CellType != null)
            {
                propertiesInfo.Add(m_CellType.GenerateNewProperty(cellular?.CellType));
            }
            if (cellular?.CellOperator != null)
            {
                propertiesInfo.Add(m_CellOperator.GenerateNewProperty(cellular?.CellOperator));
            }

            // Only the first SIM in the incoming list is applied and any others are ignored. An
            // empty or null list skips every SIM field.
            var sim = cellular?.Sims?.FirstOrDefault();
            if (sim != null)
            {
                if (sim.Number != null)
                {
                    propertiesInfo.Add(m_Number.GenerateNewProperty(sim?.Number));
                }
                if (sim.State != null)
                {
                    propertiesInfo.Add(m_State.GenerateNewProperty(sim?.State));
                }
                if (sim.Imei != null)
                {
                    propertiesInfo.Add(m_Imei.GenerateNewProperty(sim?.Imei));
                }
                if (sim.Carrier != null)
                {
                    propertiesInfo.Add(m_Carrier.GenerateNewProperty(sim?.Carrier));
                }
                if (sim.Connected != null)
                {
                    // Connected is read from the SIM entry but written through the cellular-level
                    // mapper.
                    propertiesInfo.Add(m_Connected.GenerateNewProperty(sim?.Connected));
                }
                if (sim.PreferredApn != null)
                {
                    propertiesInfo.Add(m_PreferredApn.GenerateNewProperty(sim?.PreferredApn));
                }
                if (sim.DataEnabled != null)
                {
                    propertiesInfo.Add(m_DataEnabled.GenerateNewProperty(sim?.DataEnabled));
                }
                if (sim.RoamingEnabled != null)
                {
                    propertiesInfo.Add(m_RoamingEnabled.GenerateNewProperty(sim?.RoamingEnabled));
                }
            }
        }
    }
}
