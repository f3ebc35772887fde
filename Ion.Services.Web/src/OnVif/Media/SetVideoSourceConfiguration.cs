namespace Ion.Services.Web.OnVif.Media {
    using System.Xml.Serialization;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Media.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Text;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetVideoSourceConfiguration : OnVifBase {
        
        private VideoSourceConfiguration configurationField;
        
        private bool forcePersistenceField;

        public override string TranslateRequest()
        {
            var sb = new StringBuilder();

            m_MustSave = this.forcePersistenceField;

            PropertyDescription p = null;
            var svm = ServiceManager.GetInstance();
            bool isHDSDI = false;

            p = svm.GetPropertyDescription(string.Concat(this.configurationField.token, ".hdsensor"));
            if (p != null)
            {
                isHDSDI = true;
            }

            // force the frame rate based on configured res. always use the highest.
            double provisioningFrameRate = 0;
            string correspondingResFormat = null;
            if (isHDSDI)
            {
                p = ServiceManager.GetInstance().GetPropertyDescription(string.Concat(this.configurationField.token, ".digitalinputformat"));
                var values = p.PossibleValues.Split(p.PossibleValueSeparator);
                foreach (var val in values)
                {
                    // val is YUV: 720p 60.00 ( 1280x720 )
                    var res = VideoHelper.GetResolutionFromDigitalInputFormat(val);
                    var height = 0;
                    var width = 0;
                    var splits = res.Split(new char[] { 'x' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splits.Length == 2)
                    {
                        width = Convert.ToInt32(splits[0]);
                        height = Convert.ToInt32(splits[1]);
                        if (width == this.configurationField.Bounds.width && height == this.configurationField.Bounds.height)
                        {
                            double frameRate = 0;
                            frameRate = VideoHelper.GetHDSourceFrameRate(val);
                            if (frameRate > provisioningFrameRate)
                            {
                                provisioningFrameRate = frameRate;
                                correspondingResFormat = val;
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(correspondingResFormat))
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                        SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
                }
                sb.AppendFormat("{0}.digitalinputformat={1}{2}", this.configurationField.token, correspondingResFormat, System.Environment.NewLine);
            }

            return GenerateSetParamsPayload(sb.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {

            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                    SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
            }

            VideoSourceConfiguration config = OnVifHelper.GetMediaInstance().
                GetVideoSourceConfiguration(this.configurationField.token);

            if (config.Bounds == null)
                config.Bounds = new IntRectangle();

            config.Bounds.x = this.configurationField.Bounds.x;
            config.Bounds.y = this.configurationField.Bounds.y;
            config.Bounds.height = this.configurationField.Bounds.height;
            config.Bounds.width = this.configurationField.Bounds.width;
            
            return SerializeXmlResponse(new SetVideoSourceConfigurationResponse(), 1024);
        }

        public VideoSourceConfiguration Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        public bool ForcePersistence {
            get {
                return this.forcePersistenceField;
            }
            set {
                this.forcePersistenceField = value;
            }
        }
    }
}
