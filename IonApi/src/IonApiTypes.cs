using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace IonApi
{
    /// <summary>
    /// Scheme used to reach the device's ION HTTP API.
    /// </summary>
    public enum IonApiProtocol
    {
        Http,
        Https
    }

    /// <summary>
    /// Outcome of a call to the device's ION HTTP API.
    /// </summary>
    public enum IonApiCallStatus
    {
        Unknown = 0,
        /// <summary>
        /// The device answered with stat="ok".
        /// </summary>
        Completed = 1,
        /// <summary>
        /// Same as <see cref="Completed"/>, the name the shell's callers use.
        /// </summary>
        Success = Completed,
        NotReachable = 2,
        Invalid = 5,
        Cancelled = 6,
        /// <summary>
        /// The device answered with stat="fail", or with an HTTP error other than 401.
        /// </summary>
        Error = 7,
        /// <summary>
        /// One part of a multipart (event) reply was received; more follow.
        /// </summary>
        Multipart = 8,
        Timeout = 9,
        Unauthorized = 10
    }

    /// <summary>
    /// Flat view of the device configuration: "component.attribute" (or
    /// "component.subcomponent.attribute") names mapped to their text values.
    /// </summary>
    public interface IIonApiConfiguration
    {
        /// <summary>
        /// The value of a parameter, or null when the device did not report it. Setting a value
        /// changes only this copy; the shell sends it to the device.
        /// </summary>
        string this[string name] { get; set; }

        /// <summary>
        /// Names of every parameter held.
        /// </summary>
        IEnumerable<string> Names { get; }
    }

    /// <summary>
    /// Thread-safe <see cref="IIonApiConfiguration"/>; names compare without case, as the device
    /// does.
    /// </summary>
    public class IonApiConfiguration : IIonApiConfiguration
    {
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string name]
        {
            get
            {
                lock (m_Values)
                {
                    return name != null && m_Values.TryGetValue(name, out string value) ? value : null;
                }
            }
            set
            {
                lock (m_Values)
                {
                    m_Values[name] = value;
                }
            }
        }

        public IEnumerable<string> Names
        {
            get
            {
                lock (m_Values)
                {
                    return m_Values.Keys.ToArray();
                }
            }
        }

        /// <summary>
        /// Reads "name=value" lines, as paramlist and setparams write them with format=text.
        /// Lines without '=' are names the device refused and are skipped.
        /// </summary>
        public void MergeText(string text)
        {
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    this[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
                }
            }
        }

        /// <summary>
        /// The names and values held of the given comma-separated parameters, in their order;
        /// names not held are left out.
        /// </summary>
        public List<KeyValuePair<string, string>> ValuesOf(string parameters)
        {
            return parameters.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                             .Select(name => name.Trim())
                             .Where(name => this[name] != null)
                             .Select(name => new KeyValuePair<string, string>(name, this[name]))
                             .ToList();
        }
    }

    /// <summary>
    /// One event the device pushed on an events connection.
    /// </summary>
    public class IonApiEvent
    {
        /// <summary>
        /// Event type, such as "configurationchange" or "selecttile".
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Source component, such as "configuration" or "system".
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// The &lt;event&gt; element itself; its content is the event value.
        /// </summary>
        public XElement Element { get; set; }

        /// <summary>
        /// The content of the &lt;event&gt; element as XML text, such as &lt;device&gt;...&lt;/device&gt;.
        /// </summary>
        public string InnerXml
        {
            get { return Element == null ? null : string.Concat(Element.Nodes()); }
        }

        /// <summary>
        /// Builds an event from an &lt;event source='' type=''&gt; element.
        /// </summary>
        public static IonApiEvent FromElement(XElement element)
        {
            return new IonApiEvent
            {
                Type = (string)element.Attribute("type"),
                Source = (string)element.Attribute("source"),
                Element = element
            };
        }
    }

    /// <summary>
    /// Whether the device carried a call out: stat="ok" or stat="fail" of its reply.
    /// </summary>
    public enum IonResponseState
    {
        Success,
        Fail
    }

    /// <summary>
    /// The state of a reply and, for a refused call, the code of its &lt;err&gt;.
    /// </summary>
    public class IonApiResponseState
    {
        public IonResponseState ResponseState { get; set; }

        public int ErrorCode { get; set; }
    }

    /// <summary>
    /// The data of a completed call.
    /// </summary>
    public class IonApiResultArgs
    {
        /// <summary>
        /// The &lt;action&gt; element of the reply, holding what the call returned.
        /// </summary>
        public XElement XmlDataPayload { get; set; }
    }

    /// <summary>
    /// Outcome of a call whose reply the caller reads: its status, the state the device gave
    /// (null when no reply came) and its data (empty unless completed).
    /// </summary>
    public class IonApiResult
    {
        public IonApiCallStatus Status { get; set; }

        public IonApiResponseState ResponseState { get; set; }

        public IonApiResultArgs ResultArgs { get; set; } = new IonApiResultArgs();

        /// <summary>
        /// Builds the result of a call from its status and the element the client parsed: the
        /// &lt;action&gt; element when completed, the &lt;ionrsp stat="fail"&gt; root when refused.
        /// </summary>
        public static IonApiResult FromReply(IonApiCallStatus status, XElement response)
        {
            var result = new IonApiResult { Status = status };
            if (status == IonApiCallStatus.Completed)
            {
                result.ResponseState = new IonApiResponseState { ResponseState = IonResponseState.Success };
                result.ResultArgs.XmlDataPayload = response;
            }
            else if (response != null)
            {
                int.TryParse((string)response.Element("err")?.Attribute("code"), out int code);
                result.ResponseState = new IonApiResponseState { ResponseState = IonResponseState.Fail, ErrorCode = code };
            }
            return result;
        }
    }

    public delegate void IonApiEventsReceivedHandler(IonApiCallStatus callStatus, IonApiEvent ev);

    public delegate void IonApiEventsCompleteHandler(IonApiCallStatus callStatus);
}
