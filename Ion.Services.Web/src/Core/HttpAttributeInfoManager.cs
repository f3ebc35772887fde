/*
 * Keeps one shared registry that maps component names to HttpComponentInfoCollection objects and
 * event names to HttpEventInfo objects, and answers HTTP-side lookups from it. GetInstance builds
 * the single instance and, through Initialize, loads the event definitions from the embedded
 * HttpAttributes resource and subscribes to the service manager's attribute-update event.
 * Component collections are not loaded at start: they appear when BuildHttpComponentCollections
 * runs, when a lookup asks for a name not yet stored, or when the update handler rebuilds one. The
 * lookups parse names of the form 'component_identifier:board', and the listener board id from the
 * call context's 'tid' entry can hide instances from their results. Creating or changing a
 * collection fires a System/ComponentsChange event through EventManager.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Security.Principal;
using System.Xml;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core;

using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Web.Core
{
    public class HttpAttributeInfoManager
    {
        private static HttpAttributeInfoManager m_manager; //singlton
        /// <summary>
        /// Guards only the creation in GetInstance; the dictionaries below are concurrent and take
        /// no lock of their own.
        /// </summary>
        private static readonly object s_Lock = new object();
        /// <summary>
        /// Keyed by the bare component name, the text before any '_' or ':' (for 'PORT_3:2' the key
        /// is 'PORT'); an entry is overwritten whenever CreateHttpComponentInfoCollection builds a
        /// valid collection for that key.
        /// </summary>
        private readonly ConcurrentDictionary<string, HttpComponentInfoCollection> m_ComponentInfoCollection = new ConcurrentDictionary<string, HttpComponentInfoCollection>();
        /// <summary>
        /// Filled once from the resource XML; the first event with a given name is kept and later
        /// duplicates are only logged.
        /// </summary>
        private readonly ConcurrentDictionary<string, HttpEventInfo> m_EventInfoCollection = new ConcurrentDictionary<string, HttpEventInfo>();
        /// <summary>
        /// Private so that instances come only from GetInstance, which runs Initialize before
        /// publishing.
        /// </summary>
        private HttpAttributeInfoManager()
        {
        }

        /// <summary>
        /// The null check is repeated inside the lock, so only one caller builds and initializes the instance.
        /// </summary>
        public static HttpAttributeInfoManager GetInstance()
        {
            if (m_manager == null)
            {
                lock (s_Lock)
                {
                    if (m_manager == null)
                    {
                        HttpAttributeInfoManager manager = new HttpAttributeInfoManager();
                        // Initialize runs before the assignment, so a caller that sees a non-null
                        // manager gets one whose events are loaded and whose update handler is
                        // attached.
                        manager.Initialize();
                        m_manager = manager;
                    }
                }
            }
            return m_manager;
        }

        /// <summary>
        /// Builds a collection for every name the service manager reports; GetParamList and
        /// GetSchema see only collections created here, by the on-demand lookups or by the update
        /// handler, since Initialize loads events only.
        /// </summary>
        public void BuildHttpComponentCollections()
        {
            CreateHttpComponentInfoCollections();
        }
   
        /// <summary>
        /// Reads event definitions from an XML string; element names are compared
        /// case-insensitively, a &lt;component&gt; element is skipped with its whole subtree, and
        /// each &lt;event&gt; element is handed to HttpEventInfo, which reads it from the reader's
        /// current position.
        /// </summary>
        public void LoadHttpAttributes(string httpAttributes)
        {
            using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(httpAttributes)))
            {
                 // With no resolver and DTDs prohibited, a document carrying a DTD makes XmlReader
                 // throw XmlException instead of processing it.
                 XmlReaderSettings settings = new XmlReaderSettings()
                {
                    XmlResolver = null,
                    DtdProcessing = DtdProcessing.Prohibit
                };
                 using (XmlReader reader = XmlReader.Create(stream, settings))
                 {
                     // Positions the reader on the root element, so the first Read in the loop
                     // moves to its children.
                     reader.MoveToContent();
                     while (reader.Read())
                     {
                         if (reader.NodeType == XmlNodeType.Element)
                         {
                             if (string.Compare(reader.Name, "component", true) == 0)
                             {
                                 reader.Skip();
                             }
                                 else if (string.Compare(reader.Name, "event", true) == 0)
                             {
                                 //this is event
                                 HttpEventInfo eventInfo = new HttpEventInfo(reader);
                                 // TryAdd keeps the first event of a name; a duplicate is logged
                                 // as a warning and dropped.
                                 if (!m_EventInfoCollection.TryAdd(eventInfo.Name, eventInfo))
                                 {
                                     IonLogger.GetInstance().Log(TraceModule.IONHTTPSERVER, TraceLevel.Warning, "LoadHttpAttributes: Invalid event name: " + eventInfo.Name);
                                 }
                             }
                         }
                     }
                 }
            }
        }

        /// <summary>
        /// Builds a comma-separated list of name patterns, one or two per stored collection.
        /// Example: collection 'HOSTAPP' with no instances and MustIncludeBoardId gives
        /// 'HOSTAPP:*.*'; 'PORT' with instances, no board id and subcomponents gives 'PORT_*.*' and
        /// then 'PORT_*.*.*'.
        /// </summary>
        public string GetParamList()
        {
            var stringBuilder = new StringBuilder();
            foreach (HttpComponentInfoCollection collection in m_ComponentInfoCollection.Values)
            {
                var name = collection.Name ?? "";

                // The two branches cover every count, so each collection adds exactly one base
                // pattern; the underscore form marks collections that have named instances.
                if (collection.InstanceNames.Count == 0)
                {
                    name += (collection.MustIncludeBoardId ? ":*" : "") + ".*";
                    stringBuilder.AppendFormat("{0},", name);
                }
                else if (collection.InstanceNames.Count > 0)
                {
                    name += "_*" + (collection.MustIncludeBoardId ? ":*" : "") + ".*";
                    stringBuilder.AppendFormat("{0},", name);
                }
                if (collection.HasSubComponents)
                {
                    // Extends the already built name, so the subcomponent pattern is the base
                    // pattern plus '.*'.
                    name += ".*";
                    stringBuilder.AppendFormat("{0},", name);
                }
            }
            if (stringBuilder.Length > 0)
            {
                // Drops the trailing comma; with no collections the result is an empty string.
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes XML-like text describing the components, subcomponents and public attributes the
        /// request's user may read. A component is listed only when one of its own attributes
        /// supports the current product and the user holds a get role on some attribute, its own or
        /// a subcomponent's.
        /// </summary>
        public string GetSchema(HttpRequestArgs args)
        {
            // Prefixes already written in '[index]' form; the set is shared across all
            // collections, so only the first instance per prefix is described.
            HashSet<string> exportedComponentStatViewNames = new HashSet<string>();

            StringBuilder b = new StringBuilder();
            b.AppendLine("<components>");
            foreach ( var hcic in m_ComponentInfoCollection.Values)
            {
                foreach(var component in hcic.GetHttpComponentInfoList("*"))
                {
                    if (component.IsCurrentProductSupported && component.IsInRole(args.User, true))
                    {
                        bool isLongFormatName = false;
                        //If the component name is switched to non long format dynamically (like GenerateColumnInfoForStats in
                        //HistoryService), need to handle them.
                        string[] tokens = component.Name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                        // A name with an underscore is treated as one instance of many. Example:
                        // 'PORT_1' then 'PORT_2': the first writes <component name='PORT_[index]'>
                        // with its own attributes and records 'PORT'; the second hits continue and
                        // writes nothing, not even its attributes.
                        if (tokens.Length > 1)
                        {
                            if (exportedComponentStatViewNames.Contains(tokens[0]))
                            {
                               continue; 
                            }
                            else
                            {
                                isLongFormatName = true;
                            }
                        }
                        if (!isLongFormatName)
                        {
                            b.AppendLine(string.Format("<component name='{0}' exportable='{1}'>", component.Name, component.IsExportable)); 
                        } 
                        else
                        {
                            b.AppendLine(string.Format("<component name='{0}' exportable='{1}'>", tokens[0]+"_"+"[index]", component.IsExportable)); 
                            exportedComponentStatViewNames.Add(tokens[0]);
                        }
                        // '*' returns only public attributes; each is listed when the user holds
                        // its get role, with the get and set roles shown together as 'get/set'.
                        foreach (var attribute in component.GetAttributeInfoList("*"))
                        {
                            if (args.User.IsInRole(attribute.GetAccessRole(true)))  //we are not supporting set in schema yet.
                            {
                                // A supported.version of -1 is written as 'all'; export.order
                                // appears only for exportable attributes whose ExportOrder is not
                                // -1.
                                b.AppendLine(string.Format("<attribute name='{0}' access.role='{1}/{2}' exportable='{3}' supported.version='{4}' {5}/>", attribute.Name, attribute.GetAccessRole(true), attribute.GetAccessRole(false), attribute.IsExportable, attribute.SupportedVersion == -1 ? "all" : attribute.SupportedVersion.ToString(),
(!attribute.IsExportable || (-1 == attribute.ExportOrder)) ? string.Empty : string.Format("export.order='{0}'", attribute.ExportOrder)));
                            }
                        }

                        if (component.GetSubcomponentInfoList("*") != null)
                        {
                            foreach (var subcomponent in component.GetSubcomponentInfoList("*"))
                            {
                                // Subcomponents are filtered by get role the same way; their
                                // attributes carry is.public instead of access.role and write
                                // SupportedVersion as the raw number.
                                if (subcomponent.IsInRole(args.User, true))
                                {
                                    b.AppendLine(string.Format("<subcomponent name='{0}' exportable='{1}'>", subcomponent.Name, subcomponent.IsExportable));
                                    foreach (var attribute in subcomponent.GetAttributeInfoList("*"))
                                    {
                                        if (args.User.IsInRole(attribute.GetAccessRole(true)))  //we are not supporting set in schema yet.
                                        {
                                            b.AppendLine(string.Format("<attribute name='{0}' is.public='{1}' exportable='{2}' supported.version='{3}' {4}/>", attribute.Name, attribute.IsPublic, attribute.IsExportable,
                                                attribute.SupportedVersion,
                                                        (!attribute.IsExportable || (-1 == attribute.ExportOrder)) ? string.Empty : string.Format("export.order='{0}'", attribute.ExportOrder)));
                                        }
                                    }
                                    b.AppendLine("</subcomponent>");
                                }
                            }
                        }
                        b.AppendLine("</component>");
                    }
                }
            }
            b.AppendLine("</components>");

            return b.ToString();
        }

        /// <summary>
        /// Resolves a requested name to its collection and appends the names of the matching
        /// instances to the caller's list, which is not cleared first. Returns the collection even
        /// when nothing matched, and null only when no valid collection exists for the component.
        /// </summary>
        public HttpComponentInfoCollection GetComponentInfoCollection(string name, List<string> instances)
        {
            string component;
            string boardId = "0";
            bool hasIdentifier = false;

            // Parsing example: 'PORT_3:2' gives component 'PORT', identifier '3', board '2';
            // 'HOSTAPP:1000' gives component 'HOSTAPP', no identifier, board '1000'; with no ':'
            // the board stays '0'. Only the text between the first and second '_' is read as the
            // identifier. An empty name leaves tokens empty, and tokens[0] then throws
            // IndexOutOfRangeException.
            string[] tokens = name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            string[] tokens2;
            if (tokens.Length > 1)
            {
                //This is the input component name using long format
                hasIdentifier = true;
                tokens2 = tokens[1].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens2.Length > 1)
                {
                    boardId = tokens2[1];
                }
                component = tokens[0];
            }
            else
            {
                //This is the input component name not using long format
                hasIdentifier = false;
                tokens2 = tokens[0].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens2.Length > 1)
                {
                    boardId = tokens2[1];
                }
                component = tokens2[0];
            }       
            HttpComponentInfoCollection coll = null;
            if (!m_ComponentInfoCollection.TryGetValue(component, out coll))  //this could be a column collection if it comes from HistoryCoreCollection
            {
                //This is an alter acquired component that is not in the HttpAttributeInfoManager.
                coll = CreateHttpComponentInfoCollection(component);
            }
            if (coll != null)
            {
                // The listener board id comes from the ListenerBindingInfo in the call context's
                // 'tid' entry; with no entry, or board 0, it stays 0, which always passes the
                // filter below.
                int listenerBoardId = 0;
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    ListenerBindingInfo bindingInfo = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                    if (bindingInfo.BoardId != 0)
                    {
                        listenerBoardId = bindingInfo.BoardId;
                    }
                }

                //the list we are getting is for GetHttpComponentAttribute so we can include the current boards only.
                foreach (HttpComponentInfo h in coll.GetHttpComponentInfoList(boardId))
                {
                    // An instance is kept when the listener board is below 1000, when the request
                    // names board '0' or '*', or when
                    // ServiceManager.IsComponentInstanceNameCompatibleWithBoard accepts it.
                    // Example: listener 1000 and request board '2' keep only the instances that
                    // method accepts.
                    if (listenerBoardId < 1000 || !(boardId != "0" && boardId != "*") || ServiceManager.IsComponentInstanceNameCompatibleWithBoard(h.Name, listenerBoardId, false))
                    {
                        string componentName;
                        if (hasIdentifier)
                        {
                            var identifier = tokens2[0];
                            // Identifier '*', as in 'PORT_*', takes every instance on the board
                            // without a name check.
                            if (identifier == "*")
                            {
                                instances.Add(h.Name);
                                continue;
                            }
                            // Prefix match: identifier '3' gives 'PORT_3', or 'PORT_3:' when board
                            // ids are part of names, so 'PORT_3:2' matches; without an identifier
                            // the prefix is the bare component name.
                            componentName = component + "_" + identifier + (coll.MustIncludeBoardId ? ":" : "");
                        }
                        else
                        {
                            componentName = component + (coll.MustIncludeBoardId ? ":" : "");
                        }
                        if (h.Name.StartsWith(componentName))
                        {
                            instances.Add(h.Name);
                        }
                    }
                }
            }
            return coll;
        }

        /// <summary>
        /// Resolves one exact component instance, parsing the name as GetComponentInfoCollection
        /// does, and returns null when the collection, the board bucket or the instance is missing,
        /// or when the listener board filter rejects it.
        /// </summary>
        public HttpComponentInfo GetComponentInfo(string name)
        {
            string component;
            string boardId = "0";
            bool hasIdentifier;

            string[] tokens = name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 1)
            {
                hasIdentifier = true;
                string[] tokens2 = tokens[1].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens2.Length > 1)
                {
                    boardId = tokens2[1];
                }
                component = tokens[0];
            }
            else
            {
                hasIdentifier = false;
                string[] tokens2 = tokens[0].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                if (tokens2.Length > 1)
                {
                    boardId = tokens2[1];
                }
                component = tokens2[0];
            }           

            string ionComponentName;
            HttpComponentInfoCollection coll = null;
            if (!m_ComponentInfoCollection.TryGetValue(component, out coll))
            {
                coll = CreateHttpComponentInfoCollection(component); 
            } 
            if (coll != null)
            {
                if (hasIdentifier)
                {
                    var identifierToken = tokens[1];
                    var identifier = identifierToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    // Builds the stored name: 'PORT_3:2' stays 'PORT_3:2' when board ids are part
                    // of names and becomes 'PORT_3' otherwise; a request without a board, such as
                    // 'PORT_3', looks for 'PORT_3:0' in board '0'.
                    ionComponentName = component + "_" + identifier + (coll.MustIncludeBoardId ? ":" + boardId : "");
                }
                else
                {
                    ionComponentName = component + (coll.MustIncludeBoardId ? ":" + boardId : "");
                }
                // The parsed board is the bucket key, so a board-less request searches board '0'
                // only.
                HttpComponentInfo info = coll.GetHttpComponentInfo(boardId, ionComponentName); 
                if (info != null)
                {
                    //Only when listener is a local port specific listener (BoardID != 0), pass this check
                    int listenerBoardId = 0;
                    if (AltetixCallContext.GetInstance()["tid"] != null)
                    {
                        ListenerBindingInfo bindingInfo = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                        if (bindingInfo.BoardId != 0)
                        {
                            listenerBoardId = bindingInfo.BoardId;
                        }
                    }
                    // Applies the same board filter as GetComponentInfoCollection, written as its
                    // negation.
                    if (listenerBoardId >= 1000 && boardId != "0" && boardId != "*" && !ServiceManager.IsComponentInstanceNameCompatibleWithBoard(info.Name, listenerBoardId, false)) {
                        return null;
                    }

                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown name; events come only from LoadHttpAttributes.
        /// </summary>
        public HttpEventInfo GetEventInfo(string name)
        {
            if (m_EventInfoCollection.ContainsKey(name))
            {
                return m_EventInfoCollection[name];
            }
            return null;
        }

        /// <summary>
        /// Finds the HTTP service that owns a component or event name. The key is the text before
        /// the first '.' or '_', e.g. 'PORT_3.speed' gives 'PORT'. Component collections are
        /// checked before events, and only collections already stored are consulted; nothing is
        /// created here.
        /// </summary>
        public HttpService GetHttpService(string name)
        {
            if (name == null || name == string.Empty)
            {
                return null;
            }
            //to find the associated http service object, we need to get the component name from name passed in.
            string[] tokens = name.Split(new char[] { '.', '_' });
            string compName = tokens[0];
            HttpComponentInfoCollection coll = null;
            if (m_ComponentInfoCollection.TryGetValue(tokens[0], out coll))
            {
                return HttpServicesManager.GetInstance().GetHttpService(coll.HttpServiceIdentifier);
            }
            else if (m_EventInfoCollection.ContainsKey(compName))
            {
                HttpEventInfo info = m_EventInfoCollection[compName];
                return HttpServicesManager.GetInstance().GetHttpService(info.HttpServiceIdentifier);
            }

            return null;
        }

        /// <summary>
        /// Called once from GetInstance before the instance is published; it loads events only and
        /// leaves component collections to BuildHttpComponentCollections and the on-demand paths.
        /// </summary>
        private void Initialize()
        {
            LoadHttpAttributes(Resource.HttpAttributes);
            ServiceManager.GetInstance().OnAlternatePropertyAttributesUpdated += new AlternatePropertyAttributesUpdated(HttpAttributeInfoManager_OnAlternatePropertyAttributesUpdated);
        }

        /// <summary>
        /// Rebuilds the collection for the updated component and reports the difference as a
        /// ComponentsChange event with 'added', 'removed' and 'updated' lists.
        /// </summary>
        private void HttpAttributeInfoManager_OnAlternatePropertyAttributesUpdated(string name, ComponentAttributeAction action)
        {
            // example : HOSTAPP.1:1000.*
            string[] tokens = name.Split('.');
            if (tokens.Length == 0 || String.IsNullOrEmpty(tokens[0]))
            {
                IonLogger.GetInstance().Log(TraceModule.IONHTTPSERVER, TraceLevel.Warning, "HttpAttributeInfoManager_OnAlternatePropertyAttributesUpdated: Invalid component name: " + name);
                return;
            }

            // Reduces the first dot-separated part to the bare component name: 'HOSTAPP.1:1000.*'
            // gives 'HOSTAPP', and 'PORT_3:2.*' gives 'PORT'.
            string[] tokens2 = tokens[0].Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens2.Length == 0 || String.IsNullOrEmpty(tokens2[0]))
            {
                IonLogger.GetInstance().Log(TraceModule.IONHTTPSERVER, TraceLevel.Warning, "HttpAttributeInfoManager_OnAlternatePropertyAttributesUpdated: Invalid component name: " + name);
                return;
            }
            string component = tokens2[0];

            HttpComponentInfoCollection oldCollection;
            // Captured before the rebuild so that the old instance lists stay available for the
            // comparison below.
            m_ComponentInfoCollection.TryGetValue(component, out oldCollection);

            // This replaces the dictionary entry when the new collection is valid. An invalid
            // result removes the old entry, so the re-read below returns no collection.
            if (CreateHttpComponentInfoCollection(component) == null)
            {
                HttpComponentInfoCollection removed;
                m_ComponentInfoCollection.TryRemove(component, out removed);
            }

            HttpComponentInfoCollection collection ;
            m_ComponentInfoCollection.TryGetValue(component, out collection);

            List<string> addedComponents = new List<string>();
            List<string> updatedComponents = new List<string>();
            List<string> removedComponents = new List<string>();

            if (collection != null)
            {
                if (oldCollection != null)
                {
                    // Compares instance names and 'instance.sub' names together using set
                    // difference, so duplicates collapse. Example: old {PORT_1, PORT_2} and new
                    // {PORT_2, PORT_3} give removed PORT_1 and added PORT_3.
                    List<string> compList = new List<string>(oldCollection.InstanceNames);
                    compList.AddRange(oldCollection.InstanceSubNames);
                    List<string> compNewList = new List<string>(collection.InstanceNames);
                    compNewList.AddRange(collection.InstanceSubNames);

                    removedComponents.AddRange(compList.Except(compNewList));  //old - new, removed
                    addedComponents.AddRange(compNewList.Except(compList));  //new - old, add

                    if (removedComponents.Count == 0 && addedComponents.Count == 0)
                    {
                        // Identical names on both sides still count as a change: the raw first
                        // part of the updated name, such as 'HOSTAPP' or 'PORT_3:2', is reported
                        // as updated.
                        updatedComponents.Add(tokens[0]);
                    }
                }
                else
                {
                    // A component with no earlier collection reports only its instance names as
                    // added, not its subcomponent names. In this case
                    // CreateHttpComponentInfoCollection has already fired its own 'added' event
                    // with every component name, so two events go out.
                    addedComponents.AddRange(collection.InstanceNames);
                }
            }
            else
            {
                if (oldCollection != null)
                {
                    // A collection that disappeared reports all its old instance and subcomponent
                    // names as removed.
                    removedComponents.AddRange(oldCollection.InstanceNames);
                    removedComponents.AddRange(oldCollection.InstanceSubNames); 
                }
            }
            if (addedComponents.Count > 0 || removedComponents.Count > 0 || updatedComponents.Count > 0)
            {
                // All three lists are attached every time, empty ones included.
                EventManagerArgs eventArgs = new EventManagerArgs(GetType().Name);
                eventArgs["removed"] = removedComponents;
                eventArgs["updated"] = updatedComponents;
                eventArgs["added"] = addedComponents;

                // Fire ComponentsChange event to alert services when component changes.
                EventManager.GetInstance().Fire(this, "System/ComponentsChange", eventArgs);
            }
        }

        /// <summary>
        /// Builds a collection for one component name and stores it under that name only when it is
        /// valid, overwriting any earlier one; an invalid result returns null and leaves an
        /// existing entry in place. An 'added' ComponentsChange event listing every component name
        /// across all boards fires only when the name was not stored before.
        /// </summary>
        private HttpComponentInfoCollection CreateHttpComponentInfoCollection(string name)
        {
            List<string> addedComponents = new List<string>();
            bool bExists = false;
            // Checked before the store below, so a rebuild of a name that is already stored fires
            // no event here.
            if (m_ComponentInfoCollection.ContainsKey(name))
            {
                bExists = true;
            }
            HttpComponentInfoCollection collection = new HttpComponentInfoCollection(name);
            if (collection.IsValid)
            {
                m_ComponentInfoCollection[name] = collection;
                foreach (HttpComponentInfo h in collection.GetHttpComponentInfoList("*"))
                {
                    addedComponents.Add(h.Name);
                }
            }
            else
            {
                collection = null;  
            }
            if (collection != null && !bExists)
            {
                EventManagerArgs eventArgs = new EventManagerArgs(GetType().Name);
                eventArgs["added"] = addedComponents;
                EventManager.GetInstance().Fire(this, "System/ComponentsChange", eventArgs);
            }
            return collection;
        }

        /// <summary>
        /// Runs the single-name build for each name the service manager reports; invalid names
        /// leave no entry.
        /// </summary>
        private void CreateHttpComponentInfoCollections()
        {
            foreach (string s in ServiceManager.GetAlternatePropertyAttributeNames())
            {
                CreateHttpComponentInfoCollection(s);
            }
        }
    }
}
