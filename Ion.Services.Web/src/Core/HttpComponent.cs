/*
 * Turns an HTTP configuration request into a tree of components that hold attributes, sends that
 * tree to the services that own each attribute, and renders the result as XML or as name=value
 * text. Parse dispatches on the request target. For setparams it reads a request body through
 * ParseXmlPayload or ParseTextPayload. The other three targets take a comma-separated list of
 * dotted paths. Components and attributes are checked out from WebServerService pools, and Reset
 * returns a component's attributes and subcomponents to those pools. The Get, Set, Reload and Save
 * methods group attributes by service identifier and recurse into subcomponents, and
 * ToString(format) renders the same tree recursively.
 */
namespace Ion.Services.Web.Core {
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Http communication with clients
    /// </summary>
    public class HttpComponent : IResettable {
        /// <summary>
        /// Component name as given to Initialize. Full names from the info manager can end in
        /// ":instance", which the output methods strip when it is ":0". Subcomponents get their
        /// bare name here, with the parent held separately.
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Set only for subcomponents. It is null for top-level components, and FullName and both
        /// text renderings branch on that null.
        /// </summary>
        private string m_ParentName;
        /// <summary>
        /// Attributes in insertion order. Order matters because the service methods match each
        /// response entry to an attribute by its index in this list.
        /// </summary>
        private readonly List<HttpAttribute> m_Attributes = new List<HttpAttribute>();
        /// <summary>
        /// Maps each name to the attribute added last under it. A duplicate name therefore stays
        /// twice in the list but only once here, and GetAttribute reads only this index.
        /// </summary>
        private readonly Dictionary<string, HttpAttribute> m_AttributesIndex = new Dictionary<string, HttpAttribute>();
        /// <summary>
        /// Subcomponents keyed by name. Assigning by indexer replaces an existing entry under the
        /// same key, while Add throws on a duplicate key.
        /// </summary>
        private Dictionary<string, HttpComponent> m_Subcomponents = new Dictionary<string, HttpComponent>();
        /// <summary>
        /// Metadata used to resolve attribute and subcomponent names. It stays null when only
        /// Initialize(name) is used, and Reset clears it.
        /// </summary>
        private HttpComponentInfo m_ComponentInfo;
        /// <summary>
        /// Output switch: when true, ToString(format) adds possible values or value ranges to
        /// attributes whose property attributes were included.
        /// </summary>
        private bool m_IncludePossibleValues;
        /// <summary>
        /// Output switch for the exportable flag and, when an attribute is exportable with an order
        /// other than -1, its export order.
        /// </summary>
        private bool m_IncludeExportable;
        /// <summary>
        /// Output switch for each attribute's measuring unit.
        /// </summary>
        private bool m_IncludeMeasuringUnits;
        /// <summary>
        /// When true, ToString(format) returns an empty string for this component and therefore for
        /// its whole subtree. ExcludeSubComponent and IncludeSubComponent toggle it.
        /// </summary>
        private bool m_ExcludeFromTransaction;
        /// <summary>
        /// When true, ToString(format) skips this component's own attribute block but still renders
        /// its subcomponents and, in XML, the enclosing component element.
        /// </summary>
        private bool m_ExcludeAttributesFromTransaction;

        /// <summary>
        /// Holds no state until an Initialize overload runs. Every creation site shown pairs
        /// Checkout from the pool with one of these calls.
        /// </summary>
        public HttpComponent() {}

        /// <summary>
        /// Sets only the name, leaving parent and component info null. Components made this way, as
        /// GetSubComponent does, cannot go through code that reads ComponentInfo.
        /// </summary>
        public void Initialize(string name) {
            m_Name = name;
        }

        /// <summary>
        /// Top-level form: no parent name, so FullName equals the name and text output uses it as
        /// the path prefix.
        /// </summary>
        public void Initialize(string name, HttpComponentInfo componentInfo) {
            m_Name = name;
            m_ComponentInfo = componentInfo;
        }

        /// <summary>
        /// Subcomponent form: the parent name is prefixed to FullName with a dot and is used as the
        /// first path segment in text output.
        /// </summary>
        public void Initialize(string name, string parentName, HttpComponentInfo componentInfo) {
            m_Name = name;
            m_ParentName = parentName;
            m_ComponentInfo = componentInfo;
        }

        #region Static Methods

        /// <summary>
        /// Merges top-level XML elements that share a name attribute into one element, keeping the
        /// first element's tag and attributes and appending the inner XML of the later ones. Each
        /// pass re-reads the whole source and emits only the first name not yet visited, because
        /// CopySubComponents then consumes the rest of the stream. Example: a, b, a produces group
        /// a with both inner contents on pass one, b on pass two, and pass three finds nothing new
        /// and stops. Elements without a name attribute share the null key and are grouped too.
        /// </summary>
        public static string RegroupComponents(string xmlSource) {
            // Empty input returns at once without creating any writer or reader.
            if (xmlSource.Length == 0) {
                return string.Empty;
            }
            // Capacity starts at the source length, since the output carries roughly the same
            // content regrouped.
            StringBuilder sbResult = new StringBuilder(xmlSource.Length);
            // Names already emitted. It persists across passes so each later pass skips them and
            // moves on to the next group.
            HashSet<string> visitedComponent = new HashSet<string>();

            // Fragment conformance allows several top-level elements in the output. Omitting the
            // declaration keeps the result a bare fragment.
            XmlWriterSettings writeSettings = new XmlWriterSettings {
                ConformanceLevel = ConformanceLevel.Fragment,
                Indent = true,
                OmitXmlDeclaration = true
            };

            using (XmlWriter writer = XmlWriter.Create(sbResult, writeSettings)) {
                // Records whether the current pass emitted a new group. It is cleared after each
                // pass, and a pass that leaves it false ends the loop.
                bool hasVisitedNodes = false;

                // Fragment conformance lets the source hold several root elements. With DTD
                // processing prohibited, a DTD in the input raises XmlException, and with no
                // resolver no external resources are fetched.
                XmlReaderSettings readerSettings = new XmlReaderSettings {
                    ConformanceLevel = ConformanceLevel.Fragment,
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null,
                };

                // Each iteration opens a new reader on the full source string, so every pass
                // starts again from the first element.
                do {
                    using (System.IO.StringReader textReader = new System.IO.StringReader(xmlSource)) {
                        using (XmlReader reader = XmlReader.Create(textReader, readerSettings)) {
                            while (reader.Read()) {
                                if (reader.NodeType == XmlNodeType.Element) {
                                    // Only depth-0 elements are groups. Children of a skipped
                                    // element are read one by one but ignored here because their
                                    // depth is greater.
                                    if (reader.Depth == 0) {
                                        string nodeName = reader.GetAttribute("name");
                                        if (visitedComponent.Contains(nodeName)) {
                                            continue;
                                        }
                                        // Marks this pass as productive so the outer loop runs
                                        // another pass looking for the next unvisited name.
                                        hasVisitedNodes = true;
                                        visitedComponent.Add(nodeName);

                                        // WriteAttributes with defattr true copies every attribute
                                        // of the current element. WriteRaw inserts the inner XML
                                        // unescaped, and ReadInnerXml leaves the reader just past
                                        // this element's end tag.
                                        writer.WriteStartElement(reader.Name);
                                        writer.WriteAttributes(reader, true);
                                        writer.WriteRaw(reader.ReadInnerXml());

                                        // Reads to the end of the source, so after this call the
                                        // while loop above ends and the pass is over.
                                        CopySubComponents(reader, writer, nodeName);

                                        writer.WriteEndElement();
                                    }
                                }
                            }
                        }
                    }
                    // A pass with no new name means every group has been written.
                    if (!hasVisitedNodes) {
                        break;
                    }
                    hasVisitedNodes = false;
                } while (true);
            }

            return (sbResult.ToString());
        }

