using System;

namespace Ion.Services.Web.OnVif.Imaging
{

    // NOTE: Generated code may require at least .NET Framework 4.6 or .NET Core/Standard 2.0.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("Capabilities", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class Capabilities1 {
        
        private System.Xml.XmlElement[] anyField;
        
        private bool imageStabilizationField;
        
        private bool imageStabilizationFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ImageStabilization {
            get {
                return this.imageStabilizationField;
            }
            set {
                this.imageStabilizationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageStabilizationSpecified {
            get {
                return this.imageStabilizationFieldSpecified;
            }
            set {
                this.imageStabilizationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetServiceCapabilities : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.preauth; }
        }
        
        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            GetServiceCapabilitiesResponse response = new GetServiceCapabilitiesResponse();

            response.Capabilities = new Capabilities1();
            response.Capabilities.ImageStabilization = false;
            response.Capabilities.ImageStabilizationSpecified = true;
            OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetServiceCapabilitiesImaging, OnVifService.Serialize(response));
            return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetServiceCapabilitiesImaging);
        }
        
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class GetServiceCapabilitiesResponse {
        
        private Capabilities1 capabilitiesField;
        
        /// <remarks/>
        public Capabilities1 Capabilities {
            get {
                return this.capabilitiesField;
            }
            set {
                this.capabilitiesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", 
        "sel=paramlist&format=noformat&internal=true", 
        false)]
    public class GetImagingSettings : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        private string videoSourceTokenField;
        
        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }

        private bool m_IrisRetrieved;

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            if (videoSourceTokenField != null && OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
            {
                throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.NoEntity, Soap.Common.SoapFaultDetail.NoSource);
            }

            GetImagingSettingsResponse response = new GetImagingSettingsResponse();

            response.ImagingSettings = new Ion.Services.Web.OnVif.Common.ImagingSettings20();
            
            Ion.Services.Ports.Common.IImagingControl imaging = null;
            Ion.Services.Ports.Common.IPtzControl ptz = (Ion.Services.Ports.Common.IPtzControl)Ion.Framework.Core.ServiceManager.GetInstance().GetService("PtzManager");
            if (ptz != null && ptz.IsPtzRegistered(videoSourceTokenField)) //maintain support for PTZ VIEW and PLAY until we depricate that operation
            {
                imaging = (Ion.Services.Ports.Common.IImagingControl)ptz;
            }
            else
            {
                imaging = Ion.Framework.Core.ServiceManager.GetInstance().GetService("VideoInputManagerService") as Ion.Services.Ports.Common.IImagingControl;
            }

            if (imaging != null)
            {
                Ion.Framework.ImagingFeatures features = imaging.SupportedImagingFeatures(videoSourceTokenField);
                Ion.Framework.Core.IServiceManager svcMgr = Ion.Framework.Core.ServiceManager.GetInstance();

                #region Focus mode and speed
                if (features.HasFlag(Ion.Framework.ImagingFeatures.LensFocusAvailable))
                {
                    Ion.Services.Ports.Common.LensFeatureMode mode = imaging.AutoFocusMode(videoSourceTokenField);
                    Ion.Framework.Logging.IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.OnVifService, Ion.Framework.Logging.TraceLevel.Debug, "OnVif:GetImagingSettings - ptz.AutoFocusMode: {0}", mode);
                    if (mode != Ion.Services.Ports.Common.LensFeatureMode.NotAvailable)
                    {
                        response.ImagingSettings.Focus = new Ion.Services.Web.OnVif.Common.FocusConfiguration20();
                        if (mode == Ion.Services.Ports.Common.LensFeatureMode.AvailableAutoOnly || mode == Ion.Services.Ports.Common.LensFeatureMode.AvailableAutoAndManual)
                        {
                            response.ImagingSettings.Focus.AutoFocusMode = Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO;
                        }
                        else
                        {
                            response.ImagingSettings.Focus.AutoFocusMode = Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL;
                        }

                        response.ImagingSettings.Focus.DefaultSpeed = Convert.ToSingle(imaging.GetDefaultFocusSpeed(videoSourceTokenField)) / 100;
                        response.ImagingSettings.Focus.DefaultSpeedSpecified = true;
                    }
                }
                #endregion

                #region Iris and exposure
                if (features.HasFlag(Ion.Framework.ImagingFeatures.LensIrisAvailable) || features.HasFlag(Ion.Framework.ImagingFeatures.LensApertureAvailable))
                {
                    Ion.Services.Ports.Common.LensFeatureMode mode = imaging.AutoIrisMode(videoSourceTokenField);
                    Ion.Services.Media.Common.ExposureMode exposure = imaging.GetExposureMode(videoSourceTokenField);

                    Ion.Framework.ImagingMoveOptions options = imaging.SupportedImagingMoveOptions(videoSourceTokenField);

                    Ion.Framework.Logging.IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.OnVifService, Ion.Framework.Logging.TraceLevel.Verbose, "GetImagingSettings: AutoIrisMode: {0}", mode);
                    if (mode != Ion.Services.Ports.Common.LensFeatureMode.NotAvailable)
                    {
                        response.ImagingSettings.Exposure = new Ion.Services.Web.OnVif.Common.Exposure20();

                        response.ImagingSettings.Exposure.ExposureTimeSpecified = false;
                        response.ImagingSettings.Exposure.GainSpecified = false;
                        response.ImagingSettings.Exposure.IrisSpecified = false;
                        response.ImagingSettings.Exposure.MaxIrisSpecified = false;
                        response.ImagingSettings.Exposure.MinIrisSpecified = false;
                        response.ImagingSettings.Exposure.MaxExposureTimeSpecified = false;
                        response.ImagingSettings.Exposure.MaxGainSpecified = false;
                        response.ImagingSettings.Exposure.MinExposureTimeSpecified = false;
                        response.ImagingSettings.Exposure.MinGainSpecified = false;
                        response.ImagingSettings.Exposure.PrioritySpecified = false;

                        if (features.HasFlag(Ion.Framework.ImagingFeatures.LensIrisLimitsAvailable))
                        {
                            Ion.Framework.Service.PropertyDescription pd = svcMgr.GetPropertyDescription(videoSourceTokenField + ".sensor.gainlimit");
                            if (pd != null)
                            {
                                response.ImagingSettings.Exposure.MaxGainSpecified = true;
                                response.ImagingSettings.Exposure.MaxGain = Convert.ToSingle(pd.Value);
                            }
                        }

                        if (options.HasFlag(Ion.Framework.ImagingMoveOptions.LensIrisAvailable))
                        {
                            float? irisPos = imaging.CurrentIrisLevel(videoSourceTokenField);
                            if (irisPos.HasValue)
                            {
                                m_IrisRetrieved = true;
                                response.ImagingSettings.Exposure.Iris = (Convert.ToSingle(65535) - irisPos.Value) / 100 * -1;
                                response.ImagingSettings.Exposure.IrisSpecified = true;
                            }
                            response.ImagingSettings.Exposure.MinIris = Convert.ToSingle(65535) / 100 * -1;
                            response.ImagingSettings.Exposure.MinIrisSpecified = true;
                            response.ImagingSettings.Exposure.MaxIris = 0;
                            response.ImagingSettings.Exposure.MaxIrisSpecified = true;
                        }

                        if (mode == Ion.Services.Ports.Common.LensFeatureMode.AvailableAutoOnly || mode == Ion.Services.Ports.Common.LensFeatureMode.AvailableAutoAndManual)
                        {
                            response.ImagingSettings.Exposure.Mode = Ion.Services.Web.OnVif.Common.ExposureMode.AUTO;
                        }
                        else
                        {
                            response.ImagingSettings.Exposure.Mode = Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL;

                            if (exposure != Ion.Services.Media.Common.ExposureMode.INDOOR)
                            {
                                if (exposure == Ion.Services.Media.Common.ExposureMode.gain) //fixed gain
                                {
                                    Ion.Framework.Service.PropertyDescription pd = svcMgr.GetPropertyDescription(videoSourceTokenField + ".sensor.gainlevel");
                                    if (pd != null)
                                    {
                                        response.ImagingSettings.Exposure.GainSpecified = true;
                                        response.ImagingSettings.Exposure.Gain = Convert.ToSingle(pd.Value);
                                    }
                                }
                                else if (exposure == Ion.Services.Media.Common.ExposureMode.iris && !m_IrisRetrieved) //fixed iris
                                {
                                    float? irisPos = imaging.CurrentIrisLevel(videoSourceTokenField);
                                    if (irisPos.HasValue)
                                    {
                                        response.ImagingSettings.Exposure.Iris = (Convert.ToSingle(65535) - irisPos.Value) / 100 * -1;
                                        response.ImagingSettings.Exposure.IrisSpecified = true;
                                    }    
                                    response.ImagingSettings.Exposure.MinIris = Convert.ToSingle(65535) / 100 * -1;
                                    response.ImagingSettings.Exposure.MinIrisSpecified = true;
                                    response.ImagingSettings.Exposure.MaxIris = 0;
                                    response.ImagingSettings.Exposure.MaxIrisSpecified = true;
                                }
                                else if (exposure == Ion.Services.Media.Common.ExposureMode.GAIN_IRIS)
                                {
                                    Ion.Framework.Service.PropertyDescription pd = svcMgr.GetPropertyDescription(videoSourceTokenField + ".sensor.gainlevel");
                                    if (pd != null)
                                    {
                                        response.ImagingSettings.Exposure.GainSpecified = true;
                                        response.ImagingSettings.Exposure.Gain = Convert.ToSingle(pd.Value);
                                    }

                                    if (options.HasFlag(Ion.Framework.ImagingMoveOptions.LensIrisAvailable) && !m_IrisRetrieved)
                                    {
                                        float? irisPos = imaging.CurrentIrisLevel(videoSourceTokenField);
                                        if (irisPos.HasValue)
                                        {
                                            response.ImagingSettings.Exposure.Iris = (Convert.ToSingle(65535) - irisPos.Value) / 100 * -1;
                                            response.ImagingSettings.Exposure.IrisSpecified = true;
                                        }
                                        response.ImagingSettings.Exposure.MinIris = Convert.ToSingle(65535) / 100 * -1;
                                        response.ImagingSettings.Exposure.MinIrisSpecified = true;
                                        response.ImagingSettings.Exposure.MaxIris = 0;
                                        response.ImagingSettings.Exposure.MaxIrisSpecified = true;
                                    }
                                }
                            }
                        }

                        Ion.Framework.Logging.IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.OnVifService, Ion.Framework.Logging.TraceLevel.Verbose, "GetImagingSettings: Iris level: {0}", response.ImagingSettings.Exposure.Iris);
                    }
                }
                #endregion

                #region IR Cut filter
                if (features.HasFlag(Ion.Framework.ImagingFeatures.LightIrCutFilterAvailable))
                {
                    Ion.Framework.Service.PropertyDescription pd = svcMgr.GetPropertyDescription(videoSourceTokenField + ".sensor.icr");
                    if (pd != null)
                    {
                        response.ImagingSettings.IrCutFilterSpecified = true;
                        if (Convert.ToBoolean(pd.Value))
                        {
                            response.ImagingSettings.IrCutFilter = Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF;
                        }
                        else
                        {
                            pd = svcMgr.GetPropertyDescription(videoSourceTokenField + ".sensor.autoicr");
                            if (pd != null && Convert.ToBoolean(pd.Value))
                            {
                                response.ImagingSettings.IrCutFilter = Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO;
                            }
                            else
                            {
                                response.ImagingSettings.IrCutFilter = Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON;    
                            }
                        }
                    }
                }
                #endregion
            }
            else
            {
                throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Receiver, Soap.Common.SoapErrorSubCode.Action, Soap.Common.SoapErrorSubSubCode.BadConfiguration, Soap.Common.SoapFaultDetail.NoImagingForSource);
            }

            return OnVifService.Serialize(response);
        }
        
        /// <remarks/>
        public string VideoSourceToken {
            get {
                return this.videoSourceTokenField;
            }
            set {
                this.videoSourceTokenField = value;
            }
        }
        
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            while (reader.Read()) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            && (reader.LocalName == "VideoSourceToken"))) {
                    this.videoSourceTokenField = reader.ReadString();
                }
            }
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class GetImagingSettingsResponse {
        
        private Ion.Services.Web.OnVif.Common.ImagingSettings20 imagingSettingsField;
        
        /// <remarks/>
        public Ion.Services.Web.OnVif.Common.ImagingSettings20 ImagingSettings {
            get {
                return this.imagingSettingsField;
            }
            set {
                this.imagingSettingsField = value;
            }
        }
    }
}
