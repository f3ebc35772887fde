namespace Ion.Services.Web.OnVif.Media {
    using System.Xml.Serialization;
    using Ion.Framework;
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
    public class SetVideoEncoderConfiguration : OnVifBase {
        
        private VideoEncoderConfiguration configurationField;
        
        private bool forcePersistenceField;

        public override string TranslateRequest()
        {
            var sb = new StringBuilder();

            m_MustSave = this.forcePersistenceField;

            if (!IsValidToken(this.configurationField.token))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                    SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            OnVifHelper.GetMediaInstance().UpdateVideoEncoderConfiguration2(this.configurationField.token);

            var vec = OnVifHelper.GetMediaInstance().GetVideoEncoderConfiguration(configurationField.token);
            if (vec == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                    SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            var tokens = vec.token.Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);

            // Encoding: Media1.0 -> GovLength, H264Profile -> profile
            if ((vec.Encoding == VideoEncoding.H264) && (vec.H264 != null) && (this.configurationField.H264 != null))
            {
                if (this.configurationField.H264.GovLength > 0)
                {
                    sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "intrainterval", this.configurationField.H264.GovLength, System.Environment.NewLine);
                }
                else if (this.configurationField.H264.GovLength < 0)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                        SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
                }

                sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "profile",
                             this.configurationField.H264.H264Profile.ToString().ToLower(),
                    System.Environment.NewLine);
            }
            // Quality
            if (this.configurationField.Quality > 0)
            {
                sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "quality",
                                System.Math.Round((double)this.configurationField.Quality),
                                System.Environment.NewLine);
            }
            // Resolution
            var res = string.Format("{0}x{1}",
                                    this.configurationField.Resolution.Width,
                                    this.configurationField.Resolution.Height);
            var litteralResulution = VideoHelper.GetLitteralResolution(res);
            if (string.Empty != litteralResulution)
            {
                res = litteralResulution;
            }
            sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "resolution",
                                res,
                                System.Environment.NewLine);
            // Session timeout
            int sessionTimeoutInSeconds = GetNumberOfSeconds(this.configurationField.SessionTimeout);
            sb.AppendFormat("{0}.{1}={2}{3}", "rtspserver", "sessiontimeout",
                                    sessionTimeoutInSeconds,
                                    System.Environment.NewLine);
            // Rate control
            var vim = ServiceManager.GetInstance().GetService("VideoInputManagerService");
            if (this.configurationField.RateControl != null)
            {
                var frameRateListProp = vim.GetProperty(new PropertyName("FrameRateList", string.Concat(this.configurationField.token, ".frameratelist")), true);
                var frameRateList = Convert.ToString(frameRateListProp.Value).Split(new char[] { ',' });
                var maxFrameRate = Convert.ToInt32(frameRateList[frameRateList.Length - 1]);
                if (this.configurationField.RateControl.FrameRateLimit > maxFrameRate)
                {
                    this.configurationField.RateControl.FrameRateLimit = maxFrameRate;
                }
                sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "framerate",
                                    this.configurationField.RateControl.FrameRateLimit,
                                    System.Environment.NewLine);


                var maxBitrateProp = vim.GetProperty(new PropertyName("MaxBitrate", string.Concat(this.configurationField.token, ".maxbitrate")),true);
                var maxBitrate = Convert.ToInt32(maxBitrateProp.Value);
                if (this.configurationField.RateControl.BitrateLimit > maxBitrate)
                {
                    this.configurationField.RateControl.BitrateLimit = maxBitrate;
                }
                sb.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "bitrate",
                                    this.configurationField.RateControl.BitrateLimit * 1000,
                                    System.Environment.NewLine);
            }

            // Multicast
            var p2pOutput = Convert.ToInt32(tokens[tokens.Length - 1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            if (this.configurationField.Multicast != null && this.configurationField.Multicast.Address != null &&
                !string.IsNullOrEmpty(this.configurationField.Multicast.Address.IPv4Address))
            {
                if (this.configurationField.Multicast.Port < 0 || this.configurationField.Multicast.Port > UInt16.MaxValue)
                {
                    IonLogger.GetInstance().Log(TraceModule.IONLICENSING, TraceLevel.FULLTRACE, "SetVideoEncoderConfiguration TranslateRequest invalid Poirt {0}", this.configurationField.Multicast.Port);
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                        SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
                }
                var ipAddress = IPAddressEx.TryParse(this.configurationField.Multicast.Address.IPv4Address);
                if (ipAddress == null || (!ipAddress.IsIPv4Multicast &&
                    string.Compare("0.0.0.0",this.configurationField.Multicast.Address.IPv4Address) != 0))
                {
                    IonLogger.GetInstance().Log(TraceModule.IONLICENSING, TraceLevel.FULLTRACE, "SetVideoEncoderConfiguration TranslateRequest invalid IP {0}", ipAddress == null?"null":this.configurationField.Multicast.Address.IPv4Address);
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                        SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
                }
                if (p2pOutput > 0)
                {
                    sb.AppendFormat("{0}:{1}.p2pconnection_{2}.srcencoder={3}{4}", tokens[0], tokens[1], p2pOutput, tokens[2], System.Environment.NewLine);
                    // set 0.0.0.0 to disable multicast
                    if (string.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address) != 0)
                    {
                        sb.AppendFormat("{0}:{1}.p2pconnection_{2}.dstaddress={3}{4}", tokens[0], tokens[1], p2pOutput, this.configurationField.Multicast.Address.IPv4Address, System.Environment.NewLine);
                        sb.AppendFormat("{0}:{1}.p2pconnection_{2}.dstport={3}{4}", tokens[0], tokens[1], p2pOutput, this.configurationField.Multicast.Port, System.Environment.NewLine);
                        sb.AppendFormat("{0}.multicastipaddress={1}{2}", this.configurationField.token, this.configurationField.Multicast.Address.IPv4Address, System.Environment.NewLine);
                        sb.AppendFormat("{0}.multicastport={1}{2}", this.configurationField.token, this.configurationField.Multicast.Port, System.Environment.NewLine);
                    }
                    // enable auto start)
                    if (this.configurationField.Multicast.AutoStart && string.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address) != 0)
                    {
                        sb.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=true{3}", tokens[0], tokens[1], p2pOutput, System.Environment.NewLine);
                    }
                    else
                    {
                        sb.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=false{3}", tokens[0], tokens[1], p2pOutput, System.Environment.NewLine);
                    }
                }
            }
            // disable multicast
            else 
            {
                if (p2pOutput > 0)
                {
                    sb.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=false{3}", tokens[0], tokens[1], p2pOutput, System.Environment.NewLine);
                }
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

            VideoEncoderConfiguration config = OnVifHelper.GetMediaInstance().GetVideoEncoderConfiguration(this.configurationField.token);
            
            // Encoding: Media1.0 -> GovLength, Encoding -> profile
            if ((config.Encoding == VideoEncoding.H264) && (config.H264 != null) && (this.configurationField.H264 != null))
            {
                if (this.configurationField.H264.GovLength > 0)
                {
                    config.H264.GovLength = this.configurationField.H264.GovLength;
                }
                config.H264.H264Profile = this.configurationField.H264.H264Profile;
            }
            // Quality
            if (this.configurationField.Quality > 0)
            {
                config.Quality = this.configurationField.Quality;
            }
            // Resolution
            config.Resolution.Height = this.configurationField.Resolution.Height;
            config.Resolution.Width = this.configurationField.Resolution.Width;
            // Session timeout
            config.SessionTimeout = configurationField.SessionTimeout;
            // Multicast
            if (configurationField.Multicast != null && configurationField.Multicast.Address != null)
            {
                config.Multicast.Address.IPv4Address = configurationField.Multicast.Address.IPv4Address;
                config.Multicast.Port = configurationField.Multicast.Port;
                config.Multicast.TTL = configurationField.Multicast.TTL;
                config.Multicast.AutoStart = configurationField.Multicast.AutoStart;
            }
            // Rate control
            if (configurationField.RateControl != null)
            {
                config.RateControl.FrameRateLimit = configurationField.RateControl.FrameRateLimit;
                config.RateControl.BitrateLimit = configurationField.RateControl.BitrateLimit;
            }

            return SerializeXmlResponse(new SetVideoEncoderConfigurationResponse(), 1024);
        }

        private static bool IsValidToken(string token)
        {
            return !string.IsNullOrEmpty(token) && token.IndexOfAny(new char[] { '\r', '\n' }) < 0;
        }

        public VideoEncoderConfiguration Configuration {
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
