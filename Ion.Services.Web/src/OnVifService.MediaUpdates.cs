/*
 * Refreshes the configuration objects that this service keeps in its dictionaries so they match
 * current device state. The video source method, both video encoder methods and the second audio
 * source method read values from the service manager's property store, using dotted names such as
 * input.source.bitrate. The other audio source method and the audio encoder method read the
 * attribute tree carried by an HttpRequestArgs. Video analytics is the only method that adds
 * dictionary entries and registers event topics; every other method only changes entries that
 * already exist. Five of the seven methods hold s_Lock while they change these objects; the two
 * audio source methods do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Analytics.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.Data;
using Ion.Services.Web.OnVif;
using Ion.Services.Web.OnVif.Common;
using SearchState = Ion.Services.Web.OnVif.Common.SearchState;

namespace Ion.Services.Web
{
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
    {
        #region IOnVif

        /// <summary>
        /// Builds or refreshes one VideoAnalyticsConfiguration for each video analytic engine. Each
        /// module and rule is rebuilt from the XML the engine produces. For engines seen for the
        /// first time, their event topics are also added to the shared topic tree.
        /// </summary>
        public void UpdateVideoAnalyticsConfiguration()
        {
            // The cast is explicit, so a registered service that does not implement
            // IAnalyticManager throws InvalidCastException. A null result casts to null and ends
            // the method without changing anything.
            var mgr = (IAnalyticManager)ServiceManager.GetInstance().GetService(@"AnalyticManagerService");
            if (mgr == null)
            {
                return;
            }

            // Engines of any other AnalyticEngineType are passed over.
            foreach (var engine in mgr.AnalyticEngines)
            {
                // Reset for each engine. It is cleared only when the engine's UniqueId is already
                // a key of m_VideoAnalytics, and it decides below whether that engine's topics get
                // registered.
                var isNew = true;
                if (engine.AnalyticEngineType == AnalyticEngineType.Video)
                {
                    // The lock is taken once for each engine rather than around the whole loop.
                    // Other threads can therefore see some engines updated and others not yet
                    // updated.
                    lock (s_Lock)
                    {
                        VideoAnalyticsConfiguration oVideoAnalyticsConfiguration;
                        // An existing entry is changed in place, so anything holding that same
                        // object sees the new values. A missing entry gets a fresh object, which
                        // is stored at the end.
                        if (m_VideoAnalytics.TryGetValue(engine.UniqueId, out oVideoAnalyticsConfiguration))
                        {
                            isNew = false;
                        }
                        else
                        {
                            oVideoAnalyticsConfiguration = new VideoAnalyticsConfiguration();
                        }

                        // The token is the engine's UniqueId, which is also the dictionary key
                        // used when the object is stored.
                        oVideoAnalyticsConfiguration.token = engine.UniqueId;
                        oVideoAnalyticsConfiguration.Name = engine.Name;
                        // Both sub-configurations are replaced on every call. Modules or rules
                        // that the engine no longer reports therefore disappear rather than
                        // lingering from an earlier call.
                        oVideoAnalyticsConfiguration.AnalyticsEngineConfiguration = new AnalyticsEngineConfiguration();
                        oVideoAnalyticsConfiguration.RuleEngineConfiguration = new RuleEngineConfiguration();

                        // The XML is matched by qualified name: the AnalyticsModule or Rule root
                        // uses the analytics namespace, and Parameters, SimpleItem and ElementItem
                        // use the schema namespace. The strings become XNamespace values through
                        // the cast.
                        var an = (System.Xml.Linq.XNamespace)CommonNamespaces.AnalyticsNamespace;
                        var tn = (System.Xml.Linq.XNamespace)CommonNamespaces.OnVifSchemaNamespace;

                        // Collects only the modules that produced configuration XML. The array
                        // built from it replaces the engine configuration's module list.
                        var analyticsModules = new List<Config>();
                        foreach (var module in engine.AnalyticModules)
                        {
                            // A module with null or empty configuration XML is left out of the
                            // list. Its event topic is still considered by the isNew block below.
                            var data = module.ConfigurationToXml();
                            if (!string.IsNullOrEmpty(data))
                            {
                                // XmlQualifiedName(string) stores the whole text as the local name
                                // with an empty namespace. A module Type of X therefore yields the
                                // name tt:X, with the prefix folded into the name itself.
                                var analyticsModule = new Config
                                {
                                    Name = module.Name,
                                    Type = new XmlQualifiedName(string.Format(@"tt:{0}", module.Type)),
                                    Parameters = new ItemList()
                                };

                                // XDocument.Parse throws XmlException on malformed text, and the
                                // exception leaves this method while the lock is released.
                                var xDoc = System.Xml.Linq.XDocument.Parse(data);
                                // Element returns null when the root or Parameters child is
                                // missing, so the chained call then throws. Descendants finds
                                // SimpleItem elements at any depth under Parameters, not only
                                // direct children.
                                var itemSimple = xDoc.Element(an + "AnalyticsModule").Element(tn + "Parameters").Descendants(tn + "SimpleItem");
                                // The array is sized to the number of matches. Each matched
                                // element must carry Name and Value attributes, because reading
                                // Value from a missing attribute throws.
                                analyticsModule.Parameters.SimpleItem = new ItemListSimpleItem[itemSimple.Count()];
                                for (var index = 0; index < itemSimple.Count(); index++)
                                {
                                    // itemSimple is a lazy query, so Count and ElementAt walk the
                                    // XML again on each pass. The result is still the matches in
                                    // document order.
                                    var item = itemSimple.ElementAt(index);
                                    analyticsModule.Parameters.SimpleItem[index] = new ItemListSimpleItem
                                    {
                                        Name = item.Attribute(@"Name").Value,
                                        Value = item.Attribute(@"Value").Value
                                    };
                                }

                                // ElementItem entries keep the whole element, converted by
                                // ToXmlElement, as their Any content. Only the Name attribute is
                                // read from the element itself.
                                var itemEl = xDoc.Element(an + "AnalyticsModule").Element(tn + "Parameters").Descendants(tn + "ElementItem");
                                analyticsModule.Parameters.ElementItem = new ItemListElementItem[itemEl.Count()];
                                for (var index = 0; index < itemEl.Count(); index++)
                                {
                                    var item = itemEl.ElementAt(index);
                                    analyticsModule.Parameters.ElementItem[index] = new ItemListElementItem
                                    {
                                        Name = item.Attribute(@"Name").Value,
                                        Any = item.ToXmlElement()
                                    };
                                }

                                // Added only when configuration XML was present, so the array
                                // order follows engine.AnalyticModules minus the skipped modules.
                                analyticsModules.Add(analyticsModule);
                            }

                            // Topic registration happens only on the call that first creates the
                            // engine's entry. Later refreshes of the same engine leave m_TopicSet
                            // and m_TranslateEventTopics untouched.
                            if (isNew)
                            {
                                // Returns the topic XML and fills the translated and original
                                // names. An empty or null result means the module has no topic to
                                // publish.
                                var topic = module.EventTopicDescriptionToXml(out var translatedName, out var originalName);
                                if (!string.IsNullOrEmpty(topic))
                                {
                                    // Keyed by translated name, so a topic already registered by
                                    // another module, rule or engine is skipped. This check also
                                    // keeps Add below from throwing on a duplicate key.
                                    if (!m_TranslateEventTopics.ContainsKey(translatedName))
                                    {
                                        // The temporary element is created by m_TopicSet so the
                                        // parsed nodes belong to the same document. Without that,
                                        // appending them under TopicExpression would throw. Only
                                        // the first parsed node is moved; any following top-level
                                        // nodes in the topic text are dropped with the temporary
                                        // element.
                                        var topicElement = m_TopicSet.CreateElement(@"Temp");
                                        topicElement.InnerXml = topic;
                                        m_TopicSet[@"TopicExpression"].AppendChild(topicElement.FirstChild);
                                        // Records how the published topic name maps back to the
                                        // module's original name, in step with the node just
                                        // appended.
                                        m_TranslateEventTopics.Add(translatedName, originalName);
                                    }
                                }
                            }
                        }
                        // Replaces the module list with the modules gathered above. An engine
                        // whose modules all returned empty XML ends up with an empty array.
                        oVideoAnalyticsConfiguration.AnalyticsEngineConfiguration.AnalyticsModule = analyticsModules.ToArray();

                        // Rules are handled like modules, but only SimpleItem parameters are
                        // copied; rules get no ElementItem array.
                        var rules = new List<Config>();
                        foreach (var rule in engine.AnalyticRules)
                        {
                            // Rules with empty configuration XML are omitted from the rule array
                            // but can still register a topic below.
                            var data = rule.ConfigurationToXml();
                            if (!string.IsNullOrEmpty(data))
                            {
                                var xDoc = System.Xml.Linq.XDocument.Parse(data);
                                var scRule = new Config
                                {
                                    Name = rule.Name,
                                    Type = new XmlQualifiedName(string.Format(@"tt:{0}", rule.Type)),
                                    Parameters = new ItemList()
                                };
                                // The root element here is Rule in the analytics namespace. A
                                // document whose root is AnalyticsModule would make this chain
                                // throw.
                                var itemSimple = xDoc.Element(an + "Rule").Element(tn + "Parameters").Descendants(tn + "SimpleItem");
                                scRule.Parameters.SimpleItem = new ItemListSimpleItem[itemSimple.Count()];
                                for (var index = 0; index < itemSimple.Count(); index++)
                                {
                                    var item = itemSimple.ElementAt(index);
                                    scRule.Parameters.SimpleItem[index] = new ItemListSimpleItem
                                    {
                                        Name = item.Attribute(@"Name").Value,
                                        Value = item.Attribute(@"Value").Value
                                    };
                                }

                                rules.Add(scRule);
                            }

                            // Same first-time-only topic registration as for modules, sharing the
                            // same duplicate check against m_TranslateEventTopics.
                            if (isNew)
                            {
                                var topic = rule.EventTopicDescriptionToXml(out var translatedName, out var originalName);
                                if (!string.IsNullOrEmpty(topic))
                                {
                                    if (!m_TranslateEventTopics.ContainsKey(translatedName))
                                    {
                                        var topicElement = m_TopicSet.CreateElement(@"Temp");
                                        topicElement.InnerXml = topic;
                                        m_TopicSet[@"TopicExpression"].AppendChild(topicElement.FirstChild);
                                        m_TranslateEventTopics.Add(translatedName, originalName);
                                    }
                                }
                            }
                        }

                        // Replaces the rule list on the fresh RuleEngineConfiguration created
                        // earlier in this pass.
                        oVideoAnalyticsConfiguration.RuleEngineConfiguration.Rule = rules.ToArray();

                        // Adds the entry for a new engine. For a known engine it re-stores the
                        // same object that was already changed in place.
                        m_VideoAnalytics[engine.UniqueId] = oVideoAnalyticsConfiguration;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes cached video source settings (enabled flag, name, offsets and frame size) from
        /// the property store, either for one source token or for every video input instance.
        /// </summary>
        public void UpdateVideoSourceConfiguration2(string sourceToken)
        {
            lock (s_Lock)
            {
                var sm = ServiceManager.GetInstance();
                List<string> sources = null;

                // A non-empty token limits the refresh to that single name. Otherwise every
                // instance name with the videoinput_ prefix is processed.
                if (!string.IsNullOrEmpty(sourceToken))
                {
                    sources = new List<string> { sourceToken };
                }
                else
                {
                    sources = ServiceManager.GetInstance().GetPropertyInstanceNames(@"videoinput_", true, true);
                }

                foreach (var source in sources)
                {
                    VideoSourceConfiguration oVideoSourceConfiguration;
                    // Only sources that already have a cached configuration are refreshed; other
                    // names are skipped without error.
                    if (m_VideoSourcesConfigurations.TryGetValue(source, out oVideoSourceConfiguration))
                    {
                        // Each property is optional; when the store has no such property, the
                        // matching field keeps its previous value.
                        var prop = sm.GetPropertyDescription(source + @".enabled");
                        if (prop != null)
                        {
                            oVideoSourceConfiguration.IsEnabled = Convert.ToBoolean(prop.Value);
                        }

                        prop = sm.GetPropertyDescription(source + @".customname");
                        if (prop != null)
                        {
                            oVideoSourceConfiguration.Name = Convert.ToString(prop.Value);
                        }

                        // Bounds is created only when absent, so an existing rectangle keeps any
                        // field that the properties below do not overwrite.
                        if (oVideoSourceConfiguration.Bounds == null)
                        {
                            oVideoSourceConfiguration.Bounds = new IntRectangle();
                        }

                        // The vertical offset is read only when a horizontal offset exists, and
                        // its value is then used directly.
                        prop = sm.GetPropertyDescription(source + @".horizontaloffset");
                        if (prop != null)
                        {
                            oVideoSourceConfiguration.Bounds.x = Convert.ToInt32(prop.Value);
                            prop = sm.GetPropertyDescription(source + @".verticaloffset");
                            oVideoSourceConfiguration.Bounds.y = Convert.ToInt32(prop.Value);
                        }

                        // A digitalinputformat property selects the digital path. The analog
                        // standard property is consulted only when this property is absent.
                        prop = sm.GetPropertyDescription(source + @".digitalinputformat");
                        if (prop != null)
                        {
                            // The helper's answer is preferred. When it returns nothing, the raw
                            // property text is used instead and goes through the same checks
                            // below.
                            var format = VideoHelper.GetResolutionFromDigitalInputFormat((string)prop.Value);
                            if (string.IsNullOrEmpty(format))
                            {
                                format = ((string)prop.Value).ToString();
                            }

                            // A WIDTHxHEIGHT string is split on the x, for example 1280x720 gives
                            // width 1280 and height 720. A part that is not numeric makes
                            // Convert.ToInt32 throw.
                            if (format.Contains('x'))
                            {
                                var resParams = format.Split('x');
                                oVideoSourceConfiguration.Bounds.width = Convert.ToInt32(resParams[0]);
                                oVideoSourceConfiguration.Bounds.height = Convert.ToInt32(resParams[1]);
                            }
                            else if (format.StartsWith(@"1080"))
                            {
                                // Formats without an x but starting with 1080, for example
                                // 1080p25, map to 1920 by 1080. Formats that match none of these
                                // cases leave width and height unchanged.
                                oVideoSourceConfiguration.Bounds.width = 1920;
                                oVideoSourceConfiguration.Bounds.height = 1080;
                            }
                            else if (format.StartsWith(@"720"))
                            {
                                // Formats starting with 720 map to 1280 by 720. This test comes
                                // after the 1080 test, so a string matching both patterns is never
                                // reached here.
                                oVideoSourceConfiguration.Bounds.width = 1280;
                                oVideoSourceConfiguration.Bounds.height = 720;
                            }
                        }
                        else
                        {
                            // Analog inputs: the standard is compared with NTSC using a
                            // case-sensitive culture comparison. Any other value, including a
                            // lowercase ntsc, is passed to the helper as not NTSC, and the helper
                            // supplies the width and height.
                            prop = sm.GetPropertyDescription(source + @".standard");
                            if (prop != null)
                            {
                                VideoHelper.GetAnalogInputFormat(string.Compare(((string)prop.Value), @"NTSC") == 0, out var width, out var height);
                                oVideoSourceConfiguration.Bounds.width = width;
                                oVideoSourceConfiguration.Bounds.height = height;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes cached VideoEncoderConfiguration objects from the property store. The token is
        /// input.source, or null or empty for all inputs. Only encoders already in m_VideoEncoders
        /// are changed.
        /// </summary>
        public void UpdateVideoEncoderConfiguration2(string token)
        {
            lock (s_Lock)
            {
                var sm = ServiceManager.GetInstance();
                PropertyDescription prop = null;
                List<string> inputInsts = null;
                string rtspTimeout = null;
                string inputInst = null;
                string sourceInst = null;

                // The token is split on dots with empty parts removed. For example, a.b gives
                // input a and source b. A token with fewer than two non-empty parts throws
                // IndexOutOfRangeException.
                if (!string.IsNullOrEmpty(token))
                {
                    var needles = token.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    inputInst = needles[0];
                    sourceInst = needles[1];
                    inputInsts = new List<string> { inputInst };
                }
                else
                {
                    // With no token, every videoinput_ instance is visited, and each one's encoder
                    // sub-components are discovered below.
                    inputInsts = ServiceManager.GetInstance().GetPropertyInstanceNames(@"videoinput_", true, true);
                }

                // The RTSP session timeout is read once and applied to every encoder refreshed in
                // this call.
                prop = sm.GetPropertyDescription(@"rtspserver.sessiontimeout");

                if (prop != null)
                {
                    // Formatted as a duration in seconds, for example 60 becomes PT60S. Without
                    // the property, rtspTimeout stays null and SessionTimeout is left as it was.
                    rtspTimeout = string.Format(@"PT{0}S", prop.Value);
                }

                // The lambda shares prop, inputInst and sourceInst with the enclosing method. It
                // runs synchronously inside the lock, so reusing prop across iterations is
                // sequential.
                inputInsts.ForEach(input =>
                                   {
                                       List<string> sourceInsts = null;

                                       // inputInst is non-empty only when a token was given. In
                                       // that case the single named source is used; otherwise the
                                       // input's sub-components are requested with the prefix
                                       // string h264_,mjpeg_.
                                       if (!string.IsNullOrEmpty(inputInst))
                                       {
                                           sourceInsts = new List<string> { sourceInst };
                                       }
                                       else
                                       {
                                           sourceInsts = sm.GetPropertySubComponentNames(input, @"h264_,mjpeg_", true);
                                       }

                                       VideoSourceConfiguration oVideoSourceConfiguration;
                                       // The source configuration is only a gate: encoders of an
                                       // input with no cached source entry are not refreshed, and
                                       // the looked-up value is not used further.
                                       if (m_VideoSourcesConfigurations.TryGetValue(input, out oVideoSourceConfiguration))
                                       {
                                           // Declared once for each input and overwritten by
                                           // TryGetValue for every source.
                                           VideoEncoderConfiguration oVideoEncoderConfiguration = null;
                                           sourceInsts.ForEach(source =>
                                                               {
                                                                   // Encoders are keyed by input and source joined with
                                                                   // a dot, matching the token format split above.
                                                                   // Unknown keys are skipped.
                                                                   if (m_VideoEncoders.TryGetValue(input + '.' + source,
                                                                       out oVideoEncoderConfiguration))
                                                                   {
                                                                       if (!string.IsNullOrEmpty(rtspTimeout))
                                                                       {
                                                                           oVideoEncoderConfiguration.SessionTimeout =
                                                                               rtspTimeout;
                                                                       }

                                                                       // Each property below is optional unless noted; when
                                                                       // it is absent, the field keeps its earlier value.
                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                                                     source + @".enabled");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.IsEnabled =
                                                                               Convert.ToBoolean(prop.Value);
                                                                       }

                                                                       // Only h264 and mjpeg are recognised. Any other
                                                                       // value leaves Encoding as it was, and that earlier
                                                                       // value then picks the branch below.
                                                                       prop = sm.GetPropertyDescription(input + '.' +
                                                                           source + @".videosourcetype");
                                                                       if (prop != null)
                                                                       {
                                                                           var value = Convert.ToString(prop.Value);
                                                                           if (value == @"h264")
                                                                           {
                                                                               oVideoEncoderConfiguration.Encoding =
                                                                                   VideoEncoding.H264;
                                                                           }
                                                                           else if (value == @"mjpeg")
                                                                           {
                                                                               oVideoEncoderConfiguration.Encoding =
                                                                                   VideoEncoding.JPEG;
                                                                           }
                                                                       }

                                                                       // H264 encoders read their profile and intra
                                                                       // interval. Every other encoding, not only JPEG,
                                                                       // reads the quality property instead.
                                                                       if (oVideoEncoderConfiguration.Encoding ==
                                                                           VideoEncoding.H264)
                                                                       {
                                                                           prop =
                                                                               sm.GetPropertyDescription(input + '.' +
                                                                                   source + @".profile");
                                                                           // Exact, case-sensitive matches: main gives Main and
                                                                           // baseline gives Baseline, while any other text,
                                                                           // including Main with a capital letter, gives High.
                                                                           // A missing property sets Main.
                                                                           if (prop != null)
                                                                           {
                                                                               var value = Convert.ToString(prop.Value);
                                                                               if (value == @"main")
                                                                               {
                                                                                   oVideoEncoderConfiguration.H264.
                                                                                       H264Profile =
                                                                                       H264Profile.Main;
                                                                               }
                                                                               else if (value == @"baseline")
                                                                               {
                                                                                   oVideoEncoderConfiguration.H264.
                                                                                       H264Profile =
                                                                                       H264Profile.Baseline;
                                                                               }
                                                                               else
                                                                               {
                                                                                   oVideoEncoderConfiguration.H264.
                                                                                       H264Profile = H264Profile.High;
                                                                               }
                                                                           }
                                                                           else
                                                                           {
                                                                               oVideoEncoderConfiguration.H264.
                                                                                   H264Profile = H264Profile.Main;
                                                                           }

                                                                           // The intra interval is copied directly as the GOP
                                                                           // length.
                                                                           prop =
                                                                               sm.GetPropertyDescription(input + '.' +
                                                                                                         source +
                                                                                                         @".intrainterval");
                                                                           if (prop != null)
                                                                           {
                                                                               oVideoEncoderConfiguration.H264.
                                                                                   GovLength =
                                                                                   Convert.ToInt32(prop.Value);
                                                                           }
                                                                       }
                                                                       else
                                                                       {
                                                                           // Quality is read as a double and narrowed to float.
                                                                           prop =
                                                                               sm.GetPropertyDescription(input + '.' +
                                                                                                         source +
                                                                                                         @".quality");
                                                                           if (prop != null)
                                                                           {
                                                                               oVideoEncoderConfiguration.Quality =
                                                                                   (float)Convert.ToDouble(prop.Value);
                                                                           }
                                                                       }

                                                                       // customname becomes the configuration's display
                                                                       // Name.
                                                                       prop = sm.GetPropertyDescription(input + '.' +
                                                                           source + @".customname");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Name =
                                                                               Convert.ToString(prop.Value);
                                                                       }

                                                                       // A new rate control object is created on every
                                                                       // refresh. A missing bitrate or framerate property
                                                                       // leaves that limit at its default instead of the
                                                                       // previous value.
                                                                       oVideoEncoderConfiguration.RateControl =
                                                                           new VideoRateControl();
                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                                                     source + @".bitrate");
                                                                       // Integer division by 1000, for example 2048000
                                                                       // becomes 2048 and 999 becomes 0.
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.RateControl.
                                                                               BitrateLimit =
                                                                               Convert.ToInt32(prop.Value) /
                                                                               1000;
                                                                       }

                                                                       prop = sm.GetPropertyDescription(input + '.' +
                                                                           source + @".framerate");
                                                                       // Rounded half away from zero before conversion, for
                                                                       // example 29.97 becomes 30 and 12.5 becomes 13,
                                                                       // where the default banker's rounding would give 12.
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.RateControl.
                                                                               FrameRateLimit =
                                                                               Convert.ToInt32(Math.Round(Convert.ToDouble(prop.Value), MidpointRounding.AwayFromZero));
                                                                       }

                                                                       // Resolution is rebuilt each time, so an absent
                                                                       // height or width property leaves that dimension at
                                                                       // its default.
                                                                       oVideoEncoderConfiguration.Resolution =
                                                                           new VideoResolution();
                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                               source + @".resolutionheight");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Resolution.
                                                                               Height =
                                                                               Convert.ToInt32(prop.Value);
                                                                       }

                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                               source + @".resolutionwidth");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Resolution.
                                                                               Width =
                                                                               Convert.ToInt32(prop.Value);
                                                                       }

                                                                       // The last character of the encoder token selects
                                                                       // the p2pconnection instance. For example, a token
                                                                       // ending in 2 reads input.p2pconnection_2
                                                                       // properties. An empty token makes Substring throw.
                                                                       var profile =
                                                                           oVideoEncoderConfiguration.token.Substring(
                                                                               oVideoEncoderConfiguration.token.
                                                                                                          Length - 1, 1);

                                                                       // Multicast is replaced with an empty address on
                                                                       // every refresh. Without a usable multicast
                                                                       // destination, the address keeps no IPv4 or IPv6
                                                                       // value and no Type.
                                                                       oVideoEncoderConfiguration.Multicast =
                                                                           new MulticastConfiguration
                                                                           {
                                                                               Address = new IPAddress()
                                                                           };
                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile +
                                                                                                     @".dstaddress");
                                                                       // The destination address text is kept as read; the
                                                                       // parsed form is used only to classify it.
                                                                       if (prop != null)
                                                                       {
                                                                           var remote = Convert.ToString(prop.Value);
                                                                           // An address that System.Net.IPAddress.Parse rejects
                                                                           // throws FormatException. The empty catch swallows
                                                                           // it, leaving the address empty while the remaining
                                                                           // multicast fields are still read.
                                                                           try
                                                                           {
                                                                               var ip =
                                                                                   new IPAddressEx(
                                                                                       System.Net.IPAddress.Parse(remote));
                                                                               // Only multicast addresses are recorded. A unicast
                                                                               // destination parses successfully but sets neither
                                                                               // address field, so it is not reported.
                                                                               if (ip.IsIPv4Multicast)
                                                                               {
                                                                                   oVideoEncoderConfiguration.Multicast
                                                                                       .Address
                                                                                       .IPv4Address = remote;
                                                                                   oVideoEncoderConfiguration.Multicast.
                                                                                       Address.Type
                                                                                       = IPType.IPv4;
                                                                               }
                                                                               else if (ip.IsIPv6Multicast)
                                                                               {
                                                                                   oVideoEncoderConfiguration.Multicast
                                                                                       .Address
                                                                                       .IPv6Address =
                                                                                       remote;
                                                                                   oVideoEncoderConfiguration.Multicast
                                                                                       .Address.Type
                                                                                       = IPType.IPv6;
                                                                               }
                                                                           }
                                                                           catch
                                                                           {
                                                                           }
                                                                       }

                                                                       // The connection's enabled flag becomes the
                                                                       // multicast AutoStart setting.
                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile + @".enabled");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Multicast.
                                                                               AutoStart =
                                                                               Convert.ToBoolean(prop.Value);
                                                                       }

                                                                       // The connection's multicastttl property is copied
                                                                       // as the TTL.
                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile +
                                                                                                     @".multicastttl");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Multicast.TTL =
                                                                               Convert.ToInt32(prop.Value);
                                                                       }

                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile +
                                                                                                     @".dstport");
                                                                       // A port of -1 is reported as 0; every other value
                                                                       // is copied unchanged.
                                                                       if (prop != null)
                                                                       {
                                                                           var port =
                                                                               Convert.ToInt32(prop.Value);
                                                                           if (port == -1)
                                                                           {
                                                                               port = 0;
                                                                           }

                                                                           oVideoEncoderConfiguration.Multicast.Port =
                                                                               port;
                                                                       }
                                                                   }
                                                               });
                                       }
                                   });
            }
        }

        /// <summary>
        /// Refreshes the cached VideoEncoder2Configuration objects in m_VideoEncoders2, in the same
        /// way as UpdateVideoEncoderConfiguration2. Differences: encodings are strings, H265 is
        /// recognised, the profile is copied as text, and no session timeout is set.
        /// </summary>
        public void UpdateVideoEncoder2Configuration(string token)
        {
            lock (s_Lock)
            {
                var sm = ServiceManager.GetInstance();
                PropertyDescription prop = null;
                List<string> inputInsts = null;
                string inputInst = null;
                string sourceInst = null;

                // Same token format as the first encoder method: input.source, with at least two
                // non-empty parts required.
                if (!string.IsNullOrEmpty(token))
                {
                    var needles = token.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    inputInst = needles[0];
                    sourceInst = needles[1];
                    inputInsts = new List<string> { inputInst };
                }
                else
                {
                    inputInsts = ServiceManager.GetInstance().GetPropertyInstanceNames(@"videoinput_", true, true);
                }

                inputInsts.ForEach(input =>
                                   {
                                       List<string> sourceInsts = null;

                                       // With a token, the named source alone is refreshed.
                                       // Otherwise the prefix string h26,mjpeg_ is passed for
                                       // sub-component lookup, which differs from the h264_,mjpeg_
                                       // used for the first encoder model.
                                       if (!string.IsNullOrEmpty(inputInst))
                                       {
                                           sourceInsts = new List<string> { sourceInst };
                                       }
                                       else
                                       {
                                           sourceInsts = sm.GetPropertySubComponentNames(input, @"h26,mjpeg_", true);
                                       }

                                       VideoSourceConfiguration oVideoSourceConfiguration;
                                       // Encoders of inputs without a cached source configuration
                                       // are not refreshed; the source object itself is not used.
                                       if (m_VideoSourcesConfigurations.TryGetValue(input, out oVideoSourceConfiguration))
                                       {
                                           VideoEncoder2Configuration oVideoEncoderConfiguration = null;
                                           sourceInsts.ForEach(source =>
                                                               {
                                                                   // Looked up in the second encoder dictionary under
                                                                   // the same input.source key shape.
                                                                   if (m_VideoEncoders2.TryGetValue(input + '.' + source,
                                                                       out oVideoEncoderConfiguration))
                                                                   {

                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                                                     source + @".enabled");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.IsEnabled =
                                                                               Convert.ToBoolean(prop.Value);
                                                                       }

                                                                       // The encoding is stored as the string H264, H265 or
                                                                       // JPEG. Any other property value leaves the previous
                                                                       // string in place.
                                                                       prop = sm.GetPropertyDescription(input + '.' +
                                                                           source + @".videosourcetype");
                                                                       if (prop != null)
                                                                       {
                                                                           var value = Convert.ToString(prop.Value);
                                                                           if (value == @"h264")
                                                                           {
                                                                               oVideoEncoderConfiguration.Encoding =
                                                                                   "H264";
                                                                           }
                                                                           else if (value == @"h265")
                                                                           {
                                                                               oVideoEncoderConfiguration.Encoding =
                                                                                    "H265";
                                                                           }
                                                                           else if (value == @"mjpeg")
                                                                           {
                                                                               oVideoEncoderConfiguration.Encoding =
                                                                                   "JPEG";
                                                                           }
                                                                       }

                                                                       // The case-insensitive prefix test sends both H264
                                                                       // and H265 down the profile and GOP branch. JPEG, or
                                                                       // any other string, reads quality instead.
                                                                       if (oVideoEncoderConfiguration.Encoding.StartsWith("h26",StringComparison.InvariantCultureIgnoreCase))
                                                                       {
                                                                           prop =
                                                                               sm.GetPropertyDescription(input + '.' +
                                                                                   source + @".profile");
                                                                           // The profile text is copied as stored. Unlike the
                                                                           // first encoder model, no mapping or default is
                                                                           // applied, so a missing property keeps the old
                                                                           // profile.
                                                                           if (prop != null)
                                                                           {
                                                                               var value = Convert.ToString(prop.Value);
                                                                               oVideoEncoderConfiguration.
                                                                                   Profile =
                                                                                   value;
                                                                           }

                                                                           prop =
                                                                               sm.GetPropertyDescription(input + '.' +
                                                                                                         source +
                                                                                                         @".intrainterval");
                                                                           // GovLengthSpecified is set together with GovLength
                                                                           // so the value is marked as present. It is set only
                                                                           // when the property exists, so the flag stays as it
                                                                           // was otherwise.
                                                                           if (prop != null)
                                                                           {
                                                                               oVideoEncoderConfiguration.
                                                                                   GovLength =
                                                                                   Convert.ToInt32(prop.Value);
                                                                                oVideoEncoderConfiguration.GovLengthSpecified=true;
                                                                           }
                                                                       }
                                                                       else
                                                                       {
                                                                           prop =
                                                                               sm.GetPropertyDescription(input + '.' +
                                                                                                         source +
                                                                                                         @".quality");
                                                                           if (prop != null)
                                                                           {
                                                                               oVideoEncoderConfiguration.Quality =
                                                                                   (float)Convert.ToDouble(prop.Value);
                                                                           }
                                                                       }

                                                                       prop = sm.GetPropertyDescription(input + '.' +
                                                                           source + @".customname");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Name =
                                                                               Convert.ToString(prop.Value);
                                                                       }

                                                                       // Rebuilt every refresh, so a missing bitrate or
                                                                       // framerate property leaves the default in the new
                                                                       // object.
                                                                       oVideoEncoderConfiguration.RateControl =
                                                                           new VideoRateControl2();
                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                                                     source + @".bitrate");
                                                                       // Bitrate is divided by 1000 with integer division,
                                                                       // for example 4000000 becomes 4000.
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.RateControl.
                                                                               BitrateLimit =
                                                                               Convert.ToInt32(prop.Value) /
                                                                               1000;
                                                                       }

                                                                       prop = sm.GetPropertyDescription(input + '.' +
                                                                           source + @".framerate");
                                                                       // Rounded half away from zero, so 7.5 becomes 8
                                                                       // before conversion to int.
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.RateControl.
                                                                               FrameRateLimit =
                                                                               Convert.ToInt32(Math.Round(Convert.ToDouble(prop.Value), MidpointRounding.AwayFromZero));
                                                                       }

                                                                       // A new resolution object is created on every
                                                                       // refresh; absent height or width properties leave
                                                                       // defaults.
                                                                       oVideoEncoderConfiguration.Resolution =
                                                                           new VideoResolution2();
                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                               source + @".resolutionheight");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Resolution.
                                                                               Height =
                                                                               Convert.ToInt32(prop.Value);
                                                                       }

                                                                       prop =
                                                                           sm.GetPropertyDescription(input + '.' +
                                                                               source + @".resolutionwidth");
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Resolution.
                                                                               Width =
                                                                               Convert.ToInt32(prop.Value);
                                                                       }

                                                                       // The last token character picks the p2pconnection
                                                                       // instance whose properties are read below, as in
                                                                       // the first encoder method.
                                                                       var profile =
                                                                           oVideoEncoderConfiguration.token.Substring(
                                                                               oVideoEncoderConfiguration.token.
                                                                                                          Length - 1, 1);

                                                                       // Multicast starts empty on every refresh and
                                                                       // receives an address only through the check below.
                                                                       oVideoEncoderConfiguration.Multicast =
                                                                           new MulticastConfiguration
                                                                           {
                                                                               Address = new IPAddress()
                                                                           };
                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile +
                                                                                                     @".dstaddress");
                                                                       if (prop != null)
                                                                       {
                                                                           var remote = Convert.ToString(prop.Value);
                                                                           if (remote != "0.0.0.0")
                                                                           {
                                                                               oVideoEncoderConfiguration.Multicast
                                                                                 .Address
                                                                                 .IPv4Address = remote;
                                                                               oVideoEncoderConfiguration.Multicast.
                                                                                 Address.Type
                                                                                 = IPType.IPv4;
                                                                           }
                                                                       }

                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile + @".enabled");
                                                                       // The connection's enabled flag is copied to the
                                                                       // multicast AutoStart setting.
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Multicast.
                                                                               AutoStart =
                                                                               Convert.ToBoolean(prop.Value);
                                                                       }

                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile +
                                                                                                     @".multicastttl");
                                                                       // The connection's multicast TTL is copied directly.
                                                                       if (prop != null)
                                                                       {
                                                                           oVideoEncoderConfiguration.Multicast.TTL =
                                                                               Convert.ToInt32(prop.Value);
                                                                       }

                                                                       prop =
                                                                           sm.GetPropertyDescription(input +
                                                                                                     @".p2pconnection_" +
                                                                                                     profile +
                                                                                                     @".dstport");
                                                                       // A port of -1 becomes 0, matching the other encoder
                                                                       // and audio paths.
                                                                       if (prop != null)
                                                                       {
                                                                           var port =
                                                                               Convert.ToInt32(prop.Value);
                                                                           if (port == -1)
                                                                           {
                                                                               port = 0;
                                                                           }

                                                                           oVideoEncoderConfiguration.Multicast.Port =
                                                                               port;
                                                                       }
                                                                   }
                                                               });


                                       }
                                   });
            }
        }


        /// <summary>
        /// Sets only the enabled flag of one cached audio source, reading it from the request's
        /// component tree rather than the property store. Unknown tokens leave everything
        /// untouched.
        /// </summary>
        public void UpdateAudioSourceConfiguration(string token,HttpRequestArgs args)
        {
            AudioSourceConfiguration oAudioSourceConfiguration;
            if (m_AudioSources.TryGetValue(token, out oAudioSourceConfiguration))
            {
                // The component is looked up by the configuration's SourceToken, not by the token
                // passed in, so the two can differ.
                var httpComponent = args.GetHttpComponent(oAudioSourceConfiguration.SourceToken);
                if (httpComponent != null)
                {
                    oAudioSourceConfiguration.IsEnabled =
                        Convert.ToBoolean(httpComponent.GetAttribute(@"enabled").PropertyDescription.Value);
                }
            }
        }

        /// <summary>
        /// Refreshes the enabled flag and name of cached audio sources from the property store,
        /// either for one token or for all audioinput_ instances. This method takes no lock.
        /// </summary>
        public void UpdateAudioSourceConfiguration2(string token)
        {
            var sm = ServiceManager.GetInstance();

            List<string> audioinputs = null;

            // A non-empty token is used as the single instance name. Otherwise all audioinput_
            // instance names are listed using the two-argument overload.
            if (!string.IsNullOrEmpty(token))
            {
                audioinputs = new List<string> { token };
            }
            else
            {
                audioinputs = sm.GetPropertyInstanceNames(@"audioinput_", true);
            }

            audioinputs.ForEach(x =>
                                {
                                    var prop = sm.GetPropertyDescription(x + @".enabled");
                                    AudioSourceConfiguration oAudioSourceConfiguration;
                                    // The enabled property gates the whole update: without it, or
                                    // without a cached entry, neither the flag nor the name
                                    // changes.
                                    if (prop != null && m_AudioSources.TryGetValue(x, out oAudioSourceConfiguration))
                                    {
                                        oAudioSourceConfiguration.IsEnabled =
                                            Convert.ToBoolean(prop.Value);
                                        // customname is optional; when it is missing, the existing
                                        // Name is kept.
                                        prop = sm.GetPropertyDescription(x + @".customname");
                                        if (prop != null)
                                        {
                                            oAudioSourceConfiguration.Name = Convert.ToString(prop.Value);
                                        }
                                    }
                                });
        }

        /// <summary>
        /// Refreshes one cached audio encoder from the request's component tree: codec, bitrate,
        /// sample rate, enabled state, multicast settings and the RTSP session timeout.
        /// </summary>
        public void UpdateAudioEncoderConfiguration(string token,HttpRequestArgs args)
        {
            lock (s_Lock)
            {
                AudioEncoderConfiguration oAudioEncoderConfiguration;
                if (m_AudioEncoders.TryGetValue(token, out oAudioEncoderConfiguration))
                {
                    // The part of the token before the first dot names the HTTP component, for
                    // example a.b reads component a. A token without a dot uses the whole token.
                    var tokens = token.Split('.');

                    var httpComponent = args.GetHttpComponent(tokens[0]);
                    if (httpComponent != null)
                    {
                        // Enum.Parse is case-sensitive, and a compression value that is not an
                        // AudioCodecType name or number throws ArgumentException, which ends this
                        // method.
                        var codec = (AudioCodecType)Enum.Parse(typeof(AudioCodecType), Convert.ToString(httpComponent.GetAttribute(@"compression").PropertyDescription.Value));
                        // AAC maps to AAC. G711 and every other codec type are reported as G711.
                        if (codec == AudioCodecType.AAC)
                        {
                            oAudioEncoderConfiguration.Encoding = AudioEncoding.AAC;
                        }
                        else if (codec == AudioCodecType.G711)
                        {
                            oAudioEncoderConfiguration.Encoding = AudioEncoding.G711;
                        }
                        else
                        {
                            oAudioEncoderConfiguration.Encoding = AudioEncoding.G711;
                        }

                        // Bitrate, sample rate and enabled state are read only when a codec
                        // sub-component exists; otherwise they keep their previous values.
                        if (httpComponent.IsSubComponentExist(@"codec"))
                        {
                            var codecComponent = httpComponent.GetSubComponent(@"codec");
                            // Both values are divided by 1000 with integer division, for example a
                            // bitrate of 64000 becomes 64 and a sampling rate of 16000 becomes 16.
                            oAudioEncoderConfiguration.Bitrate = Convert.ToInt32(codecComponent.GetAttribute(@"bitrate").PropertyDescription.Value) / 1000;
                            oAudioEncoderConfiguration.SampleRate = Convert.ToInt32(codecComponent.GetAttribute(@"sampling").PropertyDescription.Value) / 1000;

                            // A disabled parent component forces the encoder off. Only when the
                            // parent is enabled does the codec's own enabled flag decide.
                            if (!Convert.ToBoolean(httpComponent.GetAttribute(@"enabled").PropertyDescription.Value))
                            {
                                oAudioEncoderConfiguration.IsEnabled = false;
                            }
                            else
                            {
                                oAudioEncoderConfiguration.IsEnabled = Convert.ToBoolean(codecComponent.GetAttribute(@"enabled").PropertyDescription.Value);
                            }
                        }

                        // The multicast settings always come from p2pconnection_1, whatever the
                        // token.
                        if (httpComponent.IsSubComponentExist(@"p2pconnection_1"))
                        {
                            var connectionComponent = httpComponent.GetSubComponent(@"p2pconnection_1");
                            // When a dstaddress attribute exists, a new multicast configuration is
                            // built and its address is typed as IPv4 without any check of its
                            // form.
                            if (connectionComponent.GetAttribute(@"dstaddress") != null)
                            {
                                oAudioEncoderConfiguration.Multicast = new MulticastConfiguration
                                {
                                    Address = new IPAddress { IPv4Address = Convert.ToString(connectionComponent.GetAttribute(@"dstaddress").PropertyDescription.Value), Type = IPType.IPv4 }
                                };
                                // The dstport attribute is read without a null check once
                                // dstaddress exists. A value of -1 is reported as 0.
                                var port = Convert.ToInt32(connectionComponent.GetAttribute(@"dstport").PropertyDescription.Value);
                                if (port == -1)
                                {
                                    port = 0;
                                }

                                oAudioEncoderConfiguration.Multicast.Port = port;
                                // AutoStart is set only when the connection has an enabled
                                // attribute; otherwise it stays at the new object's default.
                                if (connectionComponent.GetAttribute(@"enabled") != null)
                                {
                                    oAudioEncoderConfiguration.Multicast.AutoStart = Convert.ToBoolean(connectionComponent.GetAttribute(@"enabled").PropertyDescription.Value);
                                }

                                // The TTL comes from the codec sub-component's multicastttl
                                // attribute, not from the connection.
                                if (httpComponent.IsSubComponentExist(@"codec"))
                                {
                                    var codecComponent = httpComponent.GetSubComponent(@"codec");
                                    oAudioEncoderConfiguration.Multicast.TTL = Convert.ToInt32(codecComponent.GetAttribute(@"multicastttl").PropertyDescription.Value);
                                }
                            }

                        }
                    }

                    // The RTSP server component is looked up independently of the audio component,
                    // so the timeout is refreshed even when the audio component is missing.
                    httpComponent = args.GetHttpComponent(@"rtspserver");
                    if (httpComponent != null)
                    {
                        var timeout = httpComponent.GetAttribute(@"sessiontimeout");
                        if (timeout != null)
                        {
                            // The attribute value is wrapped as a duration in seconds, for example
                            // 30 becomes PT30S.
                            oAudioEncoderConfiguration.SessionTimeout = @"PT" + Convert.ToString(timeout.PropertyDescription.Value) + @"S";
                        }
                    }
                }
            }
        }

        #endregion
    }
}
