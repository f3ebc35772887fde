using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Web.OnVif.Ptz
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=ptz&format=text", false)]
    public class SetConfiguration : OnVifBase
    {
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.PTZConfiguration pTZConfigurationField;

        /// <remarks/>
        private bool forcePersistenceField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.actuate; }
        }

        public override string TranslateRequest()
        {
            // set configuration to ion
            Ion.Services.Web.OnVif.Common.PTZConfiguration oPtzConfig = OnVifHelper.GetPtzInstance().GetPtzConfiguration(this.pTZConfigurationField.token);
            if (oPtzConfig != null)
            {
                if (this.pTZConfigurationField.DefaultPTZSpeed != null)
                    oPtzConfig.DefaultPTZSpeed = this.pTZConfigurationField.DefaultPTZSpeed;

                if (this.pTZConfigurationField.DefaultPTZTimeout != null)
                {
                    oPtzConfig.DefaultPTZTimeout = this.pTZConfigurationField.DefaultPTZTimeout;

                    IPtzControl iPtz = ServiceManager.GetInstance().GetService("PtzManager") as IPtzControl;
                    if(iPtz != null)
                    {
                        string MoveCommandTimeout = this.pTZConfigurationField.DefaultPTZTimeout;

                        iPtz.EnableMoveCommandTimeout = true;

                        TimeSpan timeSpan = System.Xml.XmlConvert.ToTimeSpan(MoveCommandTimeout);
                        
                        iPtz.MoveCommandTimeout = Convert.ToInt32(timeSpan.TotalSeconds);
                    }
                }

                if (this.pTZConfigurationField.PanTiltLimits != null)
                    oPtzConfig.PanTiltLimits = this.pTZConfigurationField.PanTiltLimits;

                if (this.pTZConfigurationField.ZoomLimits != null)
                    oPtzConfig.ZoomLimits = this.pTZConfigurationField.ZoomLimits;

                oPtzConfig.Name = this.pTZConfigurationField.Name;
            }
            else
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            return string.Empty;
        }
        
        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.pTZConfigurationField.token, "PTZ");
            return this.SerializeXmlResponse(new SetConfigurationResponse(), 1024);
        }

        /// <remarks/>
        public Ion.Services.Web.OnVif.Common.PTZConfiguration PTZConfiguration
        {
            get
            {
                return this.pTZConfigurationField;
            }
            set
            {
                this.pTZConfigurationField = value;
            }
        }

        /// <remarks/>
        public bool ForcePersistence
        {
            get
            {
                return this.forcePersistenceField;
            }
            set
            {
                this.forcePersistenceField = value;
            }
        }
    }
}
