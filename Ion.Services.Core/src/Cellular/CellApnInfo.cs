using System.Reflection;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core.Commands;
using Ion.Services.Core.Data;

namespace Ion.Services.Core.Cellular
{
    public class CellApnInfo : DataObject, IApnInfo
    {
        #region Constructor/Destructor
        public CellApnInfo(CellularApnConfiguration cfg, CellCarrierInfo carrier)
            : base(new VariantList(cfg.Name, new VariantList { { "id", cfg.Id }, { "instance", cfg.Instance} }))
        {
            RegisterDataObject();
            Update(cfg);
            ApnConfig = cfg;

            Carrier = carrier;
            Createtimestamp = TimestampToApply;
        }
        public CellApnInfo(int apnId, CellCarrierInfo carrier, IApnInfo addInfo)
            : base(new VariantList(addInfo.Name, new VariantList { { "id", apnId }, { "instance", carrier.ApnCount + 1 } }))
        {
            RegisterDataObject();
            Update(addInfo);

            Carrier = carrier;
            ApnConfig = new CellularApnConfiguration(addInfo)
            {
                Carrier = carrier.Name,
                Plmn = carrier.Plmn.ToString(),
                Id = apnId,
                Instance = carrier.ApnCount + 1
            };
            UpdateConfig(addInfo, true);
            Createtimestamp = TimestampToApply;
        }
        #endregion

        #region Propeties
        /// <exclude />
        public int Instance
        {
            get { return ApnConfig.Instance; }
        }

        /// Access Point Name (APN) for this Multiple PDN (Public Data Network) connection. This value is on the table of activated COAM.
        [Property(ComponentAttributeName = "#.name", MaxSize = 64, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public string Name
        {
            get { return GetValueAsString(MethodInfo.GetCurrentMethod()); }
            set { SetValueAsString(value); }
        }

        /// Access Point Name (APN) for L2TP tunnel establishment
        [Property(ComponentAttributeName = "#.apn", MaxSize = 64, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public string Apn
        {
            get { return GetValueAsString(MethodInfo.GetCurrentMethod()); }
            set { SetValueAsString(value); }
        }

        /// The username clear text based on the authentication protocol of choice
        [Property(ComponentAttributeName = "#.username", MaxSize = 64, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public string Username
        {
            get { return GetValueAsString(MethodInfo.GetCurrentMethod()); }
            set { SetValueAsString(value); }
        }

        /// The password clear text based on authentication protocol
        [Property(ComponentAttributeName = "#.password", MaxSize = 512, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public string Password
        {
            get { return GetValueAsString(MethodInfo.GetCurrentMethod()); }
            set { SetValueAsString(value); }
        }

        /// The Public Data Network gateway IP address for Data sessions
        [Property(ComponentAttributeName = "#.proxy", MaxSize = 128, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public string Proxy
        {
            get { return GetValueAsString(MethodInfo.GetCurrentMethod()); }
            set { SetValueAsString(value); }
        }

        /// The customized port if needed for the PDG address
        [Property(ComponentAttributeName = "#.port", MinValue = 0, MaxValue = 65535, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public ushort Port
        {
            get { return GetBackingVariableValue<ushort>(MethodInfo.GetCurrentMethod()); }
            set { SetValue(value, MethodBase.GetCurrentMethod()); }
        }

        /// Mobile country code
        public int Mcc
        {
            get { return Carrier.Mcc; }
        }

        /// Mobile network code
        public int Mnc
        {
            get { return Carrier.Mnc; }
        }

        /// Carrier PLMN, based on mcc and mnc
        public int CarrierId
        {
            get { return Carrier.PlmnId; }
        }
        #endregion

        #region Private methods
        private void RegisterDataObject()
        {
            var viParams = new VariantList
            {
                { IonConstants.PARAMETER_SERVICEOBJECTNAME, "sceptrexservicemanager" },
#if WIN32
                { IonConstants.PARAMETER_METHODNAME, "className=Win32_COAM_APN,operation=instance" },
#else
                { IonConstants.PARAMETER_METHODNAME, "className=APN,operation=instance" },
#endif
                { "InstanceID", 1 } // the default for all managed modem
            };
            IonApplication.Application.InternalRequest("sceptrexservicemanager", "getwminfopropagated", false, out _, viParams, false, IonApplication.InternalInstance.Instance);
        }

        internal void Update(IApnInfo addInfo)
        {
            Name = addInfo.Name;
            Apn = addInfo.Apn;
            Username = addInfo.Username;
            Password = addInfo.Password;
            Proxy = addInfo.Proxy;
            Port = addInfo.Port;

            if (ApnConfig != null)
            {
                UpdateConfig(addInfo, false);
            }
        }

        private void UpdateConfig(IApnInfo addInfo, bool isNew)
        {
            ApnConfig.Name = addInfo.Name;
            ApnConfig.Apn = addInfo.Apn;
            ApnConfig.Username = addInfo.Username;
            ApnConfig.Password = addInfo.Password;
            ApnConfig.Proxy = addInfo.Proxy;
            ApnConfig.Port = addInfo.Port;

            if (isNew)
            {
                _ = ApnConfig.Save(false);
            }
            else
            {
                ApnConfig.Update(false);
            }
        }
        #endregion

        #region Private fields
        private CellularApnConfiguration ApnConfig;

        private CellCarrierInfo Carrier;
        #endregion
    }
}
