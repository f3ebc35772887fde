using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SoapFaultDetail = Ion.Soap.Common.SoapFaultDetail;
using ExposureMode = Ion.Services.Web.OnVif.Common.ExposureMode;
using MediaExposureMode = Ion.Services.Media.Common.ExposureMode;

namespace Ion.Services.Web.OnVif.Imaging
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetImagingSettings : OnVifBase
    {
        private string videoSourceTokenField;

        private ImagingSettings20 imagingSettingsField;

        private bool forcePersistenceField;

        private bool forcePersistenceFieldSpecified;

        /// <summary>
        /// Get the access level for this method
        /// </summary>
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.actuate; }
        }

        public override string TranslateRequest()
        {
            // Validate ranges
            if (imagingSettingsField.Exposure != null)
            {
                if (imagingSettingsField.Exposure.IrisSpecified)
                {
                    var min = Convert.ToSingle(UInt16.MaxValue) / 100f * -1f;
                    var max = 0f;
                    if (imagingSettingsField.Exposure.Iris < min || imagingSettingsField.Exposure.Iris > max)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.SettingsInvalid);
                }
                if (imagingSettingsField.Exposure.MinIrisSpecified)
                {
                    var min = Convert.ToSingle(UInt16.MaxValue) / 100f * -1f;
                    var max = Convert.ToSingle(UInt16.MaxValue) / 100f * -1f;
                    if (imagingSettingsField.Exposure.MinIris < min || imagingSettingsField.Exposure.MinIris > max)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.SettingsInvalid);
                }
                if (imagingSettingsField.Exposure.MaxIrisSpecified)
                {
                    var min = 0f;
                    var max = 0f;
                    if (imagingSettingsField.Exposure.MaxIris < min || imagingSettingsField.Exposure.MaxIris > max)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.SettingsInvalid);
                }
            }
            if (imagingSettingsField.Focus != null)
            {
                if (imagingSettingsField.Focus.DefaultSpeedSpecified)
                {
                    var max = 1f;
                    var min = -1f;
                    if (imagingSettingsField.Focus.DefaultSpeed < min || imagingSettingsField.Focus.DefaultSpeed > max)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.SettingsInvalid);
                }
            }
            // Check for video source validity
            if (videoSourceTokenField != null && OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);

            var cfgPackager = new StringBuilder();

            this.m_MustSave = true;
            if (imagingSettingsField.IrCutFilterSpecified)  // ICR Mode
            {
                IImagingControl imaging = null;
                // Get Imaging Port
                IPtzControl ptzMgr = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
                if (ptzMgr != null && ptzMgr.IsPtzRegistered(videoSourceTokenField))
                {
                    imaging = (IImagingControl)ptzMgr;
                }
                else
                {
                    imaging = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IImagingControl;
                }
                var supported = imaging.SupportedImagingFeatures(videoSourceTokenField);
                if (imagingSettingsField.IrCutFilter == IrCutFilterMode.OFF)
                {
                    cfgPackager.Append(videoSourceTokenField + ".sensor.icr=true" + Environment.NewLine);
                    if (supported.HasFlag(ImagingFeatures.HasNewSetParams))
                        cfgPackager.Append(videoSourceTokenField + ".sensor.autoicr=false" + Environment.NewLine);
                }
                else if (imagingSettingsField.IrCutFilter == IrCutFilterMode.ON)
                {
                    cfgPackager.Append(videoSourceTokenField + ".sensor.icr=false" + Environment.NewLine);
                    if (supported.HasFlag(ImagingFeatures.HasNewSetParams))
                        cfgPackager.Append(videoSourceTokenField + ".sensor.autoicr=false" + Environment.NewLine);
                }
                else
                {
                    cfgPackager.Append(videoSourceTokenField + ".sensor.icr=false" + Environment.NewLine);
                    if (supported.HasFlag(ImagingFeatures.HasNewSetParams))
                        cfgPackager.Append(videoSourceTokenField + ".sensor.autoicr=true" + Environment.NewLine);
                }
            }
            if (imagingSettingsField.Exposure != null)
            {
                if (imagingSettingsField.Exposure.MaxGainSpecified)
                {
                    cfgPackager.Append($"{videoSourceTokenField}.sensor.gainlimit={Convert.ToInt32(imagingSettingsField.Exposure.MaxGain)}{Environment.NewLine}");
                }
                if (imagingSettingsField.Exposure.GainSpecified)
                {
                    cfgPackager.Append($"{videoSourceTokenField}.sensor.gainlevel={Convert.ToInt32(imagingSettingsField.Exposure.Gain)}{Environment.NewLine}");
                }
    
                // Determine exposure mode
                if (imagingSettingsField.Exposure.GainSpecified && imagingSettingsField.Exposure.IrisSpecified)
                    cfgPackager.Append($"{videoSourceTokenField}.sensor.automaticexposure={MediaExposureMode.GAIN_IRIS}{Environment.NewLine}");
                else if (imagingSettingsField.Exposure.GainSpecified)
                    cfgPackager.Append($"{videoSourceTokenField}.sensor.automaticexposure={MediaExposureMode.gain}{Environment.NewLine}");
                else if (imagingSettingsField.Exposure.IrisSpecified)
                    cfgPackager.Append($"{videoSourceTokenField}.sensor.automaticexposure={MediaExposureMode.iris}{Environment.NewLine}");
            }
            return GenerateSetParamsPayload(cfgPackager.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // Check for video source validity
            if (videoSourceTokenField != null && OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);

            if (imagingSettingsField.Focus != null || imagingSettingsField.Exposure != null)
            {
                // Get Imaging Port
                IImagingControl imaging = null;
                IPtzControl ptzMgr = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
                if (ptzMgr != null && ptzMgr.IsPtzRegistered(videoSourceTokenField))
                {
                    imaging = (IImagingControl)ptzMgr;
                }
                else
                {
                    imaging = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IImagingControl;
                }
                if (imaging != null)
                {
                    if (imagingSettingsField.Focus != null)
                    {
                        // Set auto focus mode
                        var autoFocusMode = imaging.AutoFocusMode(videoSourceTokenField);
                        if ((autoFocusMode != LensFeatureMode.On || imagingSettingsField.Focus.AutoFocusMode != AutoFocusMode.AUTO) && (autoFocusMode != LensFeatureMode.Off || imagingSettingsField.Focus.AutoFocusMode != AutoFocusMode.MANUAL))
                        {
                            // Set global lens auto focus mode
                            IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.DEBUG,
                                "SetImagingSettings: Change focus to: {0}", imagingSettingsField.Focus.AutoFocusMode);
                            if (imagingSettingsField.Focus.AutoFocusMode == AutoFocusMode.AUTO)
                            {
                                imaging.AutoFocusOn(videoSourceTokenField);
                            }
                            else
                            {
                                imaging.AutoFocusOff(videoSourceTokenField);
                            }
                            for (var i = 0d; i < 3; i += .25)
                            {
                                autoFocusMode = imaging.AutoFocusMode(videoSourceTokenField);
                                if ((autoFocusMode == LensFeatureMode.On && imagingSettingsField.Focus.AutoFocusMode == AutoFocusMode.AUTO) || (autoFocusMode == LensFeatureMode.Off && imagingSettingsField.Focus.AutoFocusMode == AutoFocusMode.MANUAL))
                                    break;
                                Thread.Sleep(250);
                            }
                        }
                        if (imagingSettingsField.Focus.DefaultSpeedSpecified)
                        {
                            // Set default focus speed for relative move
                            imaging.SetDefaultFocusSpeed(videoSourceTokenField, Convert.ToInt32(imagingSettingsField.Focus.DefaultSpeed * 100));
                        }
                    }
                    if (imagingSettingsField.Exposure != null)
                    {
                        var autoIrismode = imaging.AutoIrisMode(videoSourceTokenField);
                        if ((autoIrismode != LensFeatureMode.On || imagingSettingsField.Exposure.Mode != ExposureMode.AUTO) && (autoIrismode != LensFeatureMode.Off || imagingSettingsField.Exposure.Mode != ExposureMode.MANUAL))
                        {
                            // Set auto iris mode
                            // Set global lens auto iris mode
                            IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.DEBUG,
                                "SetImagingSettings: Change iris to: {0}", imagingSettingsField.Exposure.Mode);
                            if (imagingSettingsField.Exposure.Mode == ExposureMode.AUTO)
                            {
                                imaging.AutoIrisOn(videoSourceTokenField);
                            }
                            else
                            {
                                imaging.AutoIrisOff(videoSourceTokenField);
                            }
                            for (var i = 0d; i < 3; i += .25)
                            {
                                autoIrismode = imaging.AutoIrisMode(videoSourceTokenField);
                                if ((autoIrismode == LensFeatureMode.On && imagingSettingsField.Exposure.Mode == ExposureMode.AUTO) || (autoIrismode == LensFeatureMode.Off && imagingSettingsField.Exposure.Mode == ExposureMode.MANUAL))
                                    break;
                                Thread.Sleep(250);
                            }
                        }
                        if (imagingSettingsField.Exposure.IrisSpecified && imagingSettingsField.Exposure.Mode != ExposureMode.AUTO)
                        {
                            var raw = (Convert.ToSingle(UInt16.MaxValue) - imagingSettingsField.Exposure.Iris * -1f * 100f);
                            Dictionary<PtzPositionElement, int> pos = new Dictionary<PtzPositionElement, int>();
                            pos[PtzPositionElement.Iris] = Convert.ToInt32(raw);
                            IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.DEBUG,
                               "SetImagingSettings: Try to set Iris level: {0}", pos[PtzPositionElement.Iris]);
                            imaging.GotoPosition(videoSourceTokenField, PtzPositionType.Raw, pos);
                            for (var i = 0d; i < 3; i += .25)
                            {
                                var result = imaging.CurrentIrisLevel(videoSourceTokenField);
                                if (result.HasValue && ((Convert.ToSingle(UInt16.MaxValue) - result.Value) / 100f * -1f) == imagingSettingsField.Exposure.Iris)
                                    break;
                                Thread.Sleep(250);
                            }
                        }
                    }
                    if (imagingSettingsField.IrCutFilterSpecified)  // ICR Mode
                    {
                        IServiceManager svcMgr = ServiceManager.GetInstance();
                        PropertyDescription pdIcr = svcMgr.GetPropertyDescription($"{videoSourceTokenField}.sensor.icr");
                        PropertyDescription pdAutoIcr = svcMgr.GetPropertyDescription($"{videoSourceTokenField}.sensor.autoicr");
                        var supported = imaging.SupportedImagingFeatures(videoSourceTokenField);
                        for (var i = 0d; i < 3; i += .25)
                        {
                            Func<bool> newWay = () =>
                            {
                                if (imagingSettingsField.IrCutFilter == IrCutFilterMode.OFF)
                                {
                                    if (Convert.ToBoolean(pdIcr.Value) && !Convert.ToBoolean(pdAutoIcr.Value))
                                        return true;
                                }
                                else if (imagingSettingsField.IrCutFilter == IrCutFilterMode.ON)
                                {
                                    if (!Convert.ToBoolean(pdIcr.Value) && !Convert.ToBoolean(pdAutoIcr.Value))
                                        return true;
                                }
                                else
                                {
                                    if (!Convert.ToBoolean(pdIcr.Value) && Convert.ToBoolean(pdAutoIcr.Value))
                                        return true;
                                }
                                return false;
                            };
                            Func<bool> oldWay = () =>
                            {
                                if (imagingSettingsField.IrCutFilter == IrCutFilterMode.OFF)
                                {
                                    if (Convert.ToBoolean(pdIcr.Value))
                                        return true;
                                }
                                else if (imagingSettingsField.IrCutFilter == IrCutFilterMode.ON)
                                {
                                    if (!Convert.ToBoolean(pdIcr.Value))
                                        return true;
                                }
                                else
                                {
                                    if (!Convert.ToBoolean(pdIcr.Value))
                                        return true;
                                }
                                return false;
                            };

                            var op = supported.HasFlag(ImagingFeatures.HasNewSetParams) ? newWay : oldWay;
                            if (op())
                            {
                                break;
                            }
                            Thread.Sleep(250);
                        }
                    }
                }
                else
                    throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
            }
            if (imagingSettingsField.BacklightCompensation != null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.SettingsInvalid, SoapFaultDetail.SettingsInvalid);
            }

            return SerializeXmlResponse(new SetImagingSettingsResponse(), 1024);
        }

        public string VideoSourceToken
        {
            get
            {
                return this.videoSourceTokenField;
            }
            set
            {
                this.videoSourceTokenField = value;
            }
        }

        public ImagingSettings20 ImagingSettings
        {
            get
            {
                return this.imagingSettingsField;
            }
            set
            {
                this.imagingSettingsField = value;
            }
        }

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

        [XmlIgnore()]
        public bool ForcePersistenceSpecified
        {
            get
            {
                return this.forcePersistenceFieldSpecified;
            }
            set
            {
                this.forcePersistenceFieldSpecified = value;
            }
        }
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", IsNullable = false)]
    public class SetImagingSettingsResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetImagingSettingsResponse", "http://www.onvif.org/ver20/imaging/wsdl");
            writer.WriteEndElement();
        }

    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetOptions : OnVifBase, IXmlSerializable
    {
        private string videoSourceTokenField;

        /// <summary>
        /// Get the access level for this method
        /// </summary>
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        #region Serialization Routines

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // Check for video source validity
            if (videoSourceTokenField != null && OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);

            GetOptionsResponse response = new GetOptionsResponse();
            response.ImagingOptions = new ImagingOptions20();

            // Get Imaging Port
            IImagingControl imaging = null;
            IPtzControl ptzMgr = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
            if (ptzMgr != null && ptzMgr.IsPtzRegistered(videoSourceTokenField))
            {
                imaging = (IImagingControl)ptzMgr;
            }
            else
            {
                imaging = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IImagingControl;
            }
            if (imaging != null)
            {
                var supportedFeatures = imaging.SupportedImagingFeatures(videoSourceTokenField);

                #region Focus Parameters

                if (supportedFeatures.HasFlag(ImagingFeatures.Focus))
                {
                    var focusMode = imaging.AutoFocusMode(videoSourceTokenField);
                    IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.VERBOSE, "OnVif:GetOptions - Ptz.AutoFocusMode: {0}", focusMode);
                    if (focusMode != LensFeatureMode.Unknown)
                    {
                        var supportedFocusModes = imaging.SupportedFocusModes(videoSourceTokenField);
                        if (supportedFocusModes.Count > 0)
                        {
                            response.ImagingOptions.Focus = new FocusOptions20();
                            response.ImagingOptions.Focus.AutoFocusModes = new AutoFocusMode[]
                            {
                                AutoFocusMode.AUTO,
                                AutoFocusMode.MANUAL
                            };
                            response.ImagingOptions.Focus.DefaultSpeed = new FloatRange();
                            response.ImagingOptions.Focus.DefaultSpeed.Min = -1f;
                            response.ImagingOptions.Focus.DefaultSpeed.Max = 1f;
                        }
                    }
                }
                #endregion
                #region Exposure Settings
                if (supportedFeatures.HasFlag(ImagingFeatures.Exposure))
                {
                    var autoIrisMode = imaging.AutoIrisMode(videoSourceTokenField);
                    if (autoIrisMode != LensFeatureMode.Unknown)
                    {
                        var supportedIrisModes = imaging.SupportedIrisModes(videoSourceTokenField);
                        if (supportedIrisModes.Count > 0)
                        {
                            response.ImagingOptions.Exposure = new ExposureOptions20();
                            response.ImagingOptions.Exposure.Mode = supportedIrisModes.Select(supMode => supMode == LensFeatureMode.On ? ExposureMode.AUTO : ExposureMode.MANUAL).ToArray();
                            ImagingMoveOptions irisOptions = imaging.SupportedImagingMoveOptions(videoSourceTokenField);
                            MediaExposureMode exposureMode = imaging.GetExposureMode(videoSourceTokenField);
                            switch (exposureMode)
                            {
                                case MediaExposureMode.GAIN_IRIS:
                                case MediaExposureMode.iris:
                                case MediaExposureMode.Unknown:
                                    if (irisOptions.HasFlag(ImagingMoveOptions.AbsoluteMove))
                                    {
                                        response.ImagingOptions.Exposure.MinIris = new FloatRange();
                                        response.ImagingOptions.Exposure.MinIris.Min = Convert.ToSingle(UInt16.MaxValue) / 100f * -1f;
                                        response.ImagingOptions.Exposure.MinIris.Max = Convert.ToSingle(UInt16.MaxValue) / 100f * -1f;
                                        response.ImagingOptions.Exposure.MaxIris = new FloatRange();
                                        response.ImagingOptions.Exposure.MaxIris.Min = 0;
                                        response.ImagingOptions.Exposure.MaxIris.Max = 0;
                                        if (supportedIrisModes.Contains(LensFeatureMode.Off))
                                        {
                                            response.ImagingOptions.Exposure.Iris = new FloatRange();
                                            response.ImagingOptions.Exposure.Iris.Min = Convert.ToSingle(UInt16.MaxValue) / 100f * -1f;
                                            response.ImagingOptions.Exposure.Iris.Max = 0f;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    if (supportedFeatures.HasFlag(ImagingFeatures.GainSettable))
                    {
                        PropertyDescription pDesc = ServiceManager.GetInstance().GetPropertyDescription(videoSourceTokenField + ".sensor.gainlevel");
                        if (pDesc != null)
                        {
                            response.ImagingOptions.Exposure = response.ImagingOptions.Exposure ?? new ExposureOptions20();
                            response.ImagingOptions.Exposure.Gain = new FloatRange();
                            response.ImagingOptions.Exposure.Gain.Min = Convert.ToSingle(pDesc.MinValue);
                            response.ImagingOptions.Exposure.Gain.Max = Convert.ToSingle(pDesc.MaxValue);
                        }
                    }
                    if (supportedFeatures.HasFlag(ImagingFeatures.GainLimitSettable))
                    {
                        PropertyDescription pDesc = ServiceManager.GetInstance().GetPropertyDescription(videoSourceTokenField + ".sensor.gainlimit");
                        if (pDesc != null)
                        {
                            response.ImagingOptions.Exposure = response.ImagingOptions.Exposure ?? new ExposureOptions20();
                            response.ImagingOptions.Exposure.MaxGain = new FloatRange();
                            response.ImagingOptions.Exposure.MaxGain.Min = Convert.ToSingle(pDesc.MinValue);
                            response.ImagingOptions.Exposure.MaxGain.Max = Convert.ToSingle(pDesc.MaxValue);
                        }
                    }
                }
                #endregion
                #region Other Features
                if (supportedFeatures.HasFlag(ImagingFeatures.HasIRCutFilter))
                {
                    if (supportedFeatures.HasFlag(ImagingFeatures.HasNewSetParams))
                        response.ImagingOptions.IrCutFilterModes = new IrCutFilterMode[]
                        {
                            IrCutFilterMode.OFF,
                            IrCutFilterMode.ON,
                            IrCutFilterMode.AUTO
                        };
                    else
                        response.ImagingOptions.IrCutFilterModes = new IrCutFilterMode[]
                        {
                            IrCutFilterMode.OFF,
                            IrCutFilterMode.ON
                        };
                }
                #endregion
            }
            else
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
            return OnVifService.Serialize(response);
        }

        #endregion
        public string VideoSourceToken
        {
            get
            {
                return this.videoSourceTokenField;
            }
            set
            {
                this.videoSourceTokenField = value;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "VideoSourceToken":
                            this.videoSourceTokenField = reader.ReadString();
                            break;
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", IsNullable = false)]
    public class GetOptionsResponse
    {
        private ImagingOptions20 imagingOptionsField;

        public ImagingOptions20 ImagingOptions
        {
            get
            {
                return this.imagingOptionsField;
            }
            set
            {
                this.imagingOptionsField = value;
            }
        }
    }
}