        //"setparams" (setting the parameter values), 
        //"reloadparams" (reloading the parameter values), 
        //"saveparams" (saving the parameter values) and 
        //"paramlist" (getting the allowed parameter list) targets
        public static List<HttpComponent> Parse(HttpRequestArgs requestArgs) {
            //Parsing the component
            List<HttpComponent> list = new List<HttpComponent>();

            try {
                // Target names are compared case-insensitively here. A target that matches none of
                // the four branches yields an empty list without error.
                string payload = requestArgs.Payload;
                if ((string.Compare(requestArgs.Target, HttpConfigurationTargetConstants.SetParams, true)) == 0) {
                    // For setparams the body must be a well-formed XML document; XDocument.Parse
                    // throws on anything else. The request's output format then decides whether
                    // the target element holds component elements or name=value lines.
                    XDocument doc = XDocument.Parse(payload);

                    //if the request is for "setparams" target//it assumes that all "set param" request body (param=value list...) has been enclosed in <setparams> element.
                    if (requestArgs.RequestOutputFormat == ResquestOutputFormat.xml) {

                        ParseXmlPayload(doc, list, requestArgs);
                    }
                    else {
                        ParseTextPayload(doc, list, requestArgs);
                    }

                }
                else if ((string.Compare(requestArgs.Target, HttpConfigurationTargetConstants.SaveParams, true) == 0)
                     || (string.Compare(requestArgs.Target, HttpConfigurationTargetConstants.ReloadParams, true)) == 0
                     || (string.Compare(requestArgs.Target, HttpConfigurationTargetConstants.ParamList, true)) == 0) {

                    // Full names already placed in the result. A later path for the same component
                    // adds its attributes to that one object instead of adding a second entry.
                    Dictionary<string, HttpComponent> dictionary = new Dictionary<string, HttpComponent>();

                    // "*" is replaced by the manager's full parameter list, which is then split
                    // and parsed exactly like an explicit list.
                    if (payload == "*") {
                        payload = HttpAttributeInfoManager.GetInstance().GetParamList();
                    }
                    // Each entry is a dotted path. "c.a" asks for attribute a of component c.
                    // "c.s.a" asks for attribute a of subcomponent s, and with more segments only
                    // the second and the last are used. A bare "c" matches neither length test, so
                    // it adds nothing and its checked-out component goes straight back to the
                    // pool.
                    foreach (string s in payload.Split(",".ToCharArray())) {
                        string[] attributePath = s.Trim().Split(".".ToCharArray());
                        HttpComponent component = null;

                        List<string> fullNames = new List<string>();
                        // The manager fills fullNames with the full name of every matching
                        // instance. A null collection means the component is unknown, and the
                        // entry is skipped without any error component.
                        HttpComponentInfoCollection httpComponentInfoCollection = HttpAttributeInfoManager.GetInstance().GetComponentInfoCollection(attributePath[0], fullNames);
                        if (httpComponentInfoCollection != null) {
                            foreach (string fullName in fullNames) {
                                bool canUpdateList = false;
                                bool hasResultsToUpdate = false;
                                bool httpComponentAttrCreated = false;
                                // Instance id defaults to "0". A full name such as "c:2" splits on
                                // ':' into "c" and "2", and the part after the colon selects the
                                // instance's info.
                                string instanceId = "0";

                                string[] fullNameArr = fullName.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                                if (fullNameArr.Length > 1) {
                                    instanceId = fullNameArr[1];
                                }

                                // A new pooled component is created only for an unseen full name,
                                // and only such a component can be added to the list
                                // (canUpdateList). A component reused from the dictionary is
                                // updated in place.
                                if (!dictionary.ContainsKey(fullName)) {
                                    component = WebServerService.HttpComponentPool.Checkout();
                                    HttpComponentInfo componentInfo = httpComponentInfoCollection.GetHttpComponentInfo(instanceId, fullName);

                                    component.Initialize(fullName, componentInfo);
                                    httpComponentAttrCreated = true;

                                    // The request's output switches are copied onto each new
                                    // component because ToString(format) reads them per component.
                                    component.IncludePossibleValues = requestArgs.IncludePossibleValues;
                                    component.IncludeMeasuringUnits = requestArgs.IncludeMeasuringUnits;
                                    component.IncludeExportable = requestArgs.IncludeExportable;
                                    canUpdateList = true;
                                }
                                else {
                                    component = dictionary[fullName];
                                }

                                // The bare attribute name goes to the lookup form of
                                // ParseComponentAttributes, which adds matching attributes without
                                // values.
                                if (attributePath.Length == 2) {
                                    ParseComponentAttributes(attributePath[1], component, requestArgs);
                                    if (component.m_Attributes.Count > 0) {
                                        hasResultsToUpdate = true;
                                    }
                                }

                                // if there is more specific path
                                if (attributePath.Length > 2) {
                                    // Every subcomponent info matching the second path segment is
                                    // visited, so one path can populate several subcomponents.
                                    foreach (HttpComponentInfo subComponentInfo in component.ComponentInfo.GetSubcomponentInfoList(attributePath[1])) {
                                        HttpComponent subComponent = null;
                                        bool added = true;
                                        bool httpSubComponentAttrCreated = false;

                                        // An existing subcomponent, from an earlier path in this
                                        // request, is reused so its attributes accumulate.
                                        if (!component.m_Subcomponents.ContainsKey(subComponentInfo.Name)) {
                                            subComponent = WebServerService.HttpComponentPool.Checkout();
                                            subComponent.Initialize(subComponentInfo.Name, component.Name, subComponentInfo);
                                            httpSubComponentAttrCreated = true;

                                            subComponent.IncludePossibleValues = requestArgs.IncludePossibleValues;
                                            subComponent.IncludeMeasuringUnits = requestArgs.IncludeMeasuringUnits;
                                            subComponent.IncludeExportable = requestArgs.IncludeExportable;
                                        }
                                        else {
                                            subComponent = component.m_Subcomponents[subComponentInfo.Name];
                                            added = false;
                                        }

                                        // The last segment names the attribute, whatever the path
                                        // length.
                                        ParseComponentAttributes(attributePath[attributePath.Length - 1], subComponent, requestArgs);
                                        // A new subcomponent is kept only if the lookup added at
                                        // least one attribute. Otherwise it is checked back in, so
                                        // unmatched paths leave no empty subcomponents.
                                        if (subComponent.m_Attributes.Count > 0) {
                                            hasResultsToUpdate = true;
                                            if (added) {
                                                component.m_Subcomponents[subComponent.Name] = subComponent;
                                            }
                                            else if (httpSubComponentAttrCreated) {
                                                WebServerService.HttpComponentPool.Checkin(subComponent);
                                            }
                                        }
                                        else if (httpSubComponentAttrCreated) {
                                            WebServerService.HttpComponentPool.Checkin(subComponent);
                                        }
                                    }
                                }

                                // A component enters the result only if it was created for this
                                // entry and something matched. A new component that matched
                                // nothing is returned to the pool, and its Reset also returns any
                                // subcomponents it holds.
                                if (canUpdateList && hasResultsToUpdate) {
                                    dictionary[fullName] = component;
                                    list.Add(component);
                                }
                                else if (httpComponentAttrCreated) {
                                    WebServerService.HttpComponentPool.Checkin(component);
                                }
                            }
                        }
                    }
                }
            }
            catch {
                throw;
            }
            // The returned components and everything under them were checked out from the pools;
            // nothing in the list is checked in here.
            return list;
        }

