/*
 * Groups every instance the service manager reports for one component name, indexed first by board
 * id string and then by instance name. The constructor does all the work. If the service manager
 * reports no collection, the object stays empty with IsValid false and service 'error'. Otherwise
 * it builds one HttpComponentInfo per AlternatePropertyAttribute and records instance names,
 * 'instance.sub' names, the board-id flag and the owning HTTP service. The class has no update
 * path of its own; HttpAttributeInfoManager builds a whole new collection when the component
 * changes.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Web.Core
{
    public class HttpComponentInfoCollection
    {
        private readonly string m_Name;
        private string m_HttpService;
        private bool m_MustIncludeBoardId;
        private bool m_HasSubComponent;
        private readonly bool m_IsValid = true;
        private readonly List<string> m_InstanceNames = new List<string>();
        private readonly List<string> m_InstancesSubNames = new List<string>();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, HttpComponentInfo>> m_HttpComponentInfoByBoard = new ConcurrentDictionary<string, ConcurrentDictionary<string, HttpComponentInfo>>(); // board id -> name -> HttpComponentInfo

        public HttpComponentInfoCollection(string name)
        {
            m_Name = name;

            m_IsValid = ServiceManager.IsAlternateComponentCollectionExists(name);
            if (!m_IsValid)
            {
                m_HttpService = "error";
                return;
            }

            InternalInitialize(name);
        }

        private void InternalInitialize(string name)
        {
            IEnumerable<AlternatePropertyAttribute> listAltPropAtts = ServiceManager.GetAlternatePropertyAttributes(name);// Server side ION API access
            if (listAltPropAtts != null)
            {
                // Together with the check further down, the flag ends up equal to the last
                // attribute's MustIncludeBoardId in both cases; e.g. true then false gives false.
                bool hasMultipleInstances = listAltPropAtts.Count() > 1;

                foreach (AlternatePropertyAttribute apa in listAltPropAtts)
                {
                    if (hasMultipleInstances)
                    {
                        m_MustIncludeBoardId = apa.MustIncludeBoardId;
                    }
                    // Taken from the first attribute that yields a non-empty name: its first
                    // property attribute's HttpServiceName, or its own HttpServiceName when it has
                    // no property attributes.
                    if (String.IsNullOrEmpty(m_HttpService))
                    {
                        if (apa.Attributes.Count > 0)
                        {
                            m_HttpService = apa.Attributes[0].HttpServiceName;
                        }
                        else
                        {
                            m_HttpService = apa.HttpServiceName; //this will associate at least one http service with each component.
                        }
                    }

                    // Board ids become string keys, e.g. 0 gives '0', which is why callers use '0'
                    // as the default and '*' for all boards.
                    string boardId = apa.BoardId.ToString();  
                    ConcurrentDictionary<string, HttpComponentInfo> dictionary;
                    if (!m_HttpComponentInfoByBoard.TryGetValue(boardId, out dictionary))
                    {
                        dictionary = new ConcurrentDictionary<string, HttpComponentInfo>();
                        m_HttpComponentInfoByBoard[boardId] = dictionary;      
                    }

                    dictionary[apa.Name] = new HttpComponentInfo(apa);

                    // A name that occurs twice on one board replaces its dictionary entry but is
                    // added to m_InstanceNames twice.
                    if (apa.IsInstance)
                    {
                        m_InstanceNames.Add(apa.Name);
                    }
                    if (apa.MustIncludeBoardId) {
                        m_MustIncludeBoardId = apa.MustIncludeBoardId;
                    }

                    if (apa.SubAlternateAttributes != null && apa.SubAlternateAttributes.Count > 0)
                    {
                        m_HasSubComponent = true;
                        // Records 'instance.sub' names, e.g. 'PORT_3.fan', which the manager
                        // compares together with the instance names.
                        foreach(string key in apa.SubAlternateAttributes.Keys)  //populate
                        {
                            // componentName.subComponentName
                            m_InstancesSubNames.Add(apa.Name + "." + key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Yields lazily. '*' walks every board in dictionary order, with each board's instances
        /// sorted by name using NaturalStringComparer; an unknown board yields nothing.
        /// </summary>
        public IEnumerable<HttpComponentInfo> GetHttpComponentInfoList(string boardId)
        {
            if (boardId == "*")
            {
                foreach (var value in m_HttpComponentInfoByBoard.Values)
                {
                    foreach (var info in value.Values.OrderBy(x => x.Name, NaturalStringComparer.Instance))
                    {
                        yield return info;
                    }
                }
            }
            else
            {
                ConcurrentDictionary<string, HttpComponentInfo> result;
                if (m_HttpComponentInfoByBoard.TryGetValue(boardId, out result))
                {
                    foreach (var info in result.Values.OrderBy(x => x.Name, NaturalStringComparer.Instance))
                    {
                        yield return info;
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty board means '0'; returns null when the board bucket or the exact name is
        /// missing.
        /// </summary>
        public HttpComponentInfo GetHttpComponentInfo(string boardId, string name)
        {
            string boardIdToUse = String.IsNullOrEmpty(boardId) ? "0" : boardId;
            ConcurrentDictionary<string, HttpComponentInfo> result;
            HttpComponentInfo value;
            if (m_HttpComponentInfoByBoard.TryGetValue(boardIdToUse, out result))
            {
                if (result.TryGetValue(name, out value))
                {
                    return value;
                }
            }
            return null;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public bool IsValid
        {
            get
            {
                return m_IsValid;
            }
        }

        public bool MustIncludeBoardId
        {
            get
            {
                return m_MustIncludeBoardId;
            }
        }

        public string HttpServiceIdentifier
        {
            get
            {
                return m_HttpService;
            }
        }

        /// <summary>
        /// Returns the internal list itself, so callers that need a stable copy wrap it in a new
        /// list, as the update handler does.
        /// </summary>
        public List<string> InstanceNames
        {
            get
            {
                return m_InstanceNames;
            }
        }

        public List<string> InstanceSubNames
        {
            get
            {
                return m_InstancesSubNames;
            }
        }
        public bool HasSubComponents
        {
            get
            {
                return m_HasSubComponent;
            }
        }
    }
}
