using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ion.Common;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Framework.Core
{
    /// <summary>
    /// The component attribute registry of the service manager: every public setting or status
    /// of a service or data object, named "component.attribute" (the attribute's
    /// ComponentAttributeName with # replaced by the component name), with the object and
    /// property that hold its value. The web, ONVIF and cloud layers read and write attributes by
    /// these names.
    /// </summary>
    /// <remarks>
    /// A service's component name is its identifier without the "Service" suffix, in lower case
    /// (SystemService gives "system"). A name may carry a board as ":board"
    /// ("video.enabled:2"); without one the attribute of the lowest board is used.
    /// </remarks>
    public sealed partial class ServiceManager : IServiceManager
    {
        #region Private types
        private class ComponentAttribute
        {
            public string Name;
            public string ComponentName;
            public int BoardId;
            public object Owner;
            public PropertyInfo Property;
            public PropertyAttribute Attribute;
            public PropertyRegInfo RegInfo;
            public object Source;
        }
        #endregion

        #region Members
        private readonly object m_AttributesLock = new object();
        private readonly Dictionary<string, List<ComponentAttribute>> m_ComponentAttributes =
            new Dictionary<string, List<ComponentAttribute>>(StringComparer.OrdinalIgnoreCase);
        private AlternatePropertyAttributesUpdated m_OnAlternatePropertyAttributesUpdated;
        private CleanUserData m_OnCleanUserData;
        #endregion

        #region Events
        public event AlternatePropertyAttributesUpdated OnAlternatePropertyAttributesUpdated
        {
            add { m_OnAlternatePropertyAttributesUpdated += value; }
            remove { m_OnAlternatePropertyAttributesUpdated -= value; }
        }

        public event CleanUserData OnCleanUserData
        {
            add { m_OnCleanUserData += value; }
            remove { m_OnCleanUserData -= value; }
        }
        #endregion

        #region Start and stop
        /// <summary>
        /// Starts every configured provider, or only the web services provider when startWebOnly
        /// is set (the system provider already runs from GetInstance).
        /// </summary>
        public void Start(bool startWebOnly)
        {
            if (!startWebOnly)
            {
                Start();
                return;
            }

            if (!LoadServiceProviders("WebServicesProvider"))
                throw new Exception("Failed to start the ServiceManager because we cannot load the web services provider");
            IServicesProvider provider;
            if (m_AvailableServiceProvidersCache.TryGetValue("WebServicesProvider", out provider))
                provider.RegisterServices();
        }

        /// <summary>
        /// Releases the service loops (StopServicesWaitHandle) and shuts the services down in
        /// reverse registration order.
        /// </summary>
        public void Stop()
        {
            s_StopServicesWaitHandle.Set();
            lock (s_LockObject)
            {
                ShutdownServices();
            }
        }

        public static EventWaitHandle StopServicesWaitHandle
        {
            get { return s_StopServicesWaitHandle; }
        }

        /// <summary>
        /// Saves the configuration of every service.
        /// </summary>
        public void CommitAllConfiguration()
        {
            foreach (IService service in GetServices())
            {
                try
                {
                    service.SaveProperties(null);
                }
                catch (Exception ex)
                {
                    s_Logger.Log(TraceModule.Framework, "Saving the configuration of " + service.Description?.Identifier + " failed", ex);
                }
            }
        }

        /// <summary>
        /// Asks for a configuration reset at the next start; eraseUserData also has the services
        /// clean the user data now (OnCleanUserData).
        /// </summary>
        public void PrepareResetConfiguration(bool resetNetwork, bool eraseUserData)
        {
            PrepareResetConfiguration(resetNetwork);
            if (eraseUserData)
            {
                CleanUserData handler = m_OnCleanUserData;
                if (handler != null)
                    handler();
            }
        }

        /// <summary>
        /// What the pending reset covers: the configuration, and the network when the reset file
        /// asks for it.
        /// </summary>
        public ResetSettingsFlags ResetSettingsFlags
        {
            get
            {
                string resetFile = ResetFilePath;
                if (!File.Exists(resetFile))
                    return ResetSettingsFlags.None;

                ResetSettingsFlags flags = ResetSettingsFlags.Config;
                try
                {
                    using (FileStream f = File.OpenRead(resetFile))
                    {
                        if (f.ReadByte() != 0)
                            flags |= ResetSettingsFlags.Network;
                    }
                }
                catch (IOException)
                {
                }
                return flags;
            }
        }

        public bool IsRenderUselessActive()
        {
            return RenderUseless.GetInstance().CurrentState == RenderUseless.State.Triggered;
        }
        #endregion

        #region Services
        /// <summary>
        /// The first registered service of type T, or null.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return GetServices<T>().FirstOrDefault();
        }

        public List<IService> GetServices()
        {
            lock (s_LockObject)
            {
                List<IService> services = new List<IService>();
                foreach (string identifier in m_ServiceList)
                {
                    IService service;
                    if (m_ServiceCache.TryGetValue(identifier, out service) && service != null)
                        services.Add(service);
                }
                return services;
            }
        }

        public List<T> GetServices<T>() where T : class
        {
            return GetServices().OfType<T>().ToList();
        }
        #endregion

        #region Component attribute registration
        public void RegisterComponentAttributes(IApiComponent dataObject)
        {
            if (dataObject == null)
                throw new ArgumentNullException("dataObject");

            List<PropertyRegInfo> properties = dataObject.PropertiesToRegister;
            if (properties == null || properties.Count == 0)
            {
                object owner = dataObject.ObjectToRegister ?? dataObject;
                properties = owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.IsDefined(typeof(PropertyAttribute), true))
                    .Select(p => new PropertyRegInfo { PropInfo = p })
                    .ToList();
            }
            RegisterComponentAttributes(dataObject, properties);
        }

        /// <summary>
        /// Registers the listed properties of the data object under its component name.
        /// </summary>
        public void RegisterComponentAttributes(IApiComponent dataObject, List<PropertyRegInfo> properties)
        {
            if (dataObject == null)
                throw new ArgumentNullException("dataObject");
            if (properties == null)
                return;

            object registered = dataObject.ObjectToRegister ?? dataObject;
            foreach (PropertyRegInfo regInfo in properties)
            {
                if (regInfo == null || regInfo.PropInfo == null)
                    continue;
                object owner = regInfo.PropInfo.DeclaringType.IsInstanceOfType(registered) ? registered : dataObject;
                AddAttributes(dataObject.ComponentName, dataObject.BoardId, owner, regInfo.PropInfo, regInfo, dataObject);
            }
        }

        public void UnregisterComponentAttributes(IApiComponent dataObject)
        {
            if (dataObject == null)
                return;
            RemoveAttributesOf(dataObject);
        }

        /// <summary>
        /// Registers the [Property] properties of a service under its component name.
        /// </summary>
        private void RegisterServiceComponentAttributes(IService service, ServiceDescription desc)
        {
            if (service == null || desc == null || string.IsNullOrEmpty(desc.Identifier))
                return;

            string componentName = GetServiceComponentName(desc.Identifier);
            foreach (PropertyInfo property in service.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(PropertyAttribute), true))
                    AddAttributes(componentName, 0, service, property, null, service);
            }
        }

        internal static string GetServiceComponentName(string identifier)
        {
            string name = identifier;
            if (name.EndsWith("Service", StringComparison.Ordinal) && name.Length > "Service".Length)
                name = name.Substring(0, name.Length - "Service".Length);
            return name.ToLowerInvariant();
        }

        private void AddAttributes(string componentName, int boardId, object owner, PropertyInfo property, PropertyRegInfo regInfo, object source)
        {
            foreach (PropertyAttribute attribute in property.GetCustomAttributes(typeof(PropertyAttribute), true))
            {
                if (string.IsNullOrEmpty(attribute.ComponentAttributeName))
                    continue;

                string name = attribute.ComponentAttributeName.Replace("#", componentName ?? string.Empty).TrimStart('.');
                ComponentAttribute entry = new ComponentAttribute
                {
                    Name = name,
                    ComponentName = ComponentOf(name),
                    BoardId = boardId,
                    Owner = owner,
                    Property = property,
                    Attribute = attribute,
                    RegInfo = regInfo,
                    Source = source
                };

                lock (m_AttributesLock)
                {
                    List<ComponentAttribute> entries;
                    if (!m_ComponentAttributes.TryGetValue(name, out entries))
                    {
                        entries = new List<ComponentAttribute>();
                        m_ComponentAttributes[name] = entries;
                    }
                    entries.RemoveAll(e => e.BoardId == boardId);
                    entries.Add(entry);
                }
                NotifyAttribute(name, ComponentAttributeAction.added);
            }
        }

        private void RemoveAttributesOf(object source)
        {
            List<string> removed = new List<string>();
            lock (m_AttributesLock)
            {
                foreach (KeyValuePair<string, List<ComponentAttribute>> pair in m_ComponentAttributes.ToList())
                {
                    if (pair.Value.RemoveAll(e => ReferenceEquals(e.Source, source)) > 0)
                    {
                        removed.Add(pair.Key);
                        if (pair.Value.Count == 0)
                            m_ComponentAttributes.Remove(pair.Key);
                    }
                }
            }
            foreach (string name in removed)
            {
                NotifyAttribute(name, ComponentAttributeAction.removed);
            }
        }

        private void NotifyAttribute(string name, ComponentAttributeAction action)
        {
            AlternatePropertyAttributesUpdated handler = m_OnAlternatePropertyAttributesUpdated;
            if (handler == null)
                return;
            try
            {
                handler(name, action);
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, "A component attribute listener failed", ex);
            }
        }

        /// <summary>
        /// "videoinput_1.enabled" belongs to "videoinput_1", "system.networkinterface_1.ipaddressv4"
        /// to "system.networkinterface_1".
        /// </summary>
        private static string ComponentOf(string attributeName)
        {
            int dot = attributeName.LastIndexOf('.');
            return dot > 0 ? attributeName.Substring(0, dot) : attributeName;
        }

        private ComponentAttribute FindAttribute(string componentAttName)
        {
            if (string.IsNullOrEmpty(componentAttName))
                return null;

            string name = componentAttName;
            int boardId = -1;
            int colon = name.LastIndexOf(':');
            int parsedBoard;
            if (colon > 0 && int.TryParse(name.Substring(colon + 1), out parsedBoard))
            {
                boardId = parsedBoard;
                name = name.Substring(0, colon);
            }

            lock (m_AttributesLock)
            {
                List<ComponentAttribute> entries;
                if (!m_ComponentAttributes.TryGetValue(name, out entries) || entries.Count == 0)
                    return null;
                if (boardId >= 0)
                    return entries.FirstOrDefault(e => e.BoardId == boardId);
                return entries.OrderBy(e => e.BoardId).First();
            }
        }
        #endregion

        #region Attribute access
        /// <summary>
        /// The attribute's description with its current value; null for an unknown name.
        /// </summary>
        public PropertyDescription GetPropertyDescription(string componentAttName)
        {
            ComponentAttribute entry = FindAttribute(componentAttName);
            if (entry == null)
                return null;

            PropertyDescription description = new PropertyDescription(entry.Property, new PropertyName(entry.Name), entry.Owner, true);
            description.BoardId = entry.BoardId;
            description.SetPropertyAttribute(entry.Attribute);
            return description;
        }

        /// <summary>
        /// The attribute's description as registered; null for an unknown name.
        /// </summary>
        public PropertyDescription GeneratePropertyDescription(string componentAttName)
        {
            return GetPropertyDescription(componentAttName);
        }

        /// <summary>
        /// The attribute's value; a password reads as "********" when maskSensitiveValue is set,
        /// and a private attribute as null when maskPrivateValue is set.
        /// </summary>
        public object GetPropertyDescriptionValue(string componentAttributeName, bool maskSensitiveValue = false, bool maskPrivateValue = false)
        {
            PropertyDescription description = GetPropertyDescription(componentAttributeName);
            if (description == null)
                return null;
            if (maskSensitiveValue && description.PropertyAttribute.IsPassword)
                return "********";
            if (maskPrivateValue && !description.PropertyAttribute.IsPublic)
                return null;
            return description.Value;
        }

        /// <summary>
        /// Writes each value to its attribute's property, then saves the configuration of the
        /// services that own them.
        /// </summary>
        public void SetAndSaveProperties(IEnumerable<PropertyDescription> properties)
        {
            if (properties == null)
                return;

            Dictionary<IService, PropertyNameList> toSave = new Dictionary<IService, PropertyNameList>();
            foreach (PropertyDescription property in properties)
            {
                ComponentAttribute entry = FindAttribute(property.Name);
                if (entry == null || !entry.Property.CanWrite)
                {
                    property.Status = entry == null ? AttributeStatus.unknown : AttributeStatus.notwritable;
                    continue;
                }

                try
                {
                    object value = ConvertValue(property.Value, entry.Property.PropertyType);
                    entry.Property.SetValue(entry.Owner, value, null);
                    property.Status = AttributeStatus.ok;

                    IService service = entry.Owner as IService;
                    if (service != null)
                    {
                        PropertyNameList names;
                        if (!toSave.TryGetValue(service, out names))
                        {
                            names = new PropertyNameList();
                            toSave[service] = names;
                        }
                        names.AddPropertyName(entry.Property.Name);
                    }
                }
                catch (Exception ex)
                {
                    property.Status = AttributeStatus.invalid;
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Warn, "Setting {0} failed: {1}", property.Name, ex.InnerException?.Message ?? ex.Message);
                }
            }

            foreach (KeyValuePair<IService, PropertyNameList> pair in toSave)
            {
                pair.Key.SaveProperties(pair.Value);
            }
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, Convert.ToString(value), true);
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Services (by name) that own attributes of the board.
        /// </summary>
        public List<string> GetServicesManagingComponentFromBoard(int boardId)
        {
            lock (m_AttributesLock)
            {
                return m_ComponentAttributes.Values.SelectMany(e => e)
                    .Where(e => e.BoardId == boardId && !string.IsNullOrEmpty(e.Attribute.ServiceName))
                    .Select(e => e.Attribute.ServiceName)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        public bool IsComponentValid(string componentName)
        {
            lock (m_AttributesLock)
            {
                return m_ComponentAttributes.Values.SelectMany(e => e)
                    .Any(e => string.Equals(e.ComponentName, componentName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public List<string> GetPropertyInstanceNames(string componentName, bool useWildcard)
        {
            return GetPropertyInstanceNames(componentName, useWildcard, false);
        }

        /// <summary>
        /// The components named componentName, or starting with it when useWildcard is set
        /// ("videoinput_" gives "videoinput_1", "videoinput_2", ...); validateEnabledAttribute
        /// keeps only those whose "enabled" attribute, when they have one, is true.
        /// </summary>
        public List<string> GetPropertyInstanceNames(string componentName, bool useWildcard, bool validateEnabledAttribute)
        {
            return GetInstanceNames(-1, componentName, useWildcard, validateEnabledAttribute, false);
        }

        /// <summary>
        /// As GetPropertyInstanceNames, for the components of the board (and of board 0 unless
        /// strict is set).
        /// </summary>
        public List<string> GetPropertyInstanceNamesByBoard(int boardId, string componentName, bool useWildcard, bool validateEnabledAttribute, bool strict)
        {
            return GetInstanceNames(boardId, componentName, useWildcard, validateEnabledAttribute, strict);
        }

        private List<string> GetInstanceNames(int boardId, string componentName, bool useWildcard, bool validateEnabledAttribute, bool strict)
        {
            List<ComponentAttribute> attributes;
            lock (m_AttributesLock)
            {
                attributes = m_ComponentAttributes.Values.SelectMany(e => e).ToList();
            }

            List<string> names = new List<string>();
            foreach (ComponentAttribute entry in attributes)
            {
                if (boardId >= 0 && entry.BoardId != boardId && (strict || entry.BoardId != 0))
                    continue;
                bool match = useWildcard
                    ? entry.ComponentName.StartsWith(componentName ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(entry.ComponentName, componentName, StringComparison.OrdinalIgnoreCase);
                if (match && !names.Contains(entry.ComponentName, StringComparer.OrdinalIgnoreCase))
                    names.Add(entry.ComponentName);
            }

            if (validateEnabledAttribute)
            {
                names = names.Where(name =>
                {
                    PropertyDescription enabled = GetPropertyDescription(name + ".enabled");
                    return enabled == null || Convert.ToBoolean(enabled.Value);
                }).ToList();
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>
        /// The sub-components of the component whose names are subComponent (or start with it when
        /// useWildcard is set): ("system", "networkinterface_", true) gives "networkinterface_1", ...
        /// </summary>
        public List<string> GetPropertySubComponentNames(string componentName, string subComponent, bool useWildcard)
        {
            string prefix = componentName + ".";
            List<string> names = new List<string>();
            foreach (string component in GetPropertyInstanceNames(prefix, true))
            {
                string rest = component.Substring(prefix.Length);
                int dot = rest.IndexOf('.');
                string sub = dot >= 0 ? rest.Substring(0, dot) : rest;
                bool match = useWildcard
                    ? sub.StartsWith(subComponent ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(sub, subComponent, StringComparison.OrdinalIgnoreCase);
                if (match && !names.Contains(sub, StringComparer.OrdinalIgnoreCase))
                    names.Add(sub);
            }
            return names;
        }

        /// <summary>
        /// The descriptions of the attributes of each matching component.
        /// </summary>
        public Dictionary<string, List<PropertyDescription>> GetComponentPropertyDescription(string componentName, bool useWildcard)
        {
            Dictionary<string, List<PropertyDescription>> result = new Dictionary<string, List<PropertyDescription>>(StringComparer.OrdinalIgnoreCase);
            List<string> attributeNames;
            lock (m_AttributesLock)
            {
                attributeNames = m_ComponentAttributes.Keys.ToList();
            }
            HashSet<string> components = new HashSet<string>(GetPropertyInstanceNames(componentName, useWildcard), StringComparer.OrdinalIgnoreCase);
            foreach (string name in attributeNames)
            {
                string component = ComponentOf(name);
                if (!components.Contains(component))
                    continue;
                PropertyDescription description = GetPropertyDescription(name);
                if (description == null)
                    continue;
                List<PropertyDescription> list;
                if (!result.TryGetValue(component, out list))
                {
                    list = new List<PropertyDescription>();
                    result[component] = list;
                }
                list.Add(description);
            }
            return result;
        }

        /// <summary>
        /// Writes "name=value" for every attribute, sorted by name; passwords are masked, and
        /// private attributes too when maskPrivateValue is set.
        /// </summary>
        public void GetFullParamListTxt(CancellationToken token, StreamWriter streamWriter, bool maskPrivateValue = false)
        {
            List<string> names;
            lock (m_AttributesLock)
            {
                names = m_ComponentAttributes.Keys.OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
            }
            foreach (string name in names)
            {
                token.ThrowIfCancellationRequested();
                object value;
                try
                {
                    value = GetPropertyDescriptionValue(name, true, maskPrivateValue);
                }
                catch (Exception ex)
                {
                    value = "error: " + (ex.InnerException?.Message ?? ex.Message);
                }
                streamWriter.WriteLine("{0}={1}", name, value);
            }
            streamWriter.Flush();
        }

        /// <summary>
        /// Forgets the attributes of the component; permanently also tells the owning objects'
        /// listeners that they are gone for good.
        /// </summary>
        public void RemoveComponent(string componentName, bool permanently)
        {
            List<string> removed = new List<string>();
            lock (m_AttributesLock)
            {
                foreach (string name in m_ComponentAttributes.Keys.ToList())
                {
                    string component = ComponentOf(name);
                    if (string.Equals(component, componentName, StringComparison.OrdinalIgnoreCase) ||
                        component.StartsWith(componentName + ".", StringComparison.OrdinalIgnoreCase))
                    {
                        m_ComponentAttributes.Remove(name);
                        removed.Add(name);
                    }
                }
            }
            foreach (string name in removed)
            {
                NotifyAttribute(name, ComponentAttributeAction.removed);
            }
        }

        public void RemoveAttribute(string attributeName)
        {
            RemoveAttribute(attributeName, false);
        }

        public void RemoveAttribute(string attributeName, bool permanently)
        {
            bool removed;
            lock (m_AttributesLock)
            {
                removed = m_ComponentAttributes.Remove(attributeName);
            }
            if (removed)
                NotifyAttribute(attributeName, ComponentAttributeAction.removed);
        }
        #endregion
    }
}
