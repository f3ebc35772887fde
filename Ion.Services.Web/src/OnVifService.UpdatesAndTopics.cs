/*
 * Refreshes the cached ONVIF configuration objects of OnVifService from the central property store
 * or from HTTP request arguments, and answers event-topic and subscriber queries. The media, audio
 * output, relay, PTZ and metadata methods turn a token into property keys of the form
 * instance.setting. When the token is empty or null, some of them instead work on every instance
 * with a given name prefix. The values they find are written onto configuration objects held in
 * the service's dictionaries or fields. Where a property is missing, the field usually keeps its
 * earlier value; the audio multicast settings are the exception, since they are rebuilt on every
 * call. Most members take the static s_Lock shared with the rest of the partial class, so
 * refreshes, topic lookups and subscriber registration run one at a time. Topic queries match a
 * requested path against the m_TopicSet XML document with XPath, and subscriber registration
 * starts a background thread that sends initial events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web
{
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo,
                                IOnVifServiceAnalytic
    {
        #region - IOnVifServiceMedia -

        //========================================================================================================
        public void UpdateAudioEncoderConfiguration2(string token)
        {
            // The whole refresh runs under s_Lock, so no other locked member of the service sees
            // an encoder object with only some of its fields updated.
            lock (s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                List<string> lst = null;
                List<string> lstEncToken = null;
                string encSrc = null;
                string encToken = null;

                string rtspTimeout = null;

                PropertyDescription pd = null;

                // A non-empty token must have the form source.encoder, because both parts are read
                // by index; any text after a second dot is ignored. Such a token limits the
                // refresh to that single encoder of that single input.
                if (!string.IsNullOrEmpty(token))
                {
                    var splits = token.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    encSrc = splits[0];
                    encToken = splits[1];
                }
                // With no token, every instance whose name starts with audioinput_ is refreshed,
                // and each is paired below with the fixed encoder name codec.
                if (!string.IsNullOrEmpty(encSrc))
                {
                    lst = new List<string>() { encSrc };
                }
                else
                {
                    lst = sm.GetPropertyInstanceNames("audioinput_", true);
                }

                // The session timeout is read once for all encoders and written as an ISO 8601
                // duration, so 60 becomes "PT60S".
                pd = sm.GetPropertyDescription("rtspserver.sessiontimeout");
                if (pd != null)
                {
                    rtspTimeout = string.Format("PT{0}S", pd.Value);
                }

                // For each source, keys are built as source.encoder. That key prefixes the
                // compression, name, bitrate, sampling and enable settings, while the input-level
                // enable flag and the multicast settings hang off the source name alone.
                lst.ForEach(src =>
                {
                    if (!string.IsNullOrEmpty(encToken))
                    {
                        lstEncToken = new List<string>() { encToken };
                    }
                    else
                    {
                        lstEncToken = new List<string>() { "codec" };
                    }
                    lstEncToken.ForEach(enc =>
                    {
                        var key = src + "." + enc;
                        Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration config = null;
                        // A key with no cached configuration in m_AudioEncoders is skipped
                        // silently, so a token naming an unknown encoder changes nothing and
                        // raises no error.
                        if (m_AudioEncoders.TryGetValue(key, out config))
                        {
                            if (!string.IsNullOrEmpty(rtspTimeout))
                            {
                                config.SessionTimeout = rtspTimeout;
                            }
                            //compression
                            pd = sm.GetPropertyDescription(key + ".compression");
                            if (pd != null)
                            {
                                // Enum.Parse accepts a member name or a numeric string and throws
                                // for other text. Codec types other than G711 and AAC, including a
                                // number that names no member, fall to the default branch and are
                                // reported as G711.
                                switch ((AudioCodecType)(Enum.Parse(typeof(AudioCodecType), Convert.ToString(pd.Value))))
                                {
                                    case AudioCodecType.G711:
                                        config.Encoding =
                                            Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                                        break;
                                    case AudioCodecType.AAC:
                                        config.Encoding =
                                            Ion.Services.Web.OnVif.Common.AudioEncoding.AAC;
                                        break;
                                    default:
                                        config.Encoding =
                                            Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                                        break;
                                }
                            }


                            //profileName
                            pd = sm.GetPropertyDescription(key + ".customname");
                            if (pd != null)
                            {
                                config.Name = Convert.ToString(pd.Value);
                            }

                            //bitrate
                            pd = sm.GetPropertyDescription(key + ".bitrate");
                            if (pd != null)
                            {
                                // Integer division truncates the stored value, so 64000 becomes 64
                                // and 96500 becomes 96.
                                config.Bitrate = Convert.ToInt32(pd.Value) / 1000;
                            }

                            //samplerate
                            pd = sm.GetPropertyDescription(key + ".sampling");
                            if (pd != null)
                            {
                                // Same truncating division: 16000 becomes 16, while 44100 becomes
                                // 44 and loses the remainder.
                                config.SampleRate = Convert.ToInt32(pd.Value) / 1000;
                            }

                            //enabled
                            pd = sm.GetPropertyDescription(src + ".enabled");
                            // The input flag overrides the encoder flag. A disabled input forces
                            // IsEnabled to false, an enabled input defers to key.enabled, and a
                            // missing input flag leaves IsEnabled as it was.
                            if (pd != null)
                            {
                                var val = Convert.ToBoolean(pd.Value);
                                if (!val)
                                {
                                    config.IsEnabled = val;
                                }
                                else
                                {
                                    pd = sm.GetPropertyDescription(key + ".enabled");
                                    if (pd != null)
                                    {
                                        config.IsEnabled = Convert.ToBoolean(pd.Value);
                                    }
                                }
                            }

                            // Multicast settings come from the input's first point-to-point
                            // connection, so every encoder of the same input reports the same
                            // group. The multicast object is replaced on each call, so a setting
                            // that is missing or unset now yields a default value rather than one
                            // kept from an earlier refresh.
                            var multicastPrefix = src + ".p2pconnection_1";

                            //multicast
                            config.Multicast = new Ion.Services.Web.OnVif.Common.MulticastConfiguration
                            {
                                Address = new Ion.Services.Web.OnVif.Common.IPAddress()
                            };

                            //address
                            pd = sm.GetPropertyDescription(multicastPrefix + ".dstaddress");
                            if (pd != null)
                            {
                                var val = Convert.ToString(pd.Value);
                                if (val != "0.0.0.0")
                                {

                                    config.Multicast.Address.IPv4Address = val;
                                    config.Multicast.Address.Type = Ion.Services.Web.OnVif.Common.IPType.IPv4;
                                }
                            }

                            //autoStart
                            pd = sm.GetPropertyDescription(multicastPrefix + ".enabled");
                            if (pd != null)
                            {
                                config.Multicast.AutoStart = Convert.ToBoolean(pd.Value);
                            }

                            //ttl
                            pd = sm.GetPropertyDescription(multicastPrefix + ".multicastttl");
                            if (pd != null)
                            {
                                config.Multicast.TTL = Convert.ToInt32(pd.Value);
                            }

                            //port
                            pd = sm.GetPropertyDescription(multicastPrefix + ".dstport");
                            if (pd != null)
                            {
                                var val = Convert.ToInt32(pd.Value);
                                // A stored -1 is reported as port 0.
                                if (val == -1)
                                {
                                    val = 0;
                                }
                                config.Multicast.Port = val;
                            }
                        }
                    });
                });
            }
        }
        
        //========================================================================================================
        public void UpdateAudioEncoder2Configuration(string token)
        {
            // Mirrors UpdateAudioEncoderConfiguration2 with the same token parsing, key layout,
            // enable precedence and multicast rebuilding. It fills the objects in
            // m_AudioEncoders2, whose Encoding is a text name, and sets no session timeout.
            lock (s_Lock)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                List<string> lst = null;
                List<string> lstEncToken = null;
                string encSrc = null;
                string encToken = null;

                PropertyDescription pd = null;

                if (!string.IsNullOrEmpty(token))
                {
                    // Both parts of a non-empty token are read by index, so the token must contain
                    // a dot between source and encoder.
                    var splits = token.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    encSrc = splits[0];
                    encToken = splits[1];
                }
                if (!string.IsNullOrEmpty(encSrc))
                {
                    lst = new List<string>() { encSrc };
                }
                else
                {
                    lst = sm.GetPropertyInstanceNames("audioinput_", true);
                }

                lst.ForEach(src =>
                {
                    if (!string.IsNullOrEmpty(encToken))
                    {
                        lstEncToken = new List<string>() { encToken };
                    }
                    else
                    {
                        lstEncToken = new List<string>() { "codec" };
                    }
                    lstEncToken.ForEach(enc =>
                    {
                        var key = src + "." + enc;
                        Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration config = null;
                        // Keys without an entry in m_AudioEncoders2 are skipped without error.
                        if (m_AudioEncoders2.TryGetValue(key, out config))
                        {
                            //compression
                            pd = sm.GetPropertyDescription(key + ".compression");
                            if (pd != null)
                            {
                                // G711 is reported as PCMU and AAC as MP4A-LATM, the RTP encoding
                                // names. Text that is neither a member name nor a number makes
                                // Enum.Parse throw, and every other codec falls back to PCMU.
                                switch ((AudioCodecType)(Enum.Parse(typeof(AudioCodecType), Convert.ToString(pd.Value))))
                                {
                                    case AudioCodecType.G711:
                                        config.Encoding = "PCMU";
                                        break;
                                    case AudioCodecType.AAC:
                                        config.Encoding = "MP4A-LATM";
                                        break;
                                    default:
                                        config.Encoding = "PCMU";
                                        break;
                                }
                            }


                            //profileName
                            pd = sm.GetPropertyDescription(key + ".customname");
                            if (pd != null)
                            {
                                config.Name = Convert.ToString(pd.Value);
                            }

                            //bitrate
                            pd = sm.GetPropertyDescription(key + ".bitrate");
                            if (pd != null)
                            {
                                // Integer division: a stored 128000 becomes 128.
                                config.Bitrate = Convert.ToInt32(pd.Value) / 1000;
                            }

                            //samplerate
                            pd = sm.GetPropertyDescription(key + ".sampling");
                            if (pd != null)
                            {
                                // Integer division: a stored 8000 becomes 8, and 22050 becomes 22.
                                config.SampleRate = Convert.ToInt32(pd.Value) / 1000;
                            }

                            //enabled
                            pd = sm.GetPropertyDescription(src + ".enabled");
                            // A disabled input wins over the encoder flag. With the input enabled,
                            // key.enabled decides; with no input flag, IsEnabled is left
                            // unchanged.
                            if (pd != null)
                            {
                                var val = Convert.ToBoolean(pd.Value);
                                if (!val)
                                {
                                    config.IsEnabled = val;
                                }
                                else
                                {
                                    pd = sm.GetPropertyDescription(key + ".enabled");
                                    if (pd != null)
                                    {
                                        config.IsEnabled = Convert.ToBoolean(pd.Value);
                                    }
                                }
                            }

                            var multicastPrefix = src + ".p2pconnection_1";

                            //multicast
                            config.Multicast = new Ion.Services.Web.OnVif.Common.MulticastConfiguration
                            {
                                Address = new Ion.Services.Web.OnVif.Common.IPAddress()
                            };

                            //address
                            pd = sm.GetPropertyDescription(multicastPrefix + ".dstaddress");
                            if (pd != null)
                            {
                                var val = Convert.ToString(pd.Value);
                                if (val != "0.0.0.0")
                                {

                                    config.Multicast.Address.IPv4Address = val;
                                    config.Multicast.Address.Type = Ion.Services.Web.OnVif.Common.IPType.IPv4;
                                }
                            }

                            //autoStart
                            pd = sm.GetPropertyDescription(multicastPrefix + ".enabled");
                            if (pd != null)
                            {
                                config.Multicast.AutoStart = Convert.ToBoolean(pd.Value);
                            }

                            //ttl
                            pd = sm.GetPropertyDescription(multicastPrefix + ".multicastttl");
                            if (pd != null)
                            {
                                config.Multicast.TTL = Convert.ToInt32(pd.Value);
                            }

                            //port
                            pd = sm.GetPropertyDescription(multicastPrefix + ".dstport");
                            if (pd != null)
                            {
                                var val = Convert.ToInt32(pd.Value);
                                // A stored -1 is mapped to port 0.
                                if (val == -1)
                                {
                                    val = 0;
                                }
                                config.Multicast.Port = val;
                            }
                        }
                    });
                });
            }
        }

        //========================================================================================================
        public void UpdateVideoSource(string sourceToken)
        {
            // Refreshes the video-source objects returned by the media helper. An empty or null
            // token means every videoinput_ instance; otherwise only the named one is refreshed,
            // and the token is written back as the source token.
            lock (s_Lock)
            {
                var sm = ServiceManager.GetInstance();
                List<string> videoInstanceList = null;
                if (!string.IsNullOrEmpty(sourceToken))
                {
                    videoInstanceList = new List<string>
                    {
                       sourceToken
                    };
                }
                else
                {
                    videoInstanceList = sm.GetPropertyInstanceNames("videoinput_", true);
                }
                foreach (var video in videoInstanceList)
                {
                    VideoSource vsc = OnVifHelper.GetMediaInstance().GetVideoSource(video);
                    // Inputs for which the helper returns no video source are skipped.
                    if (vsc != null)
                    {
                        vsc.token = video;
                        // Missing sub-objects are created so the property copies below can assign
                        // into them.
                        vsc.Imaging = vsc.Imaging ?? new ImagingSettings();
                        vsc.Resolution = vsc.Resolution ?? new VideoResolution();


                        PropertyDescription pdBrightness = sm.GetPropertyDescription(video + ".brightness");
                        PropertyDescription pdContrast = sm.GetPropertyDescription(video + ".contrast");
                        PropertyDescription pdSaturation = sm.GetPropertyDescription(video + ".saturation");

                        // Each imaging value is converted through double to float, and its paired
                        // Specified flag marks the optional value as present. An absent property
                        // leaves both the value and its flag as they were.
                        if (pdBrightness != null)
                        {
                            vsc.Imaging.Brightness = (float)Convert.ToDouble(pdBrightness.Value);
                            vsc.Imaging.BrightnessSpecified = true;
                        }
                        if (pdContrast != null)
                        {
                            vsc.Imaging.Contrast = (float)Convert.ToDouble(pdContrast.Value);
                            vsc.Imaging.ContrastSpecified = true;
                        }
                        if (pdSaturation != null)
                        {
                            vsc.Imaging.ColorSaturation = (float)Convert.ToDouble(pdSaturation.Value);
                            vsc.Imaging.ColorSaturationSpecified = true;
                        }

                        PropertyDescription pdFramerate = sm.GetPropertyDescription(video + ".sourceframerate");
                        if (pdFramerate != null)
                        {
                            vsc.Framerate = (float)Convert.ToDouble(pdFramerate.Value);
                        }

                        // Resolution comes from the digital input format when that property
                        // exists. The analog standard is consulted only when the digital property
                        // is absent.
                        PropertyDescription pdResolution = sm.GetPropertyDescription(video + ".digitalinputformat");
                        if (pdResolution != null)
                        {
                            // The helper's mapping is preferred; when it yields null or an empty
                            // string, the raw property text is parsed instead.
                            var val = VideoHelper.GetResolutionFromDigitalInputFormat(pdResolution.Value.ToString());
                            if (string.IsNullOrEmpty(val))
                            {
                                val = pdResolution.Value.ToString();
                            }
                            // A WxH value is split on a lowercase x, so 1920x1080 gives width 1920
                            // and height 1080. An uppercase X does not match here and falls
                            // through to the prefix checks.
                            if (val.Contains('x'))
                            {
                                string[] sizes = val.Split(new[] { 'x' });
                                vsc.Resolution.Width = Convert.ToInt32(sizes[0]);
                                vsc.Resolution.Height = Convert.ToInt32(sizes[1]);
                            }
                            else if (val.StartsWith("1080"))
                            {
                                // A value that only starts with 1080 maps to 1920 by 1080, and one
                                // starting with 720 maps to 1280 by 720. Any other value leaves
                                // the resolution unchanged.
                                vsc.Resolution.Width = 1920;
                                vsc.Resolution.Height = 1080;
                            }
                            else if (val.StartsWith("720"))
                            {
                                vsc.Resolution.Width = 1280;
                                vsc.Resolution.Height = 720;
                            }
                        }
                        else
                        {
                            // The standard is compared case-sensitively with NTSC. Any other
                            // value, including a lowercase ntsc, is passed to the helper as false,
                            // and the helper supplies the width and height.
                            PropertyDescription pdStandard = sm.GetPropertyDescription(video + ".standard");
                            if (pdStandard != null)
                            {
                                int width = 0;
                                int height = 0;
                                VideoHelper.GetAnalogInputFormat(string.Compare(pdStandard.Value.ToString(), "NTSC") == 0, out width, out height);
                                vsc.Resolution.Width = width;
                                vsc.Resolution.Height = height;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region - IOnVifServiceRecording -

        //========================================================================================================
        public void UpdateAudioOutputConfiguration(string token, string tokenDecoder, HttpRequestArgs args)
        {
            // Takes the output level from the request's own gain attribute rather than from the
            // property store. An unknown token, or a request with no component for the token,
            // changes nothing; the decoder token plays no part.
            lock (s_Lock)
            {
                AudioOutputConfiguration output = null;
                if (m_AudioOutputs.TryGetValue(token, out output))
                {
                    var httpView = args.GetHttpComponent(token);
                    if (httpView != null)
                    {
                        // The gain property value goes through Convert.ToInt32, so it must be
                        // numeric text or a number.
                        output.OutputLevel = Convert.ToInt32(httpView.GetAttribute("gain").PropertyDescription.Value);
                    }
                }
            }
        }
        
        //========================================================================================================
        public void UpdateAudioOutputConfiguration(string token)
        {
            // Rebuilds a cached output from stored properties. The token and send primacy are set
            // on every call that finds the output, while level, name and enabled change only when
            // their property exists.
            lock (s_Lock)
            {
                AudioOutputConfiguration output = null;
                if (m_AudioOutputs.TryGetValue(token, out output))
                {
                    output.OutputToken = token;
                    // A fixed half-duplex automatic send primacy; no property controls it.
                    output.SendPrimacy = "www.onvif.org/ver20/HalfDuplex/Auto";

                    var sm = ServiceManager.GetInstance();

                    PropertyDescription pd = sm.GetPropertyDescription(token + ".gain");
                    if (pd != null)
                    {
                        output.OutputLevel = System.Convert.ToInt32(pd.Value);
                    }

                    pd = sm.GetPropertyDescription(token + ".customname");
                    if (pd != null)
                    {
                        output.Name = System.Convert.ToString(pd.Value);
                    }

                    pd = sm.GetPropertyDescription(token + ".enabled");
                    if (pd != null)
                    {
                        output.IsEnabled = System.Convert.ToBoolean(pd.Value);
                    }
                }
            }
        }

        //========================================================================================================
        public void UpdateAudioDecoderConfiguration(string token, HttpRequestArgs args)
        {
            // The request arguments are not consulted, and the decoder is re-read from the
            // property store. The overload takes s_Lock again, which is allowed because C#
            // monitors are reentrant for the thread that already holds them.
            lock (s_Lock)
            {
                UpdateAudioDecoderConfiguration(token);
            }
        }

        //========================================================================================================
        public void UpdateAudioDecoderConfiguration(string token)
        {
            lock (s_Lock)
            {
                AudioDecoderConfiguration config = null;
                // The null check comes before the dictionary lookup. An unknown token leaves every
                // decoder unchanged.
                if (token != null && m_AudioDecoders.TryGetValue(token, out config))
                {
                    var sm = ServiceManager.GetInstance();

                    PropertyDescription pd = sm.GetPropertyDescription(token + ".customname");
                    if (pd != null)
                    {
                        config.Name = System.Convert.ToString(pd.Value);
                    }

                    pd = sm.GetPropertyDescription(token + ".enabled");
                    if (pd != null)
                    {
                        config.IsEnabled = System.Convert.ToBoolean(pd.Value);
                    }
                }
            }
        }
        #endregion

        #region - IOnVifServicePtz -

        //========================================================================================================
        public void UpdatePtzConfiguration(string token)
        {
            lock (s_Lock)
            {
                // The as cast gives null when the PtzManager service is missing or of another
                // type. The speed and coordinate-space defaults are then left as they were, and no
                // timeout is set.
                var model = Ion.Framework.Core.ServiceManager.GetInstance().GetService("PtzManager")
                    as Ion.Services.Ports.Common.IPtzManager;
               

                // The token is expected to be a key of m_Ptzs; the indexer does no existence
                // check.
                var config = m_Ptzs[token];

                var pd = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(token + ".internalcontrolprotocol");
                // Node, name and space updates all depend on the control protocol property
                // existing. Without it, only the timeout below can change.
                if (pd != null)
                {
                    //nodeToken                    
                    if (!string.IsNullOrEmpty(Convert.ToString(pd.Value)))
                    {
                        // The node token is ptz. followed by the protocol value, and the
                        // configuration name copies it; an empty protocol keeps the old node token
                        // and name.
                        config.NodeToken = string.Format("ptz.{0}", pd.Value);
                        config.Name = config.NodeToken;
                    }

                    if (model != null)
                    {
                        //DefaultPTZSpeed
                        //PanTiltPotosition
                        var videokey = token.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        // Only the part of the token before the first dot is passed as the input
                        // name, so a token a.b queries input a. When the position can be queried,
                        // the generic spaces and a unit default speed are advertised; otherwise
                        // the spaces are emptied and the speed is removed.
                        if (model.SupportPositionQuerying(videokey[0]))
                        {
                            config.DefaultRelativePanTiltTranslationSpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace";
                            config.DefaultRelativeZoomTranslationSpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace";
                            config.DefaultAbsolutePantTiltPositionSpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace";
                            config.DefaultAbsoluteZoomPositionSpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace";

                            config.DefaultPTZSpeed = new PTZSpeed
                            {
                                PanTilt = new Vector2D
                                {
                                    space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace",
                                    x = 1.0f,
                                    y = 1.0f
                                },
                                Zoom = new Vector1D
                                {
                                    space = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace",
                                    x = 1.0f
                                }
                            };
                        }
                        else
                        {
                            config.DefaultRelativePanTiltTranslationSpace = string.Empty;
                            config.DefaultRelativeZoomTranslationSpace = string.Empty;
                            config.DefaultAbsolutePantTiltPositionSpace = string.Empty;
                            config.DefaultAbsoluteZoomPositionSpace = string.Empty;
                            config.DefaultPTZSpeed = null;
                        }
                    }
                }


                // A timeout is advertised only when the manager also implements IPtzControl with
                // the move timeout enabled; a MoveCommandTimeout of 10 becomes PT10S. Otherwise
                // the previous DefaultPTZTimeout is kept.
                var control = model as IPtzControl;
                if (control != null && control.EnableMoveCommandTimeout)
                {
                    //DefaultPTZTimeout
                    config.DefaultPTZTimeout = string.Format("PT{0}S", control.MoveCommandTimeout);
                }
            }
        }

        #endregion

        #region - IOnVifServiceIo -

        //========================================================================================================
        public void UpdateRelayOutput(string token, HttpRequestArgs args)
        {
            lock (s_Lock)
            {
                // Relay settings come from the incoming request, not the store. The token must be
                // a key of m_RelayOutputs, and a request with no component for it changes nothing.
                var config = m_RelayOutputs[token];
                HttpComponent hc = args.GetHttpComponent(token);
                if (hc != null)
                {
                    //idleState
                    var hc1 = hc.GetAttribute("defaultstate");
                    if ((hc1 != null) && (hc1.PropertyDescription != null))
                    {
                        // Only attributes whose property status is ok are applied. The exact text
                        // open selects an open idle state, and any other value, including Open
                        // with a capital letter, selects closed.
                        if ((hc1.PropertyDescription.Status == AttributeStatus.ok) ||
                            (hc1.PropertyDescription.Status == AttributeStatus.ok))
                        {
                            if (Convert.ToString(hc1.PropertyDescription.Value) == "open")
                            {
                                config.Properties.IdleState = RelayIdleState.open;
                            }
                            else
                            {
                                config.Properties.IdleState = RelayIdleState.closed;
                            }
                        }
                    }

                    //delayTime
                    hc1 = hc.GetAttribute("pulseduration");
                    if ((hc1 != null) && (hc1.PropertyDescription != null))
                    {
                        if ((hc1.PropertyDescription.Status == AttributeStatus.ok) ||
                            (hc1.PropertyDescription.Status == AttributeStatus.ok))
                        {
                            // The pulse duration is converted to an integer and written as a
                            // duration, so 5 becomes PT5S.
                            int delay = Convert.ToInt32(hc1.PropertyDescription.Value);
                            config.Properties.DelayTime = string.Format("PT{0}S", delay);
                        }
                    }

                    //mode
                    hc1 = hc.GetAttribute("relaymode");
                    if ((hc1 != null) && (hc1.PropertyDescription != null))
                    {
                        if ((hc1.PropertyDescription.Status == AttributeStatus.ok) ||
                            (hc1.PropertyDescription.Status == AttributeStatus.ok))
                        {
                            // Exactly monostable selects the monostable mode; any other ok value
                            // selects bistable.
                            if (Convert.ToString(hc1.PropertyDescription.Value) == "monostable")
                            {
                                config.Properties.Mode = RelayMode.Monostable;
                            }
                            else
                            {
                                config.Properties.Mode = RelayMode.Bistable;
                            }
                        }
                    }
                }
            }
        }

        //========================================================================================================
        public void UpdateRelayOutput2(string token)
        {
            lock (s_Lock)
            {
                // Store-driven counterpart of the request-based relay refresh. It checks no
                // attribute status and uses whatever value the store holds.
                IServiceManager sm = ServiceManager.GetInstance();

                List<string> lst = new List<string>();
                // Only null expands to every outputrelay_ instance. An empty string is kept as a
                // token and looked up as it is.
                if (token != null)
                {
                    lst.Add(token);
                }
                else
                {
                    lst.AddRange(sm.GetPropertyInstanceNames("outputrelay_", true));
                }

                lst.ForEach(x =>
                {
                    // Every relay name in the list must already be a key of m_RelayOutputs.
                    OnVif.Common.RelayOutput config = m_RelayOutputs[x];

                    //idleState
                    PropertyDescription pd = sm.GetPropertyDescription(x + ".defaultstate");
                    if (pd != null)
                    {
                        // Anything other than exactly open is stored as closed.
                        if (Convert.ToString(pd.Value) == "open")
                        {
                            config.Properties.IdleState = RelayIdleState.open;
                        }
                        else
                        {
                            config.Properties.IdleState = RelayIdleState.closed;
                        }
                    }

                    //delayTime
                    pd = sm.GetPropertyDescription(x + ".pulseduration");
                    if (pd != null)
                    {
                        // The raw value is formatted without integer conversion, so a stored 2.5
                        // gives PT2.5S, unlike the request-based path.
                        config.Properties.DelayTime = string.Format("PT{0}S", pd.Value);
                    }

                    //mode
                    pd = sm.GetPropertyDescription(x + ".relaymode");
                    if (pd != null)
                    {
                        if (Convert.ToString(pd.Value) == "monostable")
                        {
                            config.Properties.Mode = RelayMode.Monostable;
                        }
                        else
                        {
                            config.Properties.Mode = RelayMode.Bistable;
                        }
                    }
                });
            }
        }

        //========================================================================================================
        public void UpdateDigitalInput(string token, HttpRequestArgs args)
        {
        }

        #endregion

        #region - IOnVifServiceAnalytic -

        //========================================================================================================
        public void UpdateMetadataConfiguration2(Ion.Services.Web.OnVif.Common.MetadataConfiguration metaConfig)
        {
            // Keeps m_Metadata in step with the metadata.enabled flag and the board type, then
            // overlays the supplied configuration. Passing null only makes sure the default object
            // exists.
            lock (s_Lock)
            {
                #region Enabling or disabling flag

                PropertyDescription pd = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription("metadata.enabled");
                bool metadataEnabled = false;
                // A missing flag counts as disabled.
                if (pd != null && Convert.ToBoolean(pd.Value))
                {
                    metadataEnabled = true;
                }

                if (metadataEnabled == false || BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown) == BoardInfoBoardType.ThirdParty) //not supporting for third party yet
                {
                    // Clearing the field removes the metadata configuration until a later call,
                    // with the feature enabled, rebuilds the defaults.
                    m_Metadata = null;
                    return;
                }

                #endregion

                // Defaults are created only when no object exists, so later calls keep the current
                // object and its values.
                if (m_Metadata == null)
                {
                    m_Metadata =
                        new Ion.Services.Web.OnVif.Common.MetadataConfiguration
                        {
                            Name = "metadata",
                            PTZStatus = new PTZFilter
                            {
                                Status = (false),
                                Position = (false),
                            },
                            Multicast = new MulticastConfiguration
                            {
                                Address = new OnVif.Common.IPAddress
                                {
                                    IPv4Address = "0.0.0.0",
                                    Type = IPType.IPv4,
                                },
                                AutoStart = false,
                                Port = 0,
                                TTL = 1,
                            },
                            SessionTimeout = "PT60S",
                            UseCount = 0,
                            token = "metadata",
                            Analytics = false,
                            AnalyticsSpecified = true,
                            Events = null,
                        };
                }
                if (metaConfig != null)
                {
                    // The name is copied even when it is null. PTZ status and multicast are copied
                    // field by field into the existing sub-objects, and a null section in the
                    // input leaves that section unchanged.
                    m_Metadata.Name = metaConfig.Name;
                    if (metaConfig.PTZStatus != null)
                    {
                        m_Metadata.PTZStatus.Status = metaConfig.PTZStatus.Status;
                        m_Metadata.PTZStatus.Position = metaConfig.PTZStatus.Position;
                    }
                    if (metaConfig.Multicast != null)
                    {
                        // Without an address the old address is kept, but autostart, port and TTL
                        // are still overwritten.
                        if (metaConfig.Multicast.Address != null)
                        {
                            m_Metadata.Multicast.Address.IPv4Address = metaConfig.Multicast.Address
                                .IPv4Address;
                            m_Metadata.Multicast.Address.Type = metaConfig.Multicast.Address.Type;
                        }

                        m_Metadata.Multicast.AutoStart = metaConfig.Multicast.AutoStart;
                        m_Metadata.Multicast.Port = metaConfig.Multicast.Port;
                        m_Metadata.Multicast.TTL = metaConfig.Multicast.TTL;
                    }

                    // XmlConvert.ToTimeSpan throws FormatException for text that is not an
                    // xs:duration such as PT60S. By that point the name, PTZ and multicast fields
                    // have already changed, while timeout, analytics and events keep their old
                    // values.
                    var ret = System.Xml.XmlConvert.ToTimeSpan(metaConfig.SessionTimeout);

                    m_Metadata.SessionTimeout = metaConfig.SessionTimeout;
                    m_Metadata.Analytics = metaConfig.Analytics;
                    // Events are replaced outright, and a null value clears them.
                    if (metaConfig.Events != null)
                    {
                        m_Metadata.Events = metaConfig.Events;
                    }
                    else
                    {
                        m_Metadata.Events = null;
                    }
                }
            }
        }

        //========================================================================================================
        public bool IsPtzSupportingPositionQuerying()
        {
            // The direct cast throws if the PtzManager service has another type; a missing service
            // gives null, and the result stays false. The method reads no shared fields and takes
            // no lock.
            var ptzManager = (IPtzManager)Ion.Framework.Core.ServiceManager.GetInstance().GetService("PtzManager");
            IServiceManager sm = ServiceManager.GetInstance();
            var supportQuerying = false;
            Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true)
                   .ForEach(x =>
                   {
                       // Returning from the lambda skips only the current name. Once one input
                       // qualifies, the remaining names are passed over without any property
                       // reads.
                       if (supportQuerying == true)
                       {
                           return;
                       }
                       PropertyDescription pd = sm.GetPropertyDescription(x + ".ptz.enabled");
                       // An input counts only if its ptz.enabled property is true and the manager
                       // reports position querying for it.
                       if (pd != null && Convert.ToBoolean(pd.Value))
                       {
                           if (ptzManager != null && ptzManager.SupportPositionQuerying(x))
                           {
                               supportQuerying = true;
                           }
                       }
                   });
            return supportQuerying;
        }
        #endregion

        /// <summary>
        /// Returns false at the first attribute whose property status is invalid and writes its
        /// full name and value to the console. Attributes without a property description are
        /// ignored, and an empty component list returns true.
        /// </summary>
        public bool ValidateRequestArgs(HttpRequestArgs args)
        {
            foreach (HttpComponent hc1 in args.HttpComponentList)
            {
                // For each component, the attributes of its direct sub-components are checked
                // before its own attributes; deeper nesting is not walked.
                var subIter = hc1.GetSubComponentsEnumerator();
                while (subIter.MoveNext())
                {
                    var attribIter = subIter.Current.GetAttributesEnumerator();
                    while (attribIter.MoveNext())
                    {
                        if (attribIter.Current.PropertyDescription != null)
                        {
                            if (attribIter.Current.PropertyDescription.Status == AttributeStatus.invalid)
                            {
                                Console.WriteLine("!!!!! Invalid: {0}, {1}",
                                    attribIter.Current.PropertyDescription.FullName, attribIter.Current.Value);
                                return false;
                            }
                        }
                    }
                }
                var attrIter = hc1.GetAttributesEnumerator();
                while (attrIter.MoveNext())
                {
                    if (attrIter.Current.PropertyDescription != null)
                    {
                        if (attrIter.Current.PropertyDescription.Status == AttributeStatus.invalid)
                        {
                            Console.WriteLine("!!!!! Invalid: {0}, {1}",
                                attrIter.Current.PropertyDescription.FullName, attrIter.Current.Value);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #region - IOnVifEvent -

        /// <summary>
        /// Exposes the direct children of the TopicExpression node as an array, with null entries
        /// for children that are not elements, such as text or comments. It reads m_TopicSet
        /// without taking s_Lock.
        /// </summary>
        public XmlElement[] TopicSet
        {
            get
            {
                XmlNodeList childTopics = this.m_TopicSet["TopicExpression"].ChildNodes;
                XmlElement[] childElements = new XmlElement[childTopics.Count];

                for (int i = 0; i < childTopics.Count; i++)
                {
                    childElements[i] = childTopics[i] as XmlElement;
                }

                return childElements;
            }
        }

        //========================================================================================================
        public string[] Topics
        {
            get
            {
                // ToArray copies the keys, so the returned topic names do not follow later changes
                // to the translation table.
                return m_TranslateEventTopics.Keys.ToArray();
            }
        }

        //========================================================================================================
        public string TranslateTopic(string onvifTopic)
        {
            var val = string.Empty;
            lock (s_Lock)
            {
                // For an unknown topic, TryGetValue sets val to null, so the method returns null
                // rather than the empty string it started with.
                m_TranslateEventTopics.TryGetValue(onvifTopic, out val);
            }
            return val;
        }

        //========================================================================================================
        public bool IsTopicDialectSupported(string value)
        {
            lock (s_Lock)
            {
                // A plain membership test of the requested dialect against the supported set, made
                // under s_Lock.
                return m_SupportedEventDialects.Contains(value);
            }
        }

        //========================================================================================================
        public bool IsTopicSupported(string value, out string topic)
        {
            // topic stays empty whenever the method returns false.
            topic = string.Empty;

            lock (s_Lock)
            {
                // Only tns1 and one vendor-specific prefix are registered for the query. A path
                // that passes validation but uses any other prefix cannot be resolved, and
                // SelectSingleNode throws an XPathException.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(m_TopicSet.NameTable);
                nsmgr.AddNamespace("tns1", "http://www.onvif.org/ver10/topics");
                nsmgr.AddNamespace("tnsaltetix", "http://www.altetix.com/ver10/event/topics");

                // Every occurrence of //. is removed before validation, so tns1:Device//. is
                // treated as tns1:Device.
                value = value.Replace("//.", string.Empty);
                // The path is validated before it is put into the XPath text, so the query is
                // built from name steps alone.
                if (!IsTopicPath(value))
                {
                    return false;
                }
                // The path is anchored at a TopicExpression element and descends child by child,
                // so tns1:A/tns1:B matches only a B element directly under an A element directly
                // under TopicExpression.
                var xmlnode = m_TopicSet.SelectSingleNode(string.Format("//TopicExpression/{0}", value), nsmgr);
                if (xmlnode != null)
                {
                    // The topic is rebuilt from the matched node upward using each element's
                    // qualified name, and the loop stops at the TopicExpression ancestor, which
                    // every match has. The result uses the document's own prefixes, which can
                    // differ from the ones in the request.
                    topic = xmlnode.Name;
                    var parent = xmlnode.ParentNode;
                    while (parent.Name != "TopicExpression")
                    {
                        topic = string.Format("{0}/{1}", parent.Name, topic);
                        parent = parent.ParentNode;
                    }
                    return true;
                }
            }

            return false;
        }

        //========================================================================================================
        private static bool IsTopicPath(string value)
        {
            // Accepts a slash-separated path in which each step is an NCName or a prefix:NCName.
            // An empty step from a leading, trailing or doubled slash fails. A wildcard such as
            // tns1:* fails, and so does a second colon, because a:b:c splits into a and b:c.
            foreach (var segment in value.Split('/'))
            {
                var parts = segment.Split(new[] { ':' }, 2);
                foreach (var part in parts)
                {
                    if (string.IsNullOrEmpty(part))
                    {
                        return false;
                    }
                    try
                    {
                        // VerifyNCName throws XmlException for a name that is not an NCName, and
                        // that exception becomes a false result.
                        XmlConvert.VerifyNCName(part);
                    }
                    catch (XmlException)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region OnVifServiceEvent

        //========================================================================================================
        public bool IsSubscriberRegistered(int id)
        {
            lock (s_Lock)
            {
                return m_Subscribers.ContainsKey(id);
            }
        }


        //========================================================================================================
        public void SetEventSynchronizationPoint()
        {
            lock (s_Lock)
            {
                // The synchronization point is set before the initial-event thread starts. The
                // thread is a background thread and does not keep the process alive; any part of
                // it that takes s_Lock waits until this method releases the lock.
                HttpEventManager.GetInstance().SetSynchronizationPoint();
                new Thread(SendInitialEventsForEventSubscription) { IsBackground = true }.Start();
            }
        }

        //========================================================================================================
        public void RegisterEventSubscriber(int id, HttpEventManagerEntry entry)
        {
            lock (s_Lock)
            {
                // Writing through the indexer replaces any entry already stored under the same id.
                // Dispatch for the entry starts before the initial events are sent on a separate
                // background thread.
                m_Subscribers[id] = entry;
                entry.StartAsyncDispatchEvent();
                new Thread(SendInitialEventsForEventSubscription) { IsBackground = true }.Start();
            }
        }

        #endregion
    }
}
