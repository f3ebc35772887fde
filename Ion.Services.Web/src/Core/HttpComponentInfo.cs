/*
 * Describes one component for the HTTP layer: its attribute infos keyed by name and its
 * subcomponents, each itself an HttpComponentInfo. The constructor taking an
 * AlternatePropertyAttribute fills everything from the service manager's data and recurses into
 * subcomponents; HttpComponentInfoCollection builds its instances this way. The string and
 * XElement constructors first ask the service manager whether the component exists. If it does,
 * they set only the name and service name; if not, they parse the input into placeholder
 * attributes and subcomponents and set HttpServiceIdentifier to 'error'. The query members answer
 * role checks and attribute or subcomponent lookups with '*' wildcards.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;

namespace Ion.Services.Web.Core
{
    public class HttpComponentInfo
    {
        private string m_Name;
        /// <summary>
        /// Set only by the AlternatePropertyAttribute constructor; the other constructors leave it
        /// 0 and leave m_IsInstance false.
        /// </summary>
        private readonly int m_BoardId;
        private readonly bool m_IsInstance;
        /// <summary>
        /// Keyed by attribute name. In the AlternatePropertyAttribute constructor a later attribute
        /// with the same name replaces the earlier one, while the placeholder parsers use Add and
        /// throw ArgumentException on a duplicate.
        /// </summary>
        private readonly Dictionary<string, HttpAttributeInfo> m_AttributeInfos = new Dictionary<string, HttpAttributeInfo>();
        private readonly Dictionary<string, HttpComponentInfo> m_SubcomponentInfos = new Dictionary<string, HttpComponentInfo>();

        public bool IsValid { get; set; } = true;

        public bool IsExportable { get; set; } = true;
        public string IonServiceName { get; set; } = String.Empty;
        /// <summary>
        /// Only the text before the first '.' is checked, e.g. 'PORT.speed' checks 'PORT'; when
        /// that component is unknown, the whole string goes to ParseUnknownComponent.
        /// </summary>
        public HttpComponentInfo(string componentAttributeName)
        {
            string[] tokens = componentAttributeName.Split(new char[] { '.' });
            IsValid = ServiceManager.IsAlternateComponentExists(tokens[0]);
            if (!IsValid)
            {
                ParseUnknownComponent(componentAttributeName);
                HttpServiceIdentifier = "error";
                return;
            }

            InternalInitialize(tokens[0]);
        }

        /// <summary>
        /// Requires a non-empty name attribute; without one it throws IonException.
        /// </summary>
        public HttpComponentInfo(XElement component)
        {
            string componentName = component.Attribute("name")?.Value;
            if (String.IsNullOrEmpty(componentName))
            {
                throw new IonException("Invalid ION API structure");
            }

            IsValid = ServiceManager.IsAlternateComponentExists(componentName);
            if (!IsValid)
            {
                ParseUnknownComponent(component);
                HttpServiceIdentifier = "error";
                return;
            }

            InternalInitialize(componentName);
        }

        /// <summary>
        /// Copies the identity fields, adds one HttpAttributeInfo per property attribute and
        /// recurses for every sub attribute, so the subcomponent tree mirrors the source. When the
        /// source's ServiceName is empty, IonServiceName takes the first non-empty HttpServiceName
        /// among the property attributes.
        /// </summary>
        public HttpComponentInfo(AlternatePropertyAttribute alternatePropertyAttribute)
        {
            //This should only be called when we have a valid AlternatePropertyAttribute collection already.
            m_Name = alternatePropertyAttribute.Name;
            IonServiceName = alternatePropertyAttribute.ServiceName;
            HttpServiceIdentifier = alternatePropertyAttribute.HttpServiceName;
            MustIncludeBoardId = alternatePropertyAttribute.MustIncludeBoardId;
            m_IsInstance = alternatePropertyAttribute.IsInstance;
            m_BoardId = alternatePropertyAttribute.BoardId;

            foreach (PropertyAttribute pa in alternatePropertyAttribute.Attributes)
            {
                if (String.IsNullOrEmpty(IonServiceName))
                {
                    IonServiceName = pa.HttpServiceName;
                }
                m_AttributeInfos[pa.AttributeName] = new HttpAttributeInfo(pa);     
            }

            if (alternatePropertyAttribute.SubAlternateAttributes != null && alternatePropertyAttribute.SubAlternateAttributes.Count > 0)
            {
                //handle subcomponents
                foreach(AlternatePropertyAttribute subalt in alternatePropertyAttribute.SubAlternateAttributes.Values)
                {
                    m_SubcomponentInfos[subalt.Name] = new HttpComponentInfo(subalt);
                }
            }
        }

        private void InternalInitialize(string componentName)
        {
            // A null result leaves Name null and IonServiceName empty.
            IEnumerable<AlternatePropertyAttribute> listAltPropAtts = ServiceManager.GetAlternatePropertyAttributes(componentName);// Server side ION API access
            if (listAltPropAtts != null)
            {
                m_Name = componentName;
                // Once a service name is set, the Where filter stops further assignments, so the
                // first instance wins. An instance with attributes of its subcomponents only gives
                // its own HTTP service, as the collection does.
                foreach (AlternatePropertyAttribute apa in listAltPropAtts.Cast<AlternatePropertyAttribute>().Where(apa => String.IsNullOrEmpty(IonServiceName)))
                {
                    IonServiceName = apa.Attributes.Count > 0 ? apa.Attributes[0].HttpServiceName : apa.HttpServiceName;
                }
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public bool MustIncludeBoardId
        {
            get;
            set;
        }

        public string HttpServiceIdentifier
        {
            get;
            set;
        }

        public int BoardId
        {
            get
            {
                return m_BoardId;
            }
        }
   
        /// <summary>
        /// False when there are no attributes; subcomponents are not consulted.
        /// </summary>
        public bool ContainsPublicAttribute
        {
            get
            {
                bool isPublic = false;
                if (m_AttributeInfos.Values.FirstOrDefault(y => y.IsPublic) != null)
                {
                    isPublic = true;
                }          
                return isPublic;
            }
        }

        /// <summary>
        /// True when any direct attribute supports the current product; a component with no
        /// attributes of its own reports false, and GetSchema then leaves it out.
        /// </summary>
        public bool IsCurrentProductSupported
        {
            get
            {
                bool isInRange = false;
                if (m_AttributeInfos.Values.FirstOrDefault(y => y.IsCurrentProductSupported) != null)
                {
                    isInRange = true;
                }
                return isInRange;
            }
        }

        /// <summary>
        /// Checks the get or set role of each direct attribute, then each subcomponent recursively;
        /// the first role the user holds returns true, and a component with no attributes and no
        /// subcomponents returns false.
        /// </summary>
        public bool IsInRole(IPrincipal user, bool getAccess)
        {
            foreach (var att in m_AttributeInfos.Values)
            {
                if (user.IsInRole(att.GetAccessRole(getAccess)))
                {
                    return true;
                }
            }

            if (m_SubcomponentInfos.Count > 0)
            {
                foreach (var component in m_SubcomponentInfos.Values)
                {
                    if (component.IsInRole(user, getAccess))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
   
        public bool IsInstance
        {
            get
            {
                return m_IsInstance;
            }
        }

        public bool ContainsSubComponent
        {
            get
            {
                return (m_SubcomponentInfos.Count > 0);
            }
        }
        
        /// <summary>
        /// '*' returns only public attributes, '**' returns all of them, and any other value
        /// returns the single exact match; the result is a new list every time, empty when nothing
        /// matches.
        /// </summary>
        public IList<HttpAttributeInfo> GetAttributeInfoList(string name)
        {
            List<HttpAttributeInfo> ret = new List<HttpAttributeInfo>();
            if (name == "*")
            {
                m_AttributeInfos.Values.ToList().ForEach(x =>
                {
                    if (x.IsPublic)
                    {
                        ret.Add(x);
                    }
                });
            }
            else if (name == "**")
            {
                ret.AddRange(m_AttributeInfos.Values);
            }
            else
            {
                HttpAttributeInfo info;
                if (m_AttributeInfos.TryGetValue(name, out info))
                {
                    ret.Add(info);
                }
            }
            return ret;
        }
       
        /// <summary>
        /// Yields lazily: '*' gives every subcomponent; 'PORT_*' gives those whose name starts with
        /// 'PORT_'; any other name, with or without an underscore, is an exact key lookup and
        /// yields at most one item.
        /// </summary>
        public IEnumerable<HttpComponentInfo> GetSubcomponentInfoList(string name)
        {
            if (name == "*")
            {
                foreach (var subComponent in m_SubcomponentInfos.Values)
                {
                    yield return subComponent;
                }
            }
            else
            {
                string[] tokens = name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);  //compname_subcompname
                if (tokens.Length > 1)
                {
                    if (tokens[1] == "*")
                    {
                        //Get all subcomponent with component name same as compname (The subcomponent name is be prefixed with the component name
                        foreach (var subComponent in m_SubcomponentInfos.Values.Cast<HttpComponentInfo>().Where(subComp => subComp.Name.StartsWith(tokens[0] + "_")))
                        {
                            yield return subComponent;
                        }
                    }
                    else
                    {
                        HttpComponentInfo loc;
                        if (m_SubcomponentInfos.TryGetValue(name, out loc))
                        {
                            yield return loc;
                        }
                    }
                }
                else
                {
                    HttpComponentInfo loc;
                    if (m_SubcomponentInfos.TryGetValue(name, out loc))
                    {
                        yield return loc;
                    }
                }
            }
        }

        /// <summary>
        /// Builds placeholders from query text: anything after '=' is dropped, then the
        /// dot-separated parts are read. Example: 'SYS.fan.speed=3' gives component 'SYS' with a
        /// subcomponent built from 'fan.speed', which, if 'fan' is unknown, holds attribute
        /// 'speed'; 'SYS.speed' gives attribute 'speed'. Parts after the third are ignored, and
        /// text with no '.' makes tokens[1] throw IndexOutOfRangeException.
        /// </summary>
        private void ParseUnknownComponent(string name)
        {
            //This is an ION API component 
            string[] tokens = name.Split(new char[] { '=' });
            tokens = tokens[0].Split(new char[] { '.' });

            m_Name = tokens[0];

            if (tokens.Length > 2)
            {
                HttpComponentInfo subComponentInfo = new HttpComponentInfo(tokens[1] + "." + tokens[2]);
                //this is subcomponent in a platform components
                m_SubcomponentInfos.Add(subComponentInfo.Name, subComponentInfo);
            }
            else
            {
                //probably a single attribute query
                HttpAttributeInfo attributeInfo = new HttpAttributeInfo(tokens[1]); 
                m_AttributeInfos.Add(attributeInfo.Name, attributeInfo);                 
            }
        }

        /// <summary>
        /// Reads placeholders from XML. Each &lt;attributes&gt;/&lt;attribute&gt; child needs a
        /// name or IonException is thrown, and each direct &lt;component&gt; child becomes a
        /// subcomponent through the XElement constructor, so a known child takes the
        /// service-manager path.
        /// </summary>
        private void ParseUnknownComponent(XElement node)
        {
            //This is an ION API component 
            string componentName = node.Attribute("name")?.Value;

            if (String.IsNullOrEmpty(componentName))
            {
                throw new IonException("Invalid ION API structure");
            }
            m_Name = componentName;

            // Attributes
            IEnumerable<XElement> attributes = from att in node.Elements("attributes").Elements("attribute") select att;
            foreach (XElement pair in attributes)
            {
                string attName = pair.Attribute("name")?.Value;
                if (String.IsNullOrEmpty(attName))
                {
                    throw new IonException("Invalid ION API structure");
                }
                HttpAttributeInfo c = new HttpAttributeInfo(attName);
                m_AttributeInfos.Add(c.Name, c);
            }

            // Subcomponents.
            foreach (XElement pair in node.Elements("component"))
            {
                HttpComponentInfo subComponent = new HttpComponentInfo(pair);
                m_SubcomponentInfos.Add(subComponent.Name, subComponent);
            }
        }
    }
}
