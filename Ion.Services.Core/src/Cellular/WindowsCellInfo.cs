/*
 * Exposes the state of one cellular network interface as read-only component properties. The
 * constructor names each property for registration and then registers the object with the
 * ServiceManager, so the names passed to AddPropertyRegInfo must match the property names below.
 * Each getter reads the interface live through a null-conditional access and falls back to a fixed
 * default when no interface was given.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using System;

namespace Ion.Services.Core.Cellular
{
    internal class WindowsCellInfo : ApiObject, ICellInfo, IApiComponent
    {
        private IonNetInterfaceCellular m_CellularInterface;
        private ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// The base class gets the parent component name with ".cellular" appended, so "system"
        /// becomes "system.cellular". If cellular is null, each property reports its default.
        /// </summary>
        public WindowsCellInfo(string parentComponent, IonNetInterfaceCellular cellular) : base(0, parentComponent + ".cellular", false)
        {
            m_CellularInterface = cellular;
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Connected");
            AddPropertyRegInfo("ConnectedToInternet");
            AddPropertyRegInfo("Type");
            AddPropertyRegInfo("Operator");
            AddPropertyRegInfo("SignalQuality");
            AddPropertyRegInfo("SignalLevel");
            AddPropertyRegInfo("IpAddresss");
            // Registration runs last, after all property names have been added.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool Enabled
        {
            get
            {
                return m_CellularInterface?.Enabled ?? false;
            }

            // The assigned value is discarded; the attribute marks the property as read-only.
            set
            {
                // Do Nothing
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.connected", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool Connected
        {
            get
            {
                return m_CellularInterface?.IsConnected ?? false;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.connectedtointernet", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool ConnectedToInternet
        {
            get
            {
                return m_CellularInterface?.IsConnectedToInternet ?? false;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.type", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public Framework.CellType Type
        {
            get
            {
                // With no interface, Type and SignalQuality both report the enum value 0.
                return m_CellularInterface?.CellType ?? 0;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.operator", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public string Operator
        {
            get
            {
                return m_CellularInterface?.Operator ?? "";
            }
        }


        [Ion.Framework.Property(ComponentAttributeName = "#.signalquality", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public Framework.SignalQuality SignalQuality
        {
            get
            {
                return m_CellularInterface?.SignalQuality ?? 0;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.signallevel", MeasuringUnit = "dBm", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public int SignalLevel
        {
            get
            {
                // With no interface, 0 is reported as the level in dBm.
                return m_CellularInterface?.SignalLevel ?? 0;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.ipaddress", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public string IpAddresss
        {
            get
            {
                return m_CellularInterface?.IPv4Address ?? "0.0.0.0";
            }
        }

        /// <summary>
        /// IpAddresss reads the address live from the interface, so the pushed value is discarded.
        /// </summary>
        public void UpdateIpAddress(System.Net.IPAddress newAddress)
        {
            // do nothing
        }
    }
}
