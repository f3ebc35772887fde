using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Ion.Services.Core.Common;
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
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params={0}.enabled,{0}.maxpanspeed,{0}.maxtiltspeed,{0}.maxzoomspeed,{0}.internalcontrolprotocol,ptz.*.supportspositionquerying&format=noformat")]
    public class GetConfigurationOptions : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string configurationTokenField;

        #region IXmlSerializable Members
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "ConfigurationToken")
                        this.configurationTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
        #endregion

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override Uri GetIonApiRequest(HttpContext context)
        {
            var result = new UriBuilder(base.GetIonApiRequest(context));

            IonApiMappingRequestAttribute[] attributes = ((this.GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true)) as IonApiMappingRequestAttribute[]);
            if ((attributes != null) && (attributes.Length > 0))
            {
                result.Query = string.Format(attributes[0].Query, this.configurationTokenField);
            }
            
            return result.Uri;
        }

        public override String SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetConfigurationOptionsResponse response = new GetConfigurationOptionsResponse();
            
            IServiceManager sm = ServiceManager.GetInstance();
            List<HttpComponent> components = args.HttpComponentList;
            
            if (components.Count > 0 && components[0].IsSubComponentExist("ptz"))
            {
                string internalProtocol = null;

                HttpComponent c = components[0].GetSubComponent("ptz");

                bool ptzEnabled = Convert.ToBoolean(c.GetAttribute("enabled").PropertyDescription.Value);

                bool supportPositionQuerying = false;
                if(ptzEnabled)
                {
                    internalProtocol = Convert.ToString(c.GetAttribute("internalcontrolprotocol").Value);
                    var config = args.GetHttpComponent("ptz");

                    if (config != null)
                    {
                        var protocol = config.GetSubComponent(internalProtocol);
                        if (protocol != null)
                        {
                            supportPositionQuerying = Convert.ToBoolean(protocol.GetAttribute("supportspositionquerying").PropertyDescription.Value);
                        }
                    }



                    response.PTZConfigurationOptions = new PTZConfigurationOptions();

                    response.PTZConfigurationOptions.PTControlDirection = new PTControlDirectionOptions();

                    response.PTZConfigurationOptions.PTControlDirection.EFlip = new EFlipOptions();
                    response.PTZConfigurationOptions.PTControlDirection.EFlip.Mode = new EFlipMode[1] { EFlipMode.OFF };
                    response.PTZConfigurationOptions.PTControlDirection.Reverse = new ReverseOptions();
                    response.PTZConfigurationOptions.PTControlDirection.Reverse.Mode = new ReverseMode[1] { ReverseMode.OFF };

                    PropertyDescription p = sm.GetPropertyDescription("ptz.movecommandtimeout");
                    if (p != null)
                    {
                        response.PTZConfigurationOptions.PTZTimeout = new DurationRange();
                        response.PTZConfigurationOptions.PTZTimeout.Min = string.Format("PT{0}S", p.MinValue);
                        response.PTZConfigurationOptions.PTZTimeout.Max = string.Format("PT{0}S", p.MaxValue);
                    }

                    response.PTZConfigurationOptions.Spaces = new PTZSpaces();
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace = new Space2DDescription[1] { new Space2DDescription() };
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].XRange = new FloatRange();
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Min = -1;
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].XRange.Max = 1;
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].YRange = new FloatRange();
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Min = -1;
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].YRange.Max = 1;
                    response.PTZConfigurationOptions.Spaces.ContinuousPanTiltVelocitySpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace";

                    response.PTZConfigurationOptions.Spaces.ContinuousZoomVelocitySpace = new Space1DDescription[1] { new Space1DDescription() };
                    response.PTZConfigurationOptions.Spaces.ContinuousZoomVelocitySpace[0].XRange = new FloatRange();
                    response.PTZConfigurationOptions.Spaces.ContinuousZoomVelocitySpace[0].XRange.Min = -1;
                    response.PTZConfigurationOptions.Spaces.ContinuousZoomVelocitySpace[0].XRange.Max = 1;
                    response.PTZConfigurationOptions.Spaces.ContinuousZoomVelocitySpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace";

                    if (supportPositionQuerying) // according ONVIF Test Tool - PTZ-1-1-v1702.pdf
                    {
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace = new Space2DDescription[1] { new Space2DDescription() };
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].XRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].XRange.Min = -1;
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].XRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].YRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].YRange.Min = -1;
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].YRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace";

                        response.PTZConfigurationOptions.Spaces.AbsoluteZoomPositionSpace = new Space1DDescription[1] { new Space1DDescription() };
                        response.PTZConfigurationOptions.Spaces.AbsoluteZoomPositionSpace[0].XRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.AbsoluteZoomPositionSpace[0].XRange.Min = 0;
                        response.PTZConfigurationOptions.Spaces.AbsoluteZoomPositionSpace[0].XRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.AbsoluteZoomPositionSpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace";

                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace = new Space2DDescription[1] { new Space2DDescription() };
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].XRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].XRange.Min = -1;
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].XRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].YRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].YRange.Min = -1;
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].YRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace";


                        response.PTZConfigurationOptions.Spaces.RelativeZoomTranslationSpace = new Space1DDescription[1] { new Space1DDescription() };
                        response.PTZConfigurationOptions.Spaces.RelativeZoomTranslationSpace[0].XRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.RelativeZoomTranslationSpace[0].XRange.Min = -1;
                        response.PTZConfigurationOptions.Spaces.RelativeZoomTranslationSpace[0].XRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.RelativeZoomTranslationSpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace";

                        response.PTZConfigurationOptions.Spaces.PanTiltSpeedSpace = new Space1DDescription[1] { new Space1DDescription() };
                        response.PTZConfigurationOptions.Spaces.PanTiltSpeedSpace[0].XRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.PanTiltSpeedSpace[0].XRange.Min = 0;
                        response.PTZConfigurationOptions.Spaces.PanTiltSpeedSpace[0].XRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.PanTiltSpeedSpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace";

                        response.PTZConfigurationOptions.Spaces.ZoomSpeedSpace = new Space1DDescription[1] { new Space1DDescription() };
                        response.PTZConfigurationOptions.Spaces.ZoomSpeedSpace[0].XRange = new FloatRange();
                        response.PTZConfigurationOptions.Spaces.ZoomSpeedSpace[0].XRange.Min = 0;
                        response.PTZConfigurationOptions.Spaces.ZoomSpeedSpace[0].XRange.Max = 1;
                        response.PTZConfigurationOptions.Spaces.ZoomSpeedSpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace";
                    }
                    else // exclude AbsolutePTZPosition and AbsolutePTZZoomPosition according ONVIF Test Tool - PTZ-1-1-v1702.pdf
                    {
                        response.PTZConfigurationOptions.Spaces.AbsolutePanTiltPositionSpace = new Space2DDescription[0];

                        response.PTZConfigurationOptions.Spaces.AbsoluteZoomPositionSpace = new Space1DDescription[0];

                        response.PTZConfigurationOptions.Spaces.RelativePanTiltTranslationSpace = new Space2DDescription[0];

                        response.PTZConfigurationOptions.Spaces.RelativeZoomTranslationSpace = new Space1DDescription[0];

                        response.PTZConfigurationOptions.Spaces.ZoomSpeedSpace = new Space1DDescription[0];

                        response.PTZConfigurationOptions.Spaces.PanTiltSpeedSpace = new Space1DDescription[0];
                    }
                }
            }

            return OnVifService.Serialize(response);
        }

        /// <remarks/>
        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class GetConfigurationOptionsResponse
    {
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationOptions pTZConfigurationOptionsField;

        /// <remarks/>
        public Ion.Services.Web.OnVif.Common.PTZConfigurationOptions PTZConfigurationOptions
        {
            get
            {
                return this.pTZConfigurationOptionsField;
            }
            set
            {
                this.pTZConfigurationOptionsField = value;
            }
        }
    }
}