        /// <summary>
        /// Reads the rest of the stream and appends the inner XML of every later depth-0 element
        /// whose name attribute equals nodeName, compared case-sensitively. Non-matching elements
        /// are walked through node by node, and their children are ignored because of the depth
        /// test.
        /// </summary>
        static void CopySubComponents(XmlReader reader, XmlWriter writer, string nodeName) {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (reader.Depth == 0) {
                        if ((string.Compare(nodeName, reader.GetAttribute("name"))) == 0) {
                            writer.WriteRaw(reader.ReadInnerXml());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects, under the document root, an element named after the target whose component
        /// children carry a name attribute, an optional attributes element of attribute children
        /// with values as text, and optional nested component elements as subcomponents. Parse
        /// calls this method only for setparams, but the method handles all four targets.
        /// </summary>
        static void ParseXmlPayload(XDocument payload, List<HttpComponent> list, HttpRequestArgs requestArgs) {
            IEnumerable<XElement> components = null;
            if (requestArgs.Target == HttpConfigurationTargetConstants.ParamList) {
                // If the target element is missing, the null-conditional leaves components null
                // and nothing is added to the list.
                components = payload.Root.Element("paramlist")?.Elements("component");
            }
            else if (requestArgs.Target == HttpConfigurationTargetConstants.SetParams) {
                components = payload.Root.Element("setparams")?.Elements("component");
            }
            else if (requestArgs.Target == HttpConfigurationTargetConstants.ReloadParams) {
                components = payload.Root.Element("reloadparams")?.Elements("component");
            }
            else if (requestArgs.Target == HttpConfigurationTargetConstants.SaveParams) {
                components = payload.Root.Element("saveparams")?.Elements("component");
            }

            Dictionary<string, HttpComponent> dictionary = new Dictionary<string, HttpComponent>();
            // Holds at most one name per component element: the canonical info name when the
            // component is known, otherwise the raw name.
            List<string> listOfFullname = new List<string>();
            if (components != null) {
                foreach (XElement componentNode in components) {
                    listOfFullname.Clear();
                    if (componentNode.Attribute("name") != null) {
                        // Looks up the component by the raw name attribute. A component element
                        // without a name attribute is skipped entirely.
                        HttpComponentInfo componentInfo = HttpAttributeInfoManager.GetInstance().GetComponentInfo(componentNode.Attribute("name").Value);
                        if (componentInfo != null) {
                            listOfFullname.Add(componentInfo.Name);
                        }
                        else {
                            listOfFullname.Add(componentNode.Attribute("name").Value);
                        }

                        foreach (string fullName in listOfFullname) {
                            HttpComponent component = null;
                            // An unknown name becomes an error component, with every attribute
                            // marked unknown, so the response reports it back. It is stored with
                            // Dictionary.Add, so the same unknown name appearing twice throws
                            // ArgumentException.
                            if (componentInfo == null) {
                                component = CreateErrorComponent(componentNode, null);
                                list.Add(component);
                                dictionary.Add(componentNode.Attribute("name").Value, component);
                            }
                            else {
                                // Repeated elements for the same known component merge into one
                                // component. No output switches are set on it here, and its
                                // subcomponents copy whatever it holds.
                                if (!dictionary.ContainsKey(fullName)) {
                                    component = WebServerService.HttpComponentPool.Checkout();
                                    component.Initialize(fullName, componentInfo);
                                    list.Add(component);
                                    dictionary.Add(fullName, component);
                                }
                                else {
                                    component = dictionary[fullName];
                                }

                                // Reads this element's own attribute values into the component,
                                // with the role checks of the XML overload.
                                ParseComponentAttributes(componentNode, component, requestArgs);

                                IEnumerable<XElement> subComponents = componentNode.Elements("component");

                                if (subComponents != null) {
                                    foreach (XElement subComponent in subComponents) {
                                        if (subComponent.Attribute("name") != null) {
                                            // The matching subcomponent infos are copied into a
                                            // list so they can be counted.
                                            List<HttpComponentInfo> subComponentInfoList = new List<HttpComponentInfo>(component.ComponentInfo.GetSubcomponentInfoList(subComponent.Attribute("name").Value));
                                            if (subComponentInfoList != null) {
                                                // No match makes an error subcomponent whose
                                                // attributes are all unknown. The attribute values
                                                // inside that element are not read.
                                                if (subComponentInfoList.Count == 0) {
                                                    HttpComponent httpSubComponent = CreateErrorComponent(subComponent, component.m_Name);
                                                    component.m_Subcomponents[httpSubComponent.Name] = httpSubComponent;
                                                }
                                                else {
                                                    // Each matching info gets a fresh pooled
                                                    // subcomponent stored by its name, so a later
                                                    // element resolving to the same name replaces the
                                                    // earlier entry. The element's attribute values are
                                                    // then parsed into each one.
                                                    foreach (HttpComponentInfo subComponentInfo in subComponentInfoList) {
                                                        HttpComponent httpSubComponent = WebServerService.HttpComponentPool.Checkout();
                                                        httpSubComponent.Initialize(subComponentInfo.Name, component.Name, subComponentInfo);
                                                        httpSubComponent.IncludeMeasuringUnits = component.IncludeMeasuringUnits;
                                                        httpSubComponent.IncludePossibleValues = component.IncludePossibleValues;
                                                        httpSubComponent.IncludeExportable = component.IncludeExportable;
                                                        component.m_Subcomponents[httpSubComponent.Name] = httpSubComponent;
                                                        ParseComponentAttributes(subComponent, httpSubComponent, requestArgs);
                                                    } 
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the target element's text as lines of the form path=value, split at the first '='
        /// so a value may itself contain '='. Example: "c.a=1=2" gives path "c.a" and value "1=2".
        /// An empty line is skipped. A line without '=', or whose path has no dot, throws
        /// IonException code 101 and stops the whole parse.
        /// </summary>
        static void ParseTextPayload(XDocument payload, List<HttpComponent> list, HttpRequestArgs requestArgs) {
            XElement node = null;
            if (requestArgs.Target == HttpConfigurationTargetConstants.ParamList) {
                node = payload.Root.Element("paramlist");
            }
            else if (requestArgs.Target == HttpConfigurationTargetConstants.SetParams) {
                node = payload.Root.Element("setparams");
            }
            else if (requestArgs.Target == HttpConfigurationTargetConstants.ReloadParams) {
                node = payload.Root.Element("reloadparams");
            }
            else if (requestArgs.Target == HttpConfigurationTargetConstants.SaveParams) {
                node = payload.Root.Element("saveparams");
            }
            Dictionary<string, HttpComponent> dictionary = new Dictionary<string, HttpComponent>();
            List<string> listOfFullname = new List<string>();
            if (node != null) {
                // node.Value concatenates all text inside the target element, so lines spread over
                // child nodes still read as one text.
                System.IO.StringReader sReader = new System.IO.StringReader(node.Value);
                string paramValueLine;
                while ((paramValueLine = sReader.ReadLine()) != null) {
                    if (paramValueLine.Length == 0) {
                        continue;
                    }
                    listOfFullname.Clear();
                    string[] param = paramValueLine.Split("=".ToCharArray(), 2);
                    if (param.Length < 2) {
                        throw new IonException("E_REQUEST_INVALID_UNKNOWNCOMPONENT", 101, paramValueLine);
                    }
                    string[] leftPath = param[0].Split(".".ToCharArray());
                    if (leftPath.Length < 2) {
                        throw new IonException("E_REQUEST_INVALID_UNKNOWNCOMPONENT", 101, paramValueLine);
                    }
                    // Fills listOfFullname with every instance full name for the first segment.
                    // The return value is unused, and the single info looked up next is shared by
                    // all those instances.
                    HttpAttributeInfoManager.GetInstance().GetComponentInfoCollection(leftPath[0], listOfFullname);

                    HttpComponentInfo componentInfo = HttpAttributeInfoManager.GetInstance().GetComponentInfo(leftPath[0]);
                    // An unknown component yields an error component named from the text before
                    // the first '=', so "x.y=5" gives the name "x.y". It is keyed by the first
                    // path segment with Add, so a second line for the same unknown component
                    // throws ArgumentException.
                    if (componentInfo == null) {
                        HttpComponent httpComponent = CreateErrorComponent(paramValueLine, null);
                        list.Add(httpComponent);
                        dictionary.Add(leftPath[0], httpComponent);
                    }
                    else {
                        foreach (string fullName in listOfFullname) {
                            HttpComponent component = null;
                            if (!dictionary.ContainsKey(fullName)) {
                                component = WebServerService.HttpComponentPool.Checkout();
                                component.Initialize(fullName, componentInfo);
                                list.Add(component);
                                dictionary.Add(fullName, component);
                            }
                            else {
                                component = dictionary[fullName];
                            }

                            // Two segments set an attribute directly on the component, re-joining
                            // name and value for the string form of ParseComponentAttributes.
                            if (leftPath.Length == 2) {
                                ParseComponentAttributes(leftPath[1] + "=" + param[1], component, requestArgs);
                            }
                            // Three or more segments: the second is the subcomponent and the last
                            // is the attribute.
                            if (leftPath.Length > 2) {
                                IList<HttpComponentInfo> subComponentInfoList = new List<HttpComponentInfo>(component.ComponentInfo.GetSubcomponentInfoList(leftPath[1]));
                                if (subComponentInfoList != null) {
                                    // No matching subcomponent makes an error subcomponent named
                                    // from "s.a=value" cut at '=', so "s.a=5" gives the name
                                    // "s.a". It copies the parent's output switches.
                                    if (subComponentInfoList.Count == 0) {
                                        HttpComponent httpSubComponent = CreateErrorComponent(leftPath[1] + "." + leftPath[2] + "=" + param[1], component.m_Name);
                                        httpSubComponent.IncludePossibleValues = component.IncludePossibleValues;
                                        httpSubComponent.IncludeMeasuringUnits = component.IncludeMeasuringUnits;
                                        httpSubComponent.IncludeExportable = component.IncludeExportable;
                                        component.m_Subcomponents[httpSubComponent.Name] = httpSubComponent;
                                    }
                                    else {
                                        foreach (HttpComponentInfo subComponentInfo in subComponentInfoList) {
                                            HttpComponent httpSubComponent;
                                            // Reuses a subcomponent created by an earlier line, so
                                            // several lines for one subcomponent collect into the
                                            // same object.
                                            if (component.m_Subcomponents.ContainsKey(subComponentInfo.Name)) {
                                                httpSubComponent = component.m_Subcomponents[subComponentInfo.Name];
                                            }
                                            else {
                                                httpSubComponent = WebServerService.HttpComponentPool.Checkout();
                                                httpSubComponent.Initialize(subComponentInfo.Name, component.Name, subComponentInfo);
                                                httpSubComponent.IncludePossibleValues = component.IncludePossibleValues;
                                                httpSubComponent.IncludeMeasuringUnits = component.IncludeMeasuringUnits;
                                                httpSubComponent.IncludeExportable = component.IncludeExportable;
                                                component.m_Subcomponents[httpSubComponent.Name] = httpSubComponent;
                                            }
                                            // Each matching subcomponent receives the same
                                            // attribute name and value.
                                            ParseComponentAttributes(leftPath[leftPath.Length - 1] + "=" + param[1], httpSubComponent, requestArgs);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each attribute element, an unknown name is recorded with status unknown, and a known
        /// name is added with its text value using the first matching info. A missing user fails
        /// when authorization is required. A logged-in user is role-checked whether or not
        /// authorization is required: lacking the role throws for write access and silently skips
        /// the attribute for get access.
        /// </summary>
        static void ParseComponentAttributes(XElement node, HttpComponent httpComponent, HttpRequestArgs requestArgs) {
            // A component element without an attributes child yields null through the
            // null-conditional, and nothing is added.
            IEnumerable<XElement> attributeNodes = node.Element("attributes")?.Elements("attribute");
            if (attributeNodes == null) {
                return; // no attributes received in the body
            }

            foreach (XElement attributeNode in attributeNodes) {
                if (attributeNode.Attribute("name") != null) {
                    // Attribute elements without a name attribute are ignored. Only the first
                    // returned info is used when several match.
                    IList<HttpAttributeInfo> httpAttributeInfoList = httpComponent.ComponentInfo.GetAttributeInfoList(attributeNode.Attribute("name").Value);
                    if (httpAttributeInfoList.Count == 0) {
                        // the received attribute was NOT found in the attributeinfo collection
                        HttpAttribute unknownAttribute = httpComponent.AddAttribute(new HttpAttributeInfo(attributeNode.Attribute("name").Value), attributeNode.Value);
                        // The raw name is copied into the property description so the unknown
                        // attribute can be reported under the name the client sent.
                        unknownAttribute.PropertyDescription.Name = attributeNode.Attribute("name").Value;
                        unknownAttribute.Status = AttributeStatus.unknown;
                    }
                    else {
                        bool isGetAccess = requestArgs.IsGetAccess;
                        if (requestArgs.User == null && requestArgs.IsAuthorizationRequired) {
                            //Not authorized
                            throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                        }
                        if (requestArgs.User != null) {
                            //User is logged in
                            if (!requestArgs.User.IsInRole(httpAttributeInfoList[0].GetAccessRole(isGetAccess))) {
                                if (!isGetAccess) {
                                    //Not authorized
                                    throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                                }
                                // Get access without the role drops just this attribute and moves
                                // to the next one.
                                continue;
                            }
                        }
                        httpComponent.AddAttribute(httpAttributeInfoList[0], attributeNode.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Handles two string forms. "name=value", split at the first '=', adds one attribute with
        /// a value. A bare "name" adds every matching attribute without a value, subject to
        /// version, product and role filters.
        /// </summary>
        static void ParseComponentAttributes(string attribute, HttpComponent httpComponent, HttpRequestArgs requestArgs) {
            string[] p_Value = attribute.Split("=".ToCharArray(), 2);
            IList<HttpAttributeInfo> httpAttributeInfoList;
            if (p_Value.Length == 2) {
                string[] fullNameArr = httpComponent.FullName.Split(":".ToCharArray());
                int pointIndex = fullNameArr.Length > 1 ? fullNameArr[1].IndexOf('.') : -1;
                if (pointIndex > 0) {
                    httpAttributeInfoList = httpComponent.ComponentInfo.GetAttributeInfoList(p_Value[0]);
                }
                else {
                    httpAttributeInfoList = httpComponent.ComponentInfo.GetAttributeInfoList(p_Value[0]);
                }

                // In the value form, an unknown name is still added, with status unknown, so the
                // caller can report it.
                if (httpAttributeInfoList.Count == 0) {
                    // the received attribute was NOT found in the attributeinfo collection
                    HttpAttribute unknownAttribute = httpComponent.AddAttribute(new HttpAttributeInfo(p_Value[0]), p_Value[1]);
                    unknownAttribute.PropertyDescription.Name = p_Value[0];
                    unknownAttribute.Status = AttributeStatus.unknown;
                }
                else {
                    // In the value form, users are role-checked only when the request requires
                    // authorization. Without that flag the value is accepted without any role
                    // test.
                    if (requestArgs.IsAuthorizationRequired) {
                        bool isGetAccess = requestArgs.IsGetAccess;
                        if (requestArgs.User == null) {
                            //Not authorized
                            throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                        }
                        //User is logged in
                        if (!requestArgs.User.IsInRole(httpAttributeInfoList[0].GetAccessRole(isGetAccess))) {
                            if (!isGetAccess) {
                                //Not authorized
                                throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                            }
                            // Get access without the role leaves the component unchanged rather
                            // than failing the request.
                            return;
                        }
                    }
                    // Only the first matching info receives the value.
                    httpComponent.AddAttribute(httpAttributeInfoList[0], p_Value[1]);
                }
            }
            else {
                string[] fullNameArr = httpComponent.FullName.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (fullNameArr.Length > 1) {
                    int pointIndex = fullNameArr[1].IndexOf('.');
                    if (pointIndex > 0) {
                        httpAttributeInfoList = httpComponent.ComponentInfo.GetAttributeInfoList(attribute);
                    }
                    else {
                        httpAttributeInfoList = httpComponent.ComponentInfo.GetAttributeInfoList(attribute);
                    }
                }
                else {
                    httpAttributeInfoList = httpComponent.ComponentInfo.GetAttributeInfoList(attribute);
                }

                // In the bare-name form an unknown name adds nothing, unlike the value form above.
                if (httpAttributeInfoList.Count == 0) { // the received attribute was NOT found in the attributeinfo collection
                    return;
                }

                // An info is kept when SupportedVersion is zero or negative or does not exceed the
                // request's IonVersion, and when the current product supports it. Example:
                // SupportedVersion 3 with IonVersion 2 is skipped, while SupportedVersion 0 always
                // passes this test.
                foreach (HttpAttributeInfo attributeInfo in httpAttributeInfoList) {
                    if (attributeInfo.SupportedVersion <= 0
                        || attributeInfo.SupportedVersion <= requestArgs.IonVersion) {
                        if (attributeInfo.IsCurrentProductSupported) {
                            // Saveparams requests bypass the role check here. For other targets
                            // requiring authorization, a missing user throws, and a user lacking
                            // the role is skipped for get access but throws otherwise.
                            if ((string.Compare(requestArgs.Target, HttpConfigurationTargetConstants.SaveParams, true)) != 0
                                && requestArgs.IsAuthorizationRequired) {
                                if (requestArgs.User == null) {
                                    //Not authorized
                                    throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                                }
                                bool isGetAccess = requestArgs.IsGetAccess;
                                if (!requestArgs.User.IsInRole(attributeInfo.GetAccessRole(isGetAccess))) {
                                    if (isGetAccess) {
                                        continue;
                                    }
                                    //Not authorized
                                    throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                                }
                            }
                            // Added through the overload that takes no value and passes no owning
                            // component.
                            httpComponent.AddAttribute(attributeInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a component for a name the request used but the metadata does not know. The name
        /// is the text before the first '=', so "s.a=5" gives "s.a". The fresh info is then
        /// expanded by UpdateErrorComponent.
        /// </summary>
        static HttpComponent CreateErrorComponent(string name, string parentName) {
            // error in command, wrong component name
            HttpComponentInfo httpComponentInfo = new HttpComponentInfo(name.Split('=')[0]);

            HttpComponent errorComponent = WebServerService.HttpComponentPool.Checkout();
            errorComponent.Initialize(httpComponentInfo.Name, parentName, httpComponentInfo);
            UpdateErrorComponent(errorComponent);
            return errorComponent;
        }

        /// <summary>
        /// The name attribute must exist; callers check for it before calling. An empty name throws
        /// the generic exception below, and the info is built from the whole element.
        /// </summary>
        static HttpComponent CreateErrorComponent(XElement node, string parentName) {
            // error in command, wrong component name
            string name = node.Attribute("name").Value;
            if (string.IsNullOrEmpty(name)) {
                throw (new Exception("Invalid ION API structure"));
            }

            HttpComponentInfo httpComponentInfo = new HttpComponentInfo(node);

            HttpComponent errorComponent = WebServerService.HttpComponentPool.Checkout();
            errorComponent.Initialize(name, parentName, httpComponentInfo);
            UpdateErrorComponent(errorComponent);
            return errorComponent;
        }

        /// <summary>
        /// Every attribute info the component's info returns for "*" is added with a null value and
        /// status unknown. Every subcomponent info for "*" becomes a pooled subcomponent, parented
        /// by this info's name, whose attributes are marked unknown in the same way. Subcomponents
        /// go in with Add, so two infos with one name throw ArgumentException.
        /// </summary>
        static void UpdateErrorComponent(HttpComponent httpComponent) {
            foreach (HttpAttributeInfo httpAttributeInfo in httpComponent.ComponentInfo.GetAttributeInfoList("*")) {
                HttpAttribute attribute = httpComponent.AddAttribute(httpAttributeInfo, null);
                attribute.Status = AttributeStatus.unknown;
            }

            List<HttpComponentInfo> componentInfoList = new List<HttpComponentInfo>(httpComponent.ComponentInfo.GetSubcomponentInfoList("*"));
            if ((componentInfoList != null) && (componentInfoList.Count > 0)) {
                if (httpComponent.m_Subcomponents == null) {
                    httpComponent.m_Subcomponents = new Dictionary<string, HttpComponent>();
                }

                foreach (HttpComponentInfo componentInfo in componentInfoList) {
                    HttpComponent errorComponent = WebServerService.HttpComponentPool.Checkout();
                    errorComponent.Initialize(componentInfo.Name, httpComponent.ComponentInfo.Name, componentInfo);

                    foreach (HttpAttributeInfo httpAttributeInfo in errorComponent.ComponentInfo.GetAttributeInfoList("*")) {
                        HttpAttribute attribute = errorComponent.AddAttribute(httpAttributeInfo, null);
                        attribute.Status = AttributeStatus.unknown;
                    }

                    httpComponent.m_Subcomponents.Add(errorComponent.Name, errorComponent);
                }
            }
        }

        #endregion

        #region Attributes Methods

        /// <summary>
        /// Checks out a pooled attribute initialized from metadata only, with no value or owner. It
        /// goes into both the ordered list and the name index, where it replaces an earlier
        /// attribute of the same name.
        /// </summary>
        public HttpAttribute AddAttribute(HttpAttributeInfo attributeInfo) {
            HttpAttribute attribute = WebServerService.HttpAttributePool.Checkout();
            attribute.Initialize(attributeInfo);
            m_Attributes.Add(attribute);
            m_AttributesIndex[attribute.AttributeInfo.Name] = attribute;
            return attribute;
        }

        /// <summary>
        /// Same as the overload above but passes this component as owner and the supplied value,
        /// which may be null for error components.
        /// </summary>
        public HttpAttribute AddAttribute(HttpAttributeInfo attributeInfo, object value) {
            HttpAttribute attribute = WebServerService.HttpAttributePool.Checkout();
            attribute.Initialize(this, attributeInfo, value);
            m_Attributes.Add(attribute);
            m_AttributesIndex[attribute.AttributeInfo.Name] = attribute;
            return attribute;
        }

        /// <summary>
        /// Index follows insertion order; an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public HttpAttribute GetAttribute(int index) {
            return m_Attributes[index];
        }

        /// <summary>
        /// Returns null both for absent names and for attributes marked unknown, so error
        /// placeholders stay hidden from lookups but still appear in enumeration and output.
        /// </summary>
        public HttpAttribute GetAttribute(string name) {
            if (!m_AttributesIndex.ContainsKey(name)) {
                return null;
            }
            if (m_AttributesIndex[name].Status == AttributeStatus.unknown) {
                return null;
            }
            return m_AttributesIndex[name];
        }

        public IEnumerator<HttpAttribute> GetAttributesEnumerator() {
            return m_Attributes.GetEnumerator();
        }

        public Int32 GetAttributeCount() {
            return (m_Attributes.Count);
        }
        #endregion

        #region SubComponent Methods

        /// <summary>
        /// Creates the subcomponent on demand with only a name: no parent name and no component
        /// info. It is stored so the next call returns the same object.
        /// </summary>
        public HttpComponent GetSubComponent(string name) {
            HttpComponent subComponent;
            if (!m_Subcomponents.ContainsKey(name)) {
                subComponent = WebServerService.HttpComponentPool.Checkout();
                subComponent.Initialize(name);
                m_Subcomponents.Add(name, subComponent);
            }
            else {
                subComponent = m_Subcomponents[name];
            }
            return subComponent;
        }

        /// <summary>
        /// Enumerates in the dictionary's own order, which is the order the rendering methods use
        /// as well.
        /// </summary>
        public IEnumerator<HttpComponent> GetSubComponentsEnumerator() {
            return m_Subcomponents.Values.GetEnumerator();
        }

        public Boolean IsSubComponentExist(string name) {
            return m_Subcomponents.ContainsKey(name);
        }

        /// <summary>
        /// Hides an existing subcomponent from ToString(format) output; unknown names are ignored.
        /// IncludeSubComponent below reverses it.
        /// </summary>
        public void ExcludeSubComponent(string name) {
            if (IsSubComponentExist(name)) {
                m_Subcomponents[name].ExcludeFromTransaction = true;
            }
        }

        public void IncludeSubComponent(string name) {
            if (IsSubComponentExist(name)) {
                m_Subcomponents[name].ExcludeFromTransaction = false;
            }
        }
        #endregion

        #region Communication Methods

        /// <summary>
        /// Collects each distinct service identifier used by this component's own attributes,
        /// resolves it once through ServiceManager, and fetches per service. It stops at the first
        /// service that reports failure. Subcomponents are reached only inside the per-service
        /// overload, for those same services.
        /// </summary>
        public bool GetValues(bool includePropertyAttribute) {

            Dictionary<string, IService> serviceDictionary = new Dictionary<string, IService>();
            foreach (HttpAttribute attribute in m_Attributes) {
                if (!serviceDictionary.ContainsKey(attribute.AttributeInfo.IonServiceIdentifier)) {
                    serviceDictionary[attribute.AttributeInfo.IonServiceIdentifier] = ServiceManager.GetInstance().GetService(attribute.AttributeInfo.IonServiceIdentifier);
                }
            }

            foreach (IService service in serviceDictionary.Values) {
                if (!GetValues(service, includePropertyAttribute)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the property name list from the attributes owned by this service, keyed
        /// "FullName.attributeName", and fetches subcomponents first. The response is assigned back
        /// by index, so it must be in the same order as the request. Any exception, from a
        /// subcomponent or the service call, turns into a false return.
        /// </summary>
        public bool GetValues(IService service, bool includePropertyAttribute) {
            try {
                PropertyNameList propertyNameList = new PropertyNameList();
                List<HttpAttribute> attributeList = new List<HttpAttribute>();
                foreach (HttpAttribute attribute in m_Attributes) {
                    if (string.Compare(service.Description.Identifier, attribute.AttributeInfo.IonServiceIdentifier) == 0) {
                        attributeList.Add(attribute);
                        propertyNameList.AddPropertyName(attribute.AttributeInfo.IonServiceProperty, this.FullName + "." + attribute.AttributeInfo.Name);
                    }
                }

                Dictionary<string, HttpComponent>.Enumerator enumerator = m_Subcomponents.GetEnumerator();
                while (enumerator.MoveNext()) {
                    if (!enumerator.Current.Value.GetValues(service, includePropertyAttribute)) {
                        return false;
                    }
                }

                // perform service call
                List<Ion.Framework.Service.PropertyDescription> propertyDescriptionResponseList = service.GetProperties(propertyNameList, includePropertyAttribute);
                for (int index = 0, length = propertyDescriptionResponseList.Count; index < length; index++) {
                    attributeList[index].PropertyDescription = propertyDescriptionResponseList[index];
                }
                return true;
            }
            catch {
            }
            return false;
        }

        /// <summary>
        /// Groups by service in the same way as GetValues, but returns nothing, and exceptions from
        /// a service call propagate to the caller.
        /// </summary>
        public void SetValues() {
            Dictionary<string, IService> serviceDictionary = new Dictionary<string, IService>();
            foreach (HttpAttribute attribute in m_Attributes) {
                if (!serviceDictionary.ContainsKey(attribute.AttributeInfo.IonServiceIdentifier)) {
                    serviceDictionary[attribute.AttributeInfo.IonServiceIdentifier] = ServiceManager.GetInstance().GetService(attribute.AttributeInfo.IonServiceIdentifier);
                }
            }

            foreach (IService service in serviceDictionary.Values) {
                SetValues(service);
            }
        }

        /// <summary>
        /// Sends the current property descriptions of this service's attributes, copies the
        /// responses back by position, and then recurses. Subcomponents run after this component,
        /// the opposite order to GetValues and ReloadValues.
        /// </summary>
        public void SetValues(IService service) {
            List<PropertyDescription> propertyDescriptionList = new List<PropertyDescription>();
            List<HttpAttribute> attributeList = new List<HttpAttribute>();
            foreach (HttpAttribute attribute in m_Attributes) {
                if (string.Compare(service.Description.Identifier, attribute.AttributeInfo.IonServiceIdentifier) == 0) {
                    attributeList.Add(attribute);
                    propertyDescriptionList.Add(attribute.PropertyDescription);
                }
            }

            // perform service call
            List<PropertyDescription> propertyDescriptionResponseList = service.SetProperties(propertyDescriptionList);
            for (int index = 0, length = propertyDescriptionResponseList.Count; index < length; index++) {
                attributeList[index].PropertyDescription = propertyDescriptionResponseList[index];
            }

            Dictionary<string, HttpComponent>.Enumerator enumerator = m_Subcomponents.GetEnumerator();
            while (enumerator.MoveNext()) {
                enumerator.Current.Value.SetValues(service);
            }
        }

        /// <summary>
        /// Groups by service like GetValues and reloads each group; exceptions propagate.
        /// </summary>
        public void ReloadValues() {
            Dictionary<string, IService> serviceDictionary = new Dictionary<string, IService>();
            foreach (HttpAttribute attribute in m_Attributes) {
                if (!serviceDictionary.ContainsKey(attribute.AttributeInfo.IonServiceIdentifier)) {
                    serviceDictionary[attribute.AttributeInfo.IonServiceIdentifier] = ServiceManager.GetInstance().GetService(attribute.AttributeInfo.IonServiceIdentifier);
                }
            }

            foreach (IService service in serviceDictionary.Values) {
                ReloadValues(service);
            }
        }

        /// <summary>
        /// Subcomponents reload first. A response entry with status invalid throws IonException
        /// code 300, and the attributes before that index have already been updated by then.
        /// </summary>
        public void ReloadValues(IService service) {
            PropertyNameList propertyNameList = new PropertyNameList();
            List<HttpAttribute> attributeList = new List<HttpAttribute>();
            foreach (HttpAttribute attribute in m_Attributes) {
                if (string.Compare(service.Description.Identifier, attribute.AttributeInfo.IonServiceIdentifier) == 0) {
                    attributeList.Add(attribute);
                    propertyNameList.AddPropertyName(attribute.AttributeInfo.IonServiceProperty, this.FullName + "." + attribute.AttributeInfo.Name);
                }
            }

            Dictionary<string, HttpComponent>.Enumerator enumerator = m_Subcomponents.GetEnumerator();
            while (enumerator.MoveNext()) {
                enumerator.Current.Value.ReloadValues(service);
            }

            // perform service call
            List<PropertyDescription> propertyDescriptionResponseList = service.ReloadProperties(propertyNameList);
            for (int index = 0, length = propertyDescriptionResponseList.Count; index < length; index++) {
                if (propertyDescriptionResponseList[index].Status == AttributeStatus.invalid) {
                    throw new IonException("E_SERVICE_OPERATION_ERROR", 300);
                }
                attributeList[index].PropertyDescription = propertyDescriptionResponseList[index];
            }
        }

        /// <summary>
        /// Groups by service in the same way and saves once per service at this level, plus once
        /// more in each subcomponent.
        /// </summary>
        public void SaveValues() {
            Dictionary<string, IService> serviceDictionary = new Dictionary<string, IService>();
            foreach (HttpAttribute attribute in m_Attributes) {
                if (!serviceDictionary.ContainsKey(attribute.AttributeInfo.IonServiceIdentifier)) {
                    serviceDictionary[attribute.AttributeInfo.IonServiceIdentifier] = ServiceManager.GetInstance().GetService(attribute.AttributeInfo.IonServiceIdentifier);
                }
            }

            foreach (IService service in serviceDictionary.Values) {
                SaveValues(service);
            }
        }

        /// <summary>
        /// Saves subcomponents first, then asks the service to save with a null list, which names
        /// no particular properties. Example: a component with two subcomponents calls
        /// SaveProperties three times for the same service.
        /// </summary>
        public void SaveValues(IService service) {
            Dictionary<string, HttpComponent>.Enumerator enumerator = m_Subcomponents.GetEnumerator();
            while (enumerator.MoveNext()) {
                enumerator.Current.Value.SaveValues(service);
            }
            service.SaveProperties(null);
        }
        #endregion

        #region ToString Methods
        /// <summary>
        /// Renders this component and its subtree. Exclusion or noformat yields an empty string.
        /// XML wraps the attributes and subcomponents in a component element, while text emits one
        /// path=value line per attribute plus optional detail lines.
        /// </summary>
        public string ToString(ResquestOutputFormat outputFormat) {
            if (m_ExcludeFromTransaction || outputFormat == ResquestOutputFormat.noformat) {
                return string.Empty;
            }

            StringBuilder messageResponse = new StringBuilder();

            string componentName = m_Name;

            if (outputFormat == ResquestOutputFormat.xml) {
                // A ":0" suffix is dropped in XML names, so "c:0" is written as "c" while "c:1"
                // keeps its instance.
                if (componentName.EndsWith(":0")) { componentName = componentName.Remove(componentName.Length - 2); }
                string componentExportableStr = string.Empty;
                if (IncludeExportable) {
                    componentExportableStr = String.Format(" exportable='{0}'", ComponentInfo.IsExportable);
                }
                messageResponse.AppendLine(String.Format("<component name='{0}'{1}>", componentName, componentExportableStr));
            }

            if (m_Attributes.Count > 0 && !m_ExcludeAttributesFromTransaction) {
                List<HttpAttribute>.Enumerator attributeEnumerator = m_Attributes.GetEnumerator();

                if (outputFormat == ResquestOutputFormat.xml) {
                    messageResponse.AppendLine("<attributes>");
                }

                while (attributeEnumerator.MoveNext()) {
                    string attributeValue = null;
                    // List values are joined with the delimiter from the property attribute, ","
                    // when none is set, and all values are XML-escaped in both output formats.
                    if (attributeEnumerator.Current.Value is ConfigurationList<string> configurationList) {
                        string delimiter = Convert.ToString(attributeEnumerator.Current.PropertyDescription.PropertyAttribute?.Delimiter);
                        attributeValue = StringUtility.ToXml(string.Join(string.IsNullOrEmpty(delimiter) ? "," : delimiter, configurationList.ToArray()));
                    }
                    else {
                        attributeValue = StringUtility.ToXml(Convert.ToString(attributeEnumerator.Current.Value));
                    }

                    // Password values are masked for principals whose Role is below 1000; an empty
                    // value stays empty so it does not suggest a stored password.
                    if (attributeEnumerator.Current.PropertyDescription?.PropertyAttribute?.IsPassword == true && ((IonPrincipal)Thread.CurrentPrincipal).Role < 1000) {
                        attributeValue = string.IsNullOrEmpty(attributeValue) ? "" : "********";
                    }

                    if (outputFormat == ResquestOutputFormat.xml) {
                        // An inactive property is reported as stat unknown with no value, whatever
                        // its actual status.
                        if (attributeEnumerator.Current.PropertyDescription != null && !attributeEnumerator.Current.PropertyDescription.IsActive) {
                            messageResponse.AppendLine(string.Format(@"<attribute name='{0}' stat='{1}'></attribute>", attributeEnumerator.Current.AttributeInfo.Name, AttributeStatus.unknown));
                        }
                        else if (attributeEnumerator.Current.Status != AttributeStatus.ok) {
                            if (attributeEnumerator.Current.Status != AttributeStatus.notwritable && attributeEnumerator.Current.Status != AttributeStatus.notwritable) {
                                messageResponse.AppendLine(string.Format(@"<attribute name='{0}' stat='{1}'></attribute>", attributeEnumerator.Current.AttributeInfo.Name, Convert.ToString(attributeEnumerator.Current.Status)));
                            }
                        }
                        else {
                            // Attributes with a fetched description carry readonly, an optional
                            // reboot flag, and the detail fragments built below; those without one
                            // get only name, exportable and value.
                            if (attributeEnumerator.Current.PropertyDescription != null) {
                                string possibleValuesStr = string.Empty;
                                string possibleValuesSeparatorStr = string.Empty;
                                string measuringUnitStr = string.Empty;
                                string exportableStr = string.Empty;

                                string attrReadOnlyStr = string.Format(" readonly='{0}'", attributeEnumerator.Current.PropertyDescription.ReadOnly);
                                string rebootStr = attributeEnumerator.Current.PropertyDescription.IsRebootRequired ? " rebootrequired='True'" : "";

                                // Possible values come from the explicit list; otherwise from an
                                // integer range "min - max" when neither bound is Int32.MinValue,
                                // for example "0 - 100"; otherwise from a size range "min : max"
                                // when MinSize is at least zero and MaxSize is not Int32.MaxValue,
                                // for example "1 : 32".
                                if (attributeEnumerator.Current.PropertyDescription.PropertyAttributeIncluded) {
                                    if (IncludePossibleValues) {
                                        if (!string.IsNullOrEmpty(attributeEnumerator.Current.PropertyDescription.PossibleValues)) {
                                            possibleValuesStr = string.Format(" possiblevalues='{0}'", StringUtility.ToXml(attributeEnumerator.Current.PropertyDescription.PossibleValues));
                                            // The separator is written only when it differs from
                                            // the default ','.
                                            if (attributeEnumerator.Current.PropertyDescription.PossibleValueSeparator != ',') {
                                                possibleValuesSeparatorStr = string.Format(@" possiblevalueseparator='{0}'", attributeEnumerator.Current.PropertyDescription.PossibleValueSeparator);
                                            }
                                        }
                                        else if (attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MinValue != Int32.MinValue
                                                && attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MaxValue != Int32.MinValue) {
                                            possibleValuesStr = string.Format(" possiblevalues='{0} - {1}'", attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MinValue, attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MaxValue);
                                        }
                                        else if (attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MinSize >= 0
                                                && attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MaxSize != Int32.MaxValue) {
                                            possibleValuesStr = string.Format(" possiblevalues='{0} : {1}'", attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MinSize, attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MaxSize);
                                        }
                                    }

                                    if (IncludeMeasuringUnits
                                        && string.Empty != attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MeasuringUnit) {
                                        measuringUnitStr = string.Format(" measuringunit='{0}'", attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MeasuringUnit);
                                    }
                                }

                                // export.order is added only for exportable attributes whose order
                                // is not -1.
                                if (IncludeExportable) {
                                    exportableStr = string.Format(" exportable='{0}'", attributeEnumerator.Current.AttributeInfo.IsExportable.ToString());
                                    if (attributeEnumerator.Current.AttributeInfo.IsExportable
                                        && -1 != attributeEnumerator.Current.AttributeInfo.ExportOrder) {
                                        exportableStr += string.Format(" export.order='{0}'", attributeEnumerator.Current.AttributeInfo.ExportOrder);
                                    }
                                }

                                if (attributeEnumerator.Current.Status != AttributeStatus.notwritable && attributeEnumerator.Current.Status != AttributeStatus.ok) {
                                    messageResponse.AppendLine(string.Format(@"<attribute name='{0}' stat='{1}'></attribute>", attributeEnumerator.Current.AttributeInfo.Name, Convert.ToString(attributeEnumerator.Current.Status)));
                                }
                                else {
                                    // Format slots 6 and 7 place readonly and the reboot flag
                                    // inside the start tag after the other fragments, with slot 5,
                                    // the value, as element content. Example: <attribute name='a'
                                    // readonly='False'>5</attribute>.
                                    messageResponse.AppendLine(string.Format(@"<attribute name='{0}'{1}{2}{3}{4}{6}{7}>{5}</attribute>", attributeEnumerator.Current.AttributeInfo.Name, possibleValuesStr, possibleValuesSeparatorStr, measuringUnitStr, exportableStr, attributeValue, attrReadOnlyStr, rebootStr));
                                }
                            }
                            else {
                                string strExportable = string.Empty;
                                if (IncludeExportable) {
                                    strExportable = string.Format(" exportable='{0}'", attributeEnumerator.Current.AttributeInfo.IsExportable.ToString());
                                    if (attributeEnumerator.Current.AttributeInfo.IsExportable
                                        && -1 != attributeEnumerator.Current.AttributeInfo.ExportOrder) {
                                        strExportable += string.Format(" export.order='{0}'", attributeEnumerator.Current.AttributeInfo.ExportOrder);
                                    }
                                }

                                if (attributeEnumerator.Current.Status != AttributeStatus.notwritable && attributeEnumerator.Current.Status != AttributeStatus.ok) {
                                    messageResponse.AppendLine(String.Format(@"<attribute name='{0}' stat='{1}'></attribute>", attributeEnumerator.Current.AttributeInfo.Name, Convert.ToString(attributeEnumerator.Current.Status)));
                                }
                                else {
                                    messageResponse.AppendLine(String.Format(@"<attribute name='{0}'{1} >{2}</attribute>", attributeEnumerator.Current.AttributeInfo.Name, strExportable, attributeValue));
                                }
                            }
                        }
                    }
                    else if (outputFormat == ResquestOutputFormat.text) {
                        if (m_ParentName != null) {
                            componentName = m_ParentName;
                        }
                        else {
                            componentName = m_Name;
                        }

                        if (componentName.EndsWith(":0")) { componentName = componentName.Remove(componentName.Length - 2); }

                        if (m_ParentName != null) {
                            componentName = string.Format("{0}.{1}.{2}", componentName, m_Name, attributeEnumerator.Current.AttributeInfo.Name);
                        }
                        else {
                            componentName = string.Format("{0}.{1}", componentName, attributeEnumerator.Current.AttributeInfo.Name);
                        }
                        // Inactive descriptions produce no text at all. A non-ok status other than
                        // notwritable writes the bare path without a value and logs it at
                        // information level.
                        if (attributeEnumerator.Current.PropertyDescription == null || attributeEnumerator.Current.PropertyDescription.IsActive) {
                            if (attributeEnumerator.Current.Status != AttributeStatus.ok) {
                                if (attributeEnumerator.Current.Status != AttributeStatus.notwritable && attributeEnumerator.Current.Status != AttributeStatus.notwritable) {
                                    messageResponse.AppendLine(componentName);
                                    IonLogger.GetInstance().Log(TraceModule.WEBSERVER, TraceLevel.INFORMATION, "Error in attribute: {0}. Status is: {1}", componentName, attributeEnumerator.Current.Status);
                                }
                            }
                            else {
                                // An ok attribute writes path=value, followed by optional detail
                                // lines; text output has no size-range case, unlike XML.
                                messageResponse.AppendLine(string.Format("{0}={1}", componentName, attributeValue));

                                if (attributeEnumerator.Current.PropertyDescription != null) {
                                    if (attributeEnumerator.Current.PropertyDescription.PropertyAttributeIncluded) {
                                        if (IncludePossibleValues) {
                                            string possibleValuesStr = attributeEnumerator.Current.PropertyDescription.PossibleValues;
                                            if (!string.IsNullOrEmpty(possibleValuesStr)) {
                                                messageResponse.AppendLine(string.Format("{0}.possiblevalues={1}", componentName, possibleValuesStr));
                                            }
                                            else if (attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MinValue != Int32.MinValue
                                                  && attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MaxValue != Int32.MinValue) {
                                                messageResponse.AppendLine(string.Format("{0}.possiblevalues={1} - {2}", componentName,
                                                    attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MinValue,
                                                    attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MaxValue));
                                            }
                                        }

                                        if (IncludeMeasuringUnits
                                              && string.Empty != attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MeasuringUnit) {
                                            messageResponse.AppendLine(string.Format("{0}.measuringunit='{1}'", componentName, attributeEnumerator.Current.PropertyDescription.PropertyAttribute.MeasuringUnit));
                                        }
                                    }

                                    if (IncludeExportable) {
                                        messageResponse.AppendLine(string.Format("{0}.exportable='{1}'", componentName, attributeEnumerator.Current.AttributeInfo.IsExportable));
                                        if (attributeEnumerator.Current.AttributeInfo.IsExportable
                                            && -1 != attributeEnumerator.Current.AttributeInfo.ExportOrder) {
                                            messageResponse.AppendLine(string.Format("export.order='{0}'", attributeEnumerator.Current.AttributeInfo.ExportOrder));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                if (outputFormat == ResquestOutputFormat.xml) {
                    messageResponse.AppendLine("</attributes>");
                }
            }

            // Subcomponents follow this component's attributes and, in XML, sit inside its
            // component element. Each renders through its own ToString(format), so exclusion
            // applies per subcomponent.
            if (m_Subcomponents.Count > 0) {
                Dictionary<string, HttpComponent>.Enumerator enumeratorSubComponent = m_Subcomponents.GetEnumerator();
                while (enumeratorSubComponent.MoveNext()) {
                    messageResponse.AppendLine(enumeratorSubComponent.Current.Value.ToString(outputFormat));
                }
            }

            if (outputFormat == ResquestOutputFormat.xml) {
                messageResponse.AppendLine("</component>");
            }
            return messageResponse.ToString();
        }

        /// <summary>
        /// Plain path=value rendering that ignores output format and exclusion flags. Password
        /// attributes are masked by their metadata flag alone, without any role test.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            string componentName;
            if (m_Attributes.Count > 0) {
                List<HttpAttribute>.Enumerator enumerator = m_Attributes.GetEnumerator();

                while (enumerator.MoveNext()) {
                    if (m_ParentName != null) {
                        componentName = m_ParentName;
                    }
                    else {
                        componentName = m_Name;
                    }
                    if (componentName.EndsWith(":0")) { componentName = componentName.Remove(componentName.Length - 2); }
                    if (m_ParentName != null) {
                        componentName = string.Format("{0}.{1}.{2}", componentName, m_Name, enumerator.Current.AttributeInfo.Name);
                    }
                    else {
                        componentName = string.Format("{0}.{1}", componentName, enumerator.Current.AttributeInfo.Name);
                    }
                    if (!enumerator.Current.AttributeInfo.IsPassword) {
                        sb.AppendLine(string.Format("{0}={1}", componentName, Convert.ToString(enumerator.Current.Value)));
                    }
                    else {
                        sb.AppendLine(string.Format("{0}=********", componentName));
                    }
                    if (m_Subcomponents.Count > 0) {
                        Dictionary<string, HttpComponent>.Enumerator enumeratorSubComponent = m_Subcomponents.GetEnumerator();
                        while (enumeratorSubComponent.MoveNext()) {
                            sb.AppendLine(enumeratorSubComponent.Current.Value.ToString());
                        }
                    }
                }
            }
            else {
                // With no attributes of its own, the component renders only its subcomponents,
                // appended without extra line breaks.
                if (m_Subcomponents.Count > 0) {
                    Dictionary<string, HttpComponent>.Enumerator enumeratorSubComponent = m_Subcomponents.GetEnumerator();
                    while (enumeratorSubComponent.MoveNext()) {
                        sb.Append(enumeratorSubComponent.Current.Value.ToString());
                    }
                }
            }
            return sb.ToString();
        }
        #endregion

        #region Properties
        public string Name {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Parent and name joined by a dot, for example "c:0" and "s" give "c:0.s". The service
        /// methods build property keys from this value.
        /// </summary>
        public string FullName {
            get {
                if (m_ParentName != null) {
                    return (m_ParentName + "." + m_Name);
                }
                return (m_Name);
            }
        }

        /// <summary>
        /// Number of attributes, the same value GetAttributeCount returns.
        /// </summary>
        public Int32 Count {
            get { return m_Attributes.Count; }
        }

        public Int32 SubComponentCount {
            get {
                if (m_Subcomponents == null) {
                    return (0);
                }
                return (m_Subcomponents.Count);
            }
        }

        /// <summary>
        /// True once this component's own attributes reference two different service identifiers;
        /// subcomponents are not considered, and no attributes gives false.
        /// </summary>
        public bool IsMultiService {
            get {
                string serviceIdentifier = null;
                foreach (HttpAttribute attribute in m_Attributes) {
                    if (serviceIdentifier == null) {
                        serviceIdentifier = attribute.AttributeInfo.IonServiceIdentifier;
                    }
                    else if (string.Compare(serviceIdentifier, attribute.AttributeInfo.IonServiceIdentifier) != 0) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Read-only; it is set only through Initialize and cleared by Reset.
        /// </summary>
        public HttpComponentInfo ComponentInfo {
            get { return m_ComponentInfo; }
        }

        public bool IncludePossibleValues {
            get { return m_IncludePossibleValues; }
            set { m_IncludePossibleValues = value; }
        }

        public bool IncludeExportable {
            get { return m_IncludeExportable; }
            set { m_IncludeExportable = value; }
        }

        public bool IncludeMeasuringUnits {
            get { return m_IncludeMeasuringUnits; }
            set { m_IncludeMeasuringUnits = value; }
        }

        public bool ExcludeFromTransaction {
            get { return m_ExcludeFromTransaction; }
            set { m_ExcludeFromTransaction = value; }
        }

        public bool ExcludeAttributesFromTransaction {
            get { return m_ExcludeAttributesFromTransaction; }
            set { m_ExcludeAttributesFromTransaction = value; }
        }

        #endregion

        #region IResettable

        /// <summary>
        /// Returns every attribute and every direct subcomponent to their pools and clears all
        /// state, including flags, so the object can be initialized again. Attributes are checked
        /// in once through the list, since the index holds the same objects. A subcomponent must
        /// not be used elsewhere after its parent is reset.
        /// </summary>
        public void Reset() {
            m_Name = null;
            m_ParentName = null;
            foreach (HttpAttribute attribute in m_Attributes) {
                WebServerService.HttpAttributePool.Checkin(attribute);
            }
            m_Attributes.Clear();
            m_AttributesIndex.Clear();
            foreach (HttpComponent component in m_Subcomponents.Values) {
                WebServerService.HttpComponentPool.Checkin(component);
            }
            m_Subcomponents.Clear();
            m_ComponentInfo = null;
            m_IncludePossibleValues = false;
            m_IncludeExportable = false;
            m_IncludeMeasuringUnits = false;
            m_ExcludeFromTransaction = false;
            m_ExcludeAttributesFromTransaction = false;
        }

        #endregion
    }
}
