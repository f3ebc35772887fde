/*
 * Turns one internal event, given as a topic string plus event data, into an ONVIF notification
 * and keeps both its parsed XElement and its text. The constructor stores the four inputs, caches
 * the device MAC address once per process, and then builds the message, all under one static lock.
 * PrepareXmlElement picks a branch by exact topic match, reads values from the event data, fills a
 * pooled OnvifEventMessageBuilder, and then sets OnVifTopic, OnVifDialect, OnVifMessageElement and
 * the message text. The CellMotionDetector topic and any unlisted topic build nothing, and any
 * build error is logged rather than thrown. After construction, only the Initialized setter
 * changes the output. NSResolver answers namespace lookups from the declarations on an XElement
 * and its ancestors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// Once the constructor returns, Topic, EventData and both endpoints never change; only the
    /// PropertyOperation value in the message can still be rewritten.
    /// </summary>
    internal class OnVifEventInfo
    {
        /// <summary>
        /// The lock is static, so it is shared by every instance and guards both the MAC cache and
        /// each message build.
        /// </summary>
        private static readonly object s_LockObject = new object();
        /// <summary>
        /// This is false while the constructor builds, so the first message always carries the
        /// Initialized operation; every successful branch then sets it to true.
        /// </summary>
        private bool m_Initialized;
        /// <summary>
        /// Holds the builder's text form of the message and stays null until a branch completes;
        /// ToString returns it.
        /// </summary>
        private string m_Message;
        /// <summary>
        /// Filled once per process by the first constructor to run. It is read only as the
        /// DeviceToken of the resource-usage event.
        /// </summary>
        private static string s_MacAddress = null;

        public OnVifEventInfo(string eventData, string topic, string notifyClientEndpoint, string subscriberEndpoint)
        {
            EventData = eventData;
            Topic = topic;
            NotifyClientEndpoint = notifyClientEndpoint;
            SubscriberEndpoint = subscriberEndpoint;

            // Because the build also runs inside this lock, instances are constructed one at a
            // time across all threads.
            lock (s_LockObject)
            {
                if (s_MacAddress == null)
                {
                    // This lookup sits outside PrepareXmlElement's try block, so an exception here
                    // leaves the constructor instead of being logged.
                    s_MacAddress = System.Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription("system.macaddress").Value);
                }

                // Failures inside are caught and logged, so the constructor can return an object
                // whose OnVifMessageElement and message text are still null.
                PrepareXmlElement();
            }
        }

        /// <summary>
        /// The copy does not copy the built message; it rebuilds it from the same four inputs. So
        /// it gets a fresh timestamp and starts again with the Initialized operation, even if the
        /// source object had been switched to Changed.
        /// </summary>
        public OnVifEventInfo(OnVifEventInfo eventInfo) : this(eventInfo.EventData, eventInfo.Topic, eventInfo.NotifyClientEndpoint, eventInfo.SubscriberEndpoint)
        {
        }

        public bool Initialized
        {
            get
            {
                return m_Initialized;
            }
            // True writes "Changed" and false writes "Initialized" straight into the built message
            // element and the message text that ToString gives. This needs OnVifMessageElement to
            // exist, which is not the case for an unmatched topic or a build that threw.
            set
            {
                // The old value is read before it is overwritten, because the text replace below
                // has to find the exact old attribute text in m_Message.
                string operation = OnVifMessageElement.Attribute("PropertyOperation").Value;
                m_Initialized = value;
                OnVifMessageElement.Attribute("PropertyOperation").Value = m_Initialized
                    ? PropertyOperation.Changed.ToString()
                    : PropertyOperation.Initialized.ToString();
                // This rewrites only an exact match. For example, PropertyOperation="Initialized"
                // becomes PropertyOperation="Changed". If the text holds the attribute in any
                // other form, the element is updated but the text returned by ToString is not.
                m_Message = m_Message.Replace("PropertyOperation=\"" + operation + "\"", "PropertyOperation=\"" + OnVifMessageElement.Attribute("PropertyOperation").Value + "\"");
            }
        }

        public string EventData { get; private set; }

        public string Topic { get; private set; }

        public string NotifyClientEndpoint { get; private set; }

        public string SubscriberEndpoint { get; private set; }

        /// <summary>
        /// This is the ONVIF topic that is sent, and it can differ from Topic. InputPin/StateChange
        /// maps to tns1:Device/Trigger/DigitalInput, and System/ResourcesChanged maps to
        /// tns1:Monitoring/SystemResourceUsage.
        /// </summary>
        public string OnVifTopic { get; private set; }

        public string OnVifDialect { get; private set; }

        /// <summary>
        /// Stays null for an unmatched topic, for the CellMotionDetector topic, and whenever a
        /// branch throws before its final assignments.
        /// </summary>
        public XElement OnVifMessageElement { get; private set; }

        /// <summary>
        /// Every branch follows the same steps: read values from EventData, fill a checked-out
        /// builder with a UTC timestamp, the operation, source and data items, topic, dialect and
        /// both endpoint references, then parse the builder output. Topics are compared
        /// case-sensitively, and every branch that builds uses the ConcreteSet dialect.
        /// </summary>
        private void PrepareXmlElement()
        {
            try
            {
                if (Topic == "InputPin/StateChange")
                {
                    // The data is split on '=', space, '<' and '>' with empty pieces dropped, and
                    // the third piece is used as the input token. For example, "<pin name='IO1'
                    // state='on'/>" gives pin, name, 'IO1', state and so on, so split[2] is 'IO1'.
                    // Fewer than three pieces throws, and the catch below logs it.
                    string[] split = EventData.Split(new char[] { '=', ' ', '<', '>' },
                        System.StringSplitOptions.RemoveEmptyEntries);
                    OnVifTopic = "tns1:Device/Trigger/DigitalInput";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
                    // Removes single quotes, so 'IO1' becomes IO1.
                    split[2] = split[2].Replace("'", "");
                    // A token not ending in ":0:" gets ":0" appended, so IO1 is sent as IO1:0.
                    if (!split[2].EndsWith(":0:"))
                    {
                        split[2] += ":0";
                    }

                    // The using block disposes the checked-out builder when the branch ends,
                    // including when a later step throws.
                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        // In the constructor m_Initialized is still false here, so this writes
                        // Initialized. The Initialized setter rewrites it afterwards.
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("InputToken", split[2]);
                        // This is a substring test on the whole event text. Any occurrence of
                        // "off", anywhere in the data, makes the state false; otherwise it is
                        // true.
                        _onvifMessage.AddDataItem("LogicalState", EventData.Contains("off") ? "false" : "true");
                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        // The builder output is parsed before any field is assigned. If it is not
                        // well-formed XML the parse throws, and the element, the flag and the text
                        // all keep their old values.
                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        // The flag, element and text are assigned together here and only here, so
                        // either all three reflect a finished build or none do.
                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "VideoInput/MotionEvent")
                {
                    OnVifTopic = "tns1:VideoSource/MotionAlarm";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    string source = null, roi = null, level = null, state = null;

                    // Fills source, state, level and roi from the motion XML. A value that is
                    // absent there stays null and is still passed to the builder.
                    ParseMotionEvent(EventData, out source, out state, out level, out roi);

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("Source", source);
                        _onvifMessage.AddDataItem("State", state);
                        _onvifMessage.AddDataItem("Level", level);
                        _onvifMessage.AddDataItem("ROI", roi);
                        // The same ROI id is sent twice, once as the ROI item and once as the
                        // Window item.
                        _onvifMessage.AddDataItem("Window", roi);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:RuleEngine/CellMotionDetector/Motion")
                {

                }
                else if (Topic == "tns1:Media/ConfigurationChanged")
                {
                    OnVifTopic = "tns1:Media/ConfigurationChanged";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    // EventData must be XML with an onvifmediaconfigurationchanged child that has
                    // token and type attributes. A missing element or attribute throws a
                    // NullReferenceException, which is logged by the catch.
                    XElement eventElement = XElement.Parse(EventData);

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        // Token and Type are both added as source items; this branch adds no data
                        // items.
                        _onvifMessage.AddSourceItem("Token", eventElement.Element("onvifmediaconfigurationchanged").Attribute("token").Value);
                        _onvifMessage.AddSourceItem("Type", eventElement.Element("onvifmediaconfigurationchanged").Attribute("type").Value);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:Media/ProfileChanged")
                {
                    OnVifTopic = "tns1:Media/ProfileChanged";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    // Expects an onvifmediaprofilechanged child with a token attribute; the token
                    // is the only item in the message.
                    XElement eventElement = XElement.Parse(EventData);

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("Token", eventElement.Element("onvifmediaprofilechanged").Attribute("token").Value);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:Device/Trigger/Relay")
                {
                    OnVifTopic = "tns1:Device/Trigger/Relay";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    // Expects an onvifoutputrelaytrigger child whose token becomes RelayToken and
                    // whose state attribute is sent as LogicalState without change.
                    XElement _genEvent = XElement.Parse(EventData);
                    string logicalState = _genEvent.Element("onvifoutputrelaytrigger").Attribute("state").Value;

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("RelayToken", _genEvent.Element("onvifoutputrelaytrigger").Attribute("token").Value);
                        _onvifMessage.AddDataItem("LogicalState", _genEvent.Element("onvifoutputrelaytrigger").Attribute("state").Value);
                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:RecordingConfig/JobState")
                {
                    OnVifTopic = "tns1:RecordingConfig/JobState";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    // Every RecordingConfig branch first selects one named child element and then
                    // reads attributes and a child element from it. If the child is missing, the
                    // next line throws.
                    XElement _genEvent = XElement.Parse(EventData).Element("onvifrecordingjobstatechanged");

                    string recordingJobToken = _genEvent.Attribute("token").Value;
                    string state = _genEvent.Attribute("state").Value;
                    // FirstNode is serialized as XML text, so markup inside the info element
                    // travels as a string value. If the info element is empty, FirstNode is null
                    // and the call throws.
                    string info = _genEvent.Element("info").FirstNode.ToString();

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("RecordingJobToken", recordingJobToken);
                        _onvifMessage.AddDataItem("State", state);
                        
                        // This uses the overload that takes an explicit OnvifItemType, marking the
                        // item as ValueString; the State item above uses the default overload.
                        _onvifMessage.AddDataItem(OnvifItemType.ValueString, "Information", info);
                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:RecordingConfig/RecordingConfiguration")
                {
                    OnVifTopic = "tns1:RecordingConfig/RecordingConfiguration";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    XElement _genEvent = XElement.Parse(EventData).Element("onvifrecordingconfigurationchanged");

                    string recordingToken = _genEvent.Attribute("token").Value;
                    // Takes only the first child node of configuration and sends it serialized, as
                    // a ValueString item.
                    string configuration = _genEvent.Element("configuration").FirstNode.ToString();

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("RecordingToken", recordingToken);
                        _onvifMessage.AddDataItem(OnvifItemType.ValueString, "Configuration", configuration);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:RecordingConfig/RecordingJobConfiguration")
                {
                    OnVifTopic = "tns1:RecordingConfig/RecordingJobConfiguration";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    XElement _genEvent = XElement.Parse(EventData).Element("onvifrecordingjobconfigurationchanged");

                    string recordingJobToken = _genEvent.Attribute("token").Value;
                    // Works like the RecordingConfiguration branch, except that the token is added
                    // as RecordingJobToken.
                    string configuration = _genEvent.Element("configuration").FirstNode.ToString();

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("RecordingJobToken", recordingJobToken);
                        _onvifMessage.AddDataItem(OnvifItemType.ValueString, "Configuration", configuration);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:RecordingConfig/TrackConfiguration")
                {
                    OnVifTopic = "tns1:RecordingConfig/TrackConfiguration";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    XElement _genEvent = XElement.Parse(EventData).Element("onvifrecordingtrackconfigurationchanged");

                    // This event carries two source items, recordingtoken and tracktoken, both
                    // read from attributes of the same element.
                    string recordingToken = _genEvent.Attribute("recordingtoken").Value;
                    string trackToken = _genEvent.Attribute("tracktoken").Value;
                    string configuration = _genEvent.Element("configuration").FirstNode.ToString();

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("RecordingToken", recordingToken);
                        _onvifMessage.AddSourceItem("TrackToken", trackToken);
                        _onvifMessage.AddDataItem(OnvifItemType.ValueString, "Configuration", configuration);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());
                        
                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "System/ResourcesChanged")
                {
                    OnVifTopic = "tns1:Monitoring/SystemResourceUsage";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";

                    // Collects every resource element at any depth below the root, not only direct
                    // children.
                    var resources = XElement.Parse(EventData).Descendants("resource");
                    string cpu = null, mem = null, temp = null;

                    foreach (var r in resources)
                    {
                        // Resources without a name attribute are skipped, and names other than the
                        // three below are ignored.
                        if (r.Attribute("name") != null)
                        {
                            switch (r.Attribute("name").Value)
                            {
                                case "memory":
                                    // If a name appears more than once, the last value wins. A
                                    // named resource without a current attribute throws.
                                    mem = r.Attribute("current").Value;
                                    break;
                                case "cpu":
                                    cpu = r.Attribute("current").Value;
                                    break;
                                case "temperature":
                                    temp = r.Attribute("current").Value;
                                    break;
                            }
                        }
                    }

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        // The process-wide cached MAC address string identifies the device as the
                        // source.
                        _onvifMessage.AddSourceItem("DeviceToken", s_MacAddress);
                        // Any of the three values not found above is passed as null.
                        _onvifMessage.AddDataItem("CpuUsage", cpu);
                        _onvifMessage.AddDataItem("MemoryUsage", mem);
                        _onvifMessage.AddDataItem("Temperature", temp);

                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "tns1:RecordingHistory/Recording/State")
                {
                    OnVifTopic = "tns1:RecordingHistory/Recording/State";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
                    XElement recHistChanged = XElement.Parse(EventData).Element("onvifrecordinghistorychanged");
                    // Convert.ToBoolean accepts only "true" or "false", ignoring case and
                    // surrounding spaces; any other value throws FormatException, which the catch
                    // logs.
                    bool isRecording = Convert.ToBoolean(recHistChanged.Attribute("isrecording").Value);
                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        _onvifMessage.AddSourceItem("RecordingToken", recHistChanged.Attribute("recordingtoken").Value);
                        // bool.ToString gives "True" or "False" with a capital letter, while the
                        // motion branch sends lower-case "true" or "false".
                        _onvifMessage.AddDataItem("IsRecording", isRecording.ToString());
                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
                else if (Topic == "System/NewGpsPosition")
                {
                    OnVifTopic = "tns1:Monitoring/GeoLocation";
                    OnVifDialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
                    // The root's first node is cast to XElement. If that node is text or a comment
                    // instead of an element, the cast throws InvalidCastException.
                    var newGpsPositionData = (XElement)XElement.Parse(EventData).FirstNode;
                    // Builds a small element such as <GeoLocation lat="…" lon="…" />, copying the
                    // two attribute values unchanged.
                    var latLonInfo = new XElement("GeoLocation", new XAttribute("lat", newGpsPositionData.Attribute("latitude").Value), new XAttribute("lon", newGpsPositionData.Attribute("longitude").Value));

                    using (OnvifEventMessageBuilder _onvifMessage = OnvifEventMessageBuilder.OnvifEventMessageBuilderPool.Checkout())
                    {
                        _onvifMessage.SetTimestamp(DateTime.UtcNow);
                        _onvifMessage.SetPropertyOperation(m_Initialized ? PropertyOperation.Changed.ToString() : PropertyOperation.Initialized.ToString());
                        // The position's timestamp attribute is sent as the source Token.
                        _onvifMessage.AddSourceItem("Token", newGpsPositionData.Attribute("timestamp").Value);
                        // The GeoLocation element goes out as its serialized text, in a
                        // ValueString item.
                        _onvifMessage.AddDataItem(OnvifItemType.ValueString, "CurrentLocation", latLonInfo.ToString());
                        _onvifMessage.SetTopic(OnVifTopic);
                        _onvifMessage.SetTopicDialect(OnVifDialect);
                        _onvifMessage.SetSubscriberRef(SubscriberEndpoint);
                        _onvifMessage.SetProducerRef(NotifyClientEndpoint);

                        var genEventMessageElement = XElement.Parse(_onvifMessage.GetMessage());

                        m_Initialized = true;
                        OnVifMessageElement = genEventMessageElement;
                        m_Message = _onvifMessage.ToString();
                    }
                }
            }
            catch (System.Exception e)
            {
                // The full exception is logged and not rethrown. OnVifTopic and OnVifDialect may
                // already be set while OnVifMessageElement stays null.
                IonLogger.GetInstance().Log(TraceModule.IonCore, TraceLevel.Error, "PrepareXmlElement - Exception:{0}", e.ToString());
            }
        }

        /// <summary>
        /// Reads the motion XML forward with an XmlReader. The event element supplies the source,
        /// and the roi element supplies the ROI id, level and on/off state. Element names are
        /// matched without regard to case, and for repeated elements the last one read wins.
        /// </summary>
        public static void ParseMotionEvent(string data, out string source, out string state, out string level, out string roi)
        {
            source = null;
            state = null;
            level = null;
            roi = null;
            // With DtdProcessing set to Prohibit, input that contains a DOCTYPE makes the reader
            // throw XmlException. The null resolver means no external resources are fetched.
            var strReader = new StringReader(data);

            XmlReaderSettings readerSettings = new XmlReaderSettings()
            {
                XmlResolver = null,
                DtdProcessing = System.Xml.DtdProcessing.Prohibit
            };
            XmlReader reader = XmlReader.Create(strReader, readerSettings);
            bool alreadyAdvanced = false;

            // The loop calls Read only when the previous pass did not already advance the reader,
            // so the node after a roi element is neither skipped nor read twice.
            while (alreadyAdvanced || reader.Read())
            {
                alreadyAdvanced = false;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // A third argument of true makes the compare ignore case, so EVENT and Event
                    // both match.
                    if (string.Compare(reader.Name, "event", true) == 0)
                    {
                        source = reader.GetAttribute("source");
                    }
                    else if (string.Compare(reader.Name, "roi", true) == 0)
                    {
                        // Id and level are read before the content read below, because that read
                        // moves the reader off the element and its attributes.
                        roi = reader.GetAttribute("id");
                        level = reader.GetAttribute("level");
                        // This moves the reader past the roi element onto the following node, which
                        // the loop then examines without another Read. Its content becomes the motion state.
                        string motionState = reader.ReadElementContentAsString();
                        alreadyAdvanced = true;
                        // Only "on", in any case, gives "true"; anything else, including empty
                        // content, gives "false".
                        state = (string.Compare(motionState, "on", true) == 0) ? true.ToString().ToLower() : false.ToString().ToLower();
                    }
                }
            }

            // If no event element with a source attribute was found, source is null and this call
            // throws. The caller's catch logs it. A source with no colon gets ":0" appended, so
            // VideoInput1 becomes VideoInput1:0, while a source such as VideoInput1:1 is left
            // unchanged.
            if (!source.Contains(':'))
            {
                source = source + ":0";
            }
        }

        /// <summary>
        /// Returns null when nothing was built, for example for an unmatched topic or after a
        /// logged failure.
        /// </summary>
        public override string ToString()
        {
            return m_Message;
        }
    }

    /// <summary>
    /// Answers namespace questions from the declarations in scope on one XElement, by reading xmlns
    /// attributes on the element and its ancestors.
    /// </summary>
    public class NSResolver : IXmlNamespaceResolver
    {
        private XElement m_Src;

        public NSResolver(XElement src)
        {
            m_Src = src;
        }

        /// <summary>
        /// The scope argument is ignored. Declarations are gathered starting at the element itself
        /// and moving outward through its ancestors.
        /// </summary>
        public IDictionary<string, string> GetNamespacesInScope(XmlNamespaceScope scope)
        {
            var namespaces = new Dictionary<string, string>();

            foreach (XAttribute attribute in m_Src.AncestorsAndSelf().Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                {
                    // A default declaration such as xmlns="…" has no namespace on its attribute
                    // name and maps to the empty prefix; xmlns:p="…" maps to p.
                    string prefix = attribute.Name.Namespace == XNamespace.None ? string.Empty : attribute.Name.LocalName;
                    // Since nearer elements are visited first, an inner declaration wins over an
                    // outer declaration of the same prefix.
                    if (!namespaces.ContainsKey(prefix))
                    {
                        namespaces.Add(prefix, attribute.Value);
                    }
                }
            }

            return namespaces;
        }

        public string LookupNamespace(string prefix)
        {
            // Uses LINQ to XML's scope lookup on the element, so it sees the same declarations as
            // the walk above.
            return m_Src.GetNamespaceOfPrefix(prefix).NamespaceName;
        }

        public string LookupPrefix(string namespaceName)
        {
            return m_Src.GetPrefixOfNamespace(namespaceName);
        }
    }
}
