namespace Ion.Services.Web.OnVif.Media {
    using System.Xml.Serialization;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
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
    public class SetAudioEncoderConfiguration : OnVifBase {
        
        private AudioEncoderConfiguration configurationField;

        private bool forcePersistenceField;

        public override string TranslateRequest()
        {
            var sb = new StringBuilder();
            m_MustSave = this.forcePersistenceField;

            if (!IsValidToken(this.configurationField.token) ||
                OnVifHelper.GetMediaInstance().GetAudioEncoderConfiguration(this.configurationField.token) == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                    SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "bitrate",
                                this.configurationField.Bitrate * 1000,
                                System.Environment.NewLine);
            sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token.Split(new char[] { '.' })[0], "compression",
                                this.configurationField.Encoding,
                                System.Environment.NewLine);
            double sampleRate = this.configurationField.SampleRate;
            // force 44.1 instead of  44
            if (sampleRate == 44)
            {
                sampleRate = 44.1;
            }
            sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "sampling",
                                sampleRate * 1000,
                                System.Environment.NewLine);
            // Session timeout
            int sessionTimeoutInSeconds = GetNumberOfSeconds(this.configurationField.SessionTimeout);
            sb.AppendFormat("{0}.{1}={2}{3}", "rtspserver", "sessiontimeout",
                                    sessionTimeoutInSeconds,
                                    System.Environment.NewLine);

            // Multicast
            var tokens = this.configurationField.token.Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (this.configurationField.Multicast != null && this.configurationField.Multicast.Address != null &&
                !string.IsNullOrEmpty(this.configurationField.Multicast.Address.IPv4Address))
            {
                if (this.configurationField.Multicast.Port < 0 || this.configurationField.Multicast.Port > UInt16.MaxValue)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                        SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
                }

                var ipAddress = IPAddressEx.TryParse(this.configurationField.Multicast.Address.IPv4Address);
                if (ipAddress == null || (!ipAddress.IsIPv4Multicast &&
                    string.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address) != 0))
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                        SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
                }
                // set 0.0.0.0 to disable multicast
                if (string.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address) != 0)
                {
                    sb.AppendFormat("{0}:{1}.p2pconnection_1.dstaddress={2}{3}", tokens[0], tokens[1], this.configurationField.Multicast.Address.IPv4Address, System.Environment.NewLine);
                    sb.AppendFormat("{0}:{1}.p2pconnection_1.dstport={2}{3}", tokens[0], tokens[1], this.configurationField.Multicast.Port, System.Environment.NewLine);
                    sb.AppendFormat("{0}.multicastipaddress={1}{2}", this.configurationField.token, this.configurationField.Multicast.Address.IPv4Address, System.Environment.NewLine);
                    sb.AppendFormat("{0}.multicastport={1}{2}", this.configurationField.token, this.configurationField.Multicast.Port, System.Environment.NewLine);
                    sb.AppendFormat("{0}.multicastttl={1}{2}", this.configurationField.token, this.configurationField.Multicast.TTL, System.Environment.NewLine);
                }
                // enable auto start)
                if (this.configurationField.Multicast.AutoStart && string.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address) != 0)
                {
                    sb.AppendFormat("{0}:{1}.p2pconnection_1.enabled=true{2}", tokens[0], tokens[1], System.Environment.NewLine);
                }
                else
                {
                    sb.AppendFormat("{0}:{1}.p2pconnection_1.enabled=false{2}", tokens[0], tokens[1], System.Environment.NewLine);
                }
            }
            else
            {
                 sb.AppendFormat("{0}:{1}.p2pconnection_1.enabled=false{2}", tokens[0], tokens[1], System.Environment.NewLine);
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

            AudioEncoderConfiguration config = OnVifHelper.GetMediaInstance().GetAudioEncoderConfiguration(this.configurationField.token);

            config.Bitrate = configurationField.Bitrate;
            config.Encoding = configurationField.Encoding;
            config.SampleRate = configurationField.SampleRate;
            // Session timeout
            config.SessionTimeout = configurationField.SessionTimeout;
            // Multicast
            if (configurationField.Multicast != null && configurationField.Multicast.Address != null)
            {
                config.Multicast.Address.IPv4Address = configurationField.Multicast.Address.IPv4Address;
                config.Multicast.Port = configurationField.Multicast.Port;
                config.Multicast.TTL = configurationField.Multicast.TTL;
            }

            return SerializeXmlResponse(new SetAudioEncoderConfigurationResponse(), 1024);
        }

        private static bool IsValidToken(string token)
        {
            return !string.IsNullOrEmpty(token) && token.IndexOfAny(new char[] { '\r', '\n' }) < 0;
        }

        public AudioEncoderConfiguration Configuration {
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
