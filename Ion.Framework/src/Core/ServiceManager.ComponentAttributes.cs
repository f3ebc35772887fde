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
            public bool IncludeBoardId;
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
        /// Asks for a configuration reset at the next start (the reset file's byte: 1 for the
        /// network, 4 for the user data); eraseUserData also has the services clean the user data
        /// now (OnCleanUserData).
        /// </summary>
        public void PrepareResetConfiguration(bool resetNetwork, bool eraseUserData)
        {
            PrepareResetConfiguration(resetNetwork);
            if (!eraseUserData)
                return;

            try
            {
                using (FileStream f = File.Create(ResetFilePath))
                {
                    f.WriteByte((byte)((resetNetwork ? 1 : 0) | (int)ResetSettingsFlags.Data));
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Framework, "Reset configuration failed", e);
            }

            CleanUserData handler = m_OnCleanUserData;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// What the reset of this start covers (None without reset): the configuration, the
        /// network when the reset asked for it, the user data when it asked to erase them.
        /// </summary>
        public ResetSettingsFlags ResetSettingsFlags
        {
            get { return m_ResetSettingsFlags; }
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
                AddAttributes(dataObject.ComponentName, dataObject.BoardId, dataObject.IncludeBoardId, owner, regInfo.PropInfo, regInfo, dataObject);
            }
        }

        public void UnregisterComponentAttributes(IApiComponent dataObject)
        {
            if (dataObject == null)
                return;
            RemoveAttributesOf(dataObject);
        }

        /// <summary>
        /// Registers the [Property] properties of a service under its component name. A service
        /// built with a component name registers the attributes it lists when it is published
        /// (BaseService(name, true)); otherwise it registers them itself.
        /// </summary>
        private void RegisterServiceComponentAttributes(IService service, ServiceDescription desc)
        {
            if (service == null || desc == null || string.IsNullOrEmpty(desc.Identifier))
                return;

            BaseService baseService = service as BaseService;
            if (baseService != null && !string.IsNullOrEmpty(baseService.ComponentName))
            {
                if (baseService.IsPublished)
                    RegisterComponentAttributes(baseService);
                return;
            }

            string componentName = GetServiceComponentName(desc.Identifier);
            foreach (PropertyInfo property in service.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(PropertyAttribute), true))
                    AddAttributes(componentName, 0, false, service, property, null, service);
            }
        }

        internal static string GetServiceComponentName(string identifier)
        {
            string name = identifier;
            if (name.EndsWith("Service", StringComparison.Ordinal) && name.Length > "Service".Length)
                name = name.Substring(0, name.Length - "Service".Length);
            return name.ToLowerInvariant();
        }

        /// <summary>
        /// A board in the component name ("videoinput_1:1000") overrides the object's board and
        /// makes the board part of the instance name.
        /// </summary>
        private void AddAttributes(string componentName, int boardId, bool includeBoardId, object owner, PropertyInfo property, PropertyRegInfo regInfo, object source)
        {
            foreach (PropertyAttribute attribute in property.GetCustomAttributes(typeof(PropertyAttribute), true))
            {
                if (string.IsNullOrEmpty(attribute.ComponentAttributeName))
                    continue;

                int nameBoardId;
                string name = ParseName(attribute.ComponentAttributeName.Replace("#", componentName ?? string.Empty).TrimStart('.'), out nameBoardId);
                ComponentAttribute entry = new ComponentAttribute
                {
                    Name = name,
                    ComponentName = ComponentOf(name),
                    BoardId = nameBoardId >= 0 ? nameBoardId : boardId,
                    IncludeBoardId = includeBoardId || nameBoardId >= 0,
                    Owner = owner,
                    Property = property,
                    Attribute = attribute.Resolve(name, property.Name),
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
                    entries.RemoveAll(e => e.BoardId == entry.BoardId);
                    entries.Add(entry);
                }
                NotifyAttribute(AlternateNameOf(entry), ComponentAttributeAction.added);
            }
        }

        private void RemoveAttributesOf(object source)
        {
            RemoveEntries(e => ReferenceEquals(e.Source, source));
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

        /// <summary>
        /// Takes the board out of a name: "view_1:2.name" and "view_1.name:2" give "view_1.name"
        /// and board 2, "videoinput_1:1000" gives "videoinput_1" and 1000; boardId is -1 without
        /// a board and for "*" (every board).
        /// </summary>
        internal static string ParseName(string name, out int boardId)
        {
            boardId = -1;
            int colon = name.IndexOf(':');
            if (colon < 0)
                return name;

            int dot = name.IndexOf('.', colon);
            string term = dot < 0 ? name.Substring(colon + 1) : name.Substring(colon + 1, dot - colon - 1);
            int parsed;
            if (int.TryParse(term, out parsed))
                boardId = parsed;
            else if (term != "*")
                return name;
            return name.Substring(0, colon) + (dot < 0 ? string.Empty : name.Substring(dot));
        }

        /// <summary>
        /// The component name as callers address it: "videoinput_1:1000" when the board is part
        /// of it, else "videoinput_1".
        /// </summary>
        private static string InstanceNameOf(ComponentAttribute entry, string component)
        {
            if (!entry.IncludeBoardId)
                return component;
            int dot = component.IndexOf('.');
            return dot < 0
                ? component + ":" + entry.BoardId
                : component.Substring(0, dot) + ":" + entry.BoardId + component.Substring(dot);
        }

        private static string AlternateNameOf(ComponentAttribute entry)
        {
            return InstanceNameOf(entry, entry.Name);
        }

        private ComponentAttribute FindAttribute(string componentAttName)
        {
            if (string.IsNullOrEmpty(componentAttName))
                return null;

            int boardId;
            string name = ParseName(componentAttName, out boardId);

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

            PropertyDescription description = new PropertyDescription(entry.Property, new PropertyName(entry.Property.Name, AlternateNameOf(entry)), entry.Owner, true);
            description.BoardId = entry.BoardId;
            description.SetPropertyAttribute(entry.Attribute.Resolve(entry.Name, entry.Property.Name));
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
                // A description from GetPropertyDescription names the attribute in AlternateName.
                ComponentAttribute entry = FindAttribute(string.IsNullOrEmpty(property.AlternateName) ? property.Name : property.AlternateName);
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

        public List<string> GetPropertyInstanceNames(string componentName, bool useWildcard = true)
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
        public List<string> GetPropertyInstanceNamesByBoard(int boardId, string componentName, bool useWildcard, bool validateEnabledAttribute, bool strict = false)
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

            int nameBoardId;
            string wanted = ParseName(componentName ?? string.Empty, out nameBoardId);
            List<string> names = new List<string>();
            foreach (ComponentAttribute entry in attributes)
            {
                if (boardId >= 0 && entry.BoardId != boardId && (strict || entry.BoardId != 0))
                    continue;
                if (nameBoardId >= 0 && entry.BoardId != nameBoardId)
                    continue;
                bool match = useWildcard
                    ? entry.ComponentName.StartsWith(wanted, StringComparison.OrdinalIgnoreCase) && entry.ComponentName.IndexOf('.', wanted.Length) < 0
                    : string.Equals(entry.ComponentName, wanted, StringComparison.OrdinalIgnoreCase);
                string instanceName = InstanceNameOf(entry, entry.ComponentName);
                if (match && !names.Contains(instanceName, StringComparer.OrdinalIgnoreCase))
                    names.Add(instanceName);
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
        /// useWildcard is set; several comma-separated names are allowed): ("system",
        /// "networkinterface_", true) gives "networkinterface_1", ...
        /// </summary>
        public List<string> GetPropertySubComponentNames(string componentName, string subComponent, bool useWildcard = true)
        {
            int boardId;
            string prefix = ParseName(componentName ?? string.Empty, out boardId) + ".";
            string[] wanted = (subComponent ?? string.Empty).Split(',');
            List<ComponentAttribute> attributes;
            lock (m_AttributesLock)
            {
                attributes = m_ComponentAttributes.Values.SelectMany(e => e).ToList();
            }

            List<string> names = new List<string>();
            foreach (ComponentAttribute entry in attributes)
            {
                if (boardId >= 0 && entry.BoardId != boardId)
                    continue;
                if (!entry.ComponentName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    continue;
                string rest = entry.ComponentName.Substring(prefix.Length);
                int dot = rest.IndexOf('.');
                string sub = dot >= 0 ? rest.Substring(0, dot) : rest;
                bool match = wanted.Any(w => useWildcard
                    ? sub.StartsWith(w.Trim(), StringComparison.OrdinalIgnoreCase)
                    : string.Equals(sub, w.Trim(), StringComparison.OrdinalIgnoreCase));
                if (match && !names.Contains(sub, StringComparer.OrdinalIgnoreCase))
                    names.Add(sub);
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>
        /// The descriptions of the attributes of each matching component, keyed by the component's
        /// instance name.
        /// </summary>
        public Dictionary<string, List<PropertyDescription>> GetComponentPropertyDescription(string componentName, bool useWildcard)
        {
            Dictionary<string, List<PropertyDescription>> result = new Dictionary<string, List<PropertyDescription>>(StringComparer.OrdinalIgnoreCase);
            HashSet<string> components = new HashSet<string>(GetPropertyInstanceNames(componentName, useWildcard), StringComparer.OrdinalIgnoreCase);
            foreach (ComponentAttribute entry in GetEntries())
            {
                string component = InstanceNameOf(entry, entry.ComponentName);
                if (!components.Contains(component))
                    continue;
                PropertyDescription description = GetPropertyDescription(AlternateNameOf(entry));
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
        /// Writes "name=value" for every attribute (of every board), sorted by name; passwords are
        /// masked, and private attributes too when maskPrivateValue is set.
        /// </summary>
        public void GetFullParamListTxt(CancellationToken token, StreamWriter streamWriter, bool maskPrivateValue = false)
        {
            List<string> names = GetEntries().Select(AlternateNameOf).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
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
        /// Forgets the attributes of the component and of its sub-components (of its board only
        /// when the name carries one).
        /// </summary>
        public void RemoveComponent(string componentName, bool permanently)
        {
            int boardId;
            string name = ParseName(componentName, out boardId);
            RemoveEntries(e => (boardId < 0 || e.BoardId == boardId) &&
                (string.Equals(e.ComponentName, name, StringComparison.OrdinalIgnoreCase) ||
                 e.ComponentName.StartsWith(name + ".", StringComparison.OrdinalIgnoreCase)));
        }

        public void RemoveAttribute(string attributeName)
        {
            RemoveAttribute(attributeName, false);
        }

        /// <summary>
        /// Forgets the attribute (of its board only when the name carries one).
        /// </summary>
        public void RemoveAttribute(string attributeName, bool permanently)
        {
            int boardId;
            string name = ParseName(attributeName, out boardId);
            RemoveEntries(e => (boardId < 0 || e.BoardId == boardId) && string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private List<ComponentAttribute> GetEntries()
        {
            lock (m_AttributesLock)
            {
                return m_ComponentAttributes.Values.SelectMany(e => e).ToList();
            }
        }

        private void RemoveEntries(Predicate<ComponentAttribute> match)
        {
            List<string> removed = new List<string>();
            lock (m_AttributesLock)
            {
                foreach (KeyValuePair<string, List<ComponentAttribute>> pair in m_ComponentAttributes.ToList())
                {
                    foreach (ComponentAttribute entry in pair.Value.FindAll(match))
                        removed.Add(AlternateNameOf(entry));
                    pair.Value.RemoveAll(match);
                    if (pair.Value.Count == 0)
                        m_ComponentAttributes.Remove(pair.Key);
                }
            }
            foreach (string name in removed)
            {
                NotifyAttribute(name, ComponentAttributeAction.removed);
            }
        }
        #endregion

        #region Component names and boards
        /// <summary>
        /// The board of a component name: 1000 for "videoinput_1:1000", 0 without a board.
        /// </summary>
        public static int GetBoardIdFromComponentName(string componentName)
        {
            int boardId;
            ParseName(componentName ?? string.Empty, out boardId);
            return boardId < 0 ? 0 : boardId;
        }

        /// <summary>
        /// The board rounded down to its thousand (2345 gives 2000); boards below 1000 give 0.
        /// </summary>
        public static int GetRoundedBoardId(int boardId)
        {
            return boardId >= 1000 ? (boardId / 1000) * 1000 : 0;
        }

        public static int GetRoundedBoardIdFromComponentName(string componentName)
        {
            return GetRoundedBoardId(GetBoardIdFromComponentName(componentName));
        }

        /// <summary>
        /// The cloud stream of a device's component: its board plus its instance number, as the
        /// device builds its stream tokens ("videoplayback_3:1000" gives 1003).
        /// </summary>
        public static int GetCloudBoardIdFromComponentName(string componentName)
        {
            int boardId;
            string name = ParseName(componentName ?? string.Empty, out boardId);
            int underscore = name.LastIndexOf('_');
            int instance;
            if (underscore < 0 || !int.TryParse(name.Substring(underscore + 1), out instance))
                instance = 0;
            return (boardId < 0 ? 0 : boardId) + instance;
        }

        /// <summary>
        /// Whether the component belongs to the board's thousand; without strict, components
        /// without a board (the local ones) belong to every board.
        /// </summary>
        public static bool IsComponentInstanceNameCompatibleWithBoard(string componentName, int boardId, bool strict)
        {
            int componentBoardId = GetRoundedBoardIdFromComponentName(componentName);
            return componentBoardId == GetRoundedBoardId(boardId) || (!strict && componentBoardId == 0);
        }

        /// <summary>
        /// Collection name of a component: "videoinput" for "videoinput_1:1000.h264_1".
        /// </summary>
        private static string CollectionOf(string name)
        {
            int boardId;
            string top = TopComponentOf(ParseName(name, out boardId));
            int underscore = top.LastIndexOf('_');
            int instance;
            return underscore > 0 && int.TryParse(top.Substring(underscore + 1), out instance) ? top.Substring(0, underscore) : top;
        }

        private static string TopComponentOf(string name)
        {
            int dot = name.IndexOf('.');
            return dot >= 0 ? name.Substring(0, dot) : name;
        }

        /// <summary>
        /// Whether attributes are registered for the component ("videoinput_1", "system").
        /// </summary>
        public static bool IsAlternateComponentExists(string componentName)
        {
            ServiceManager manager = m_Manager;
            int boardId;
            string name = ParseName(componentName ?? string.Empty, out boardId);
            return manager != null && manager.GetEntries().Any(e => string.Equals(TopComponentOf(e.Name), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Whether attributes are registered for a component of the collection ("videoinput" for
        /// "videoinput_1", "videoinput_2", ...).
        /// </summary>
        public static bool IsAlternateComponentCollectionExists(string collectionName)
        {
            ServiceManager manager = m_Manager;
            return manager != null && manager.GetEntries().Any(e => string.Equals(CollectionOf(e.Name), collectionName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The collection names of all registered components.
        /// </summary>
        public static IEnumerable<string> GetAlternatePropertyAttributeNames()
        {
            ServiceManager manager = m_Manager;
            if (manager == null)
                return new List<string>();
            return manager.GetEntries().Select(e => CollectionOf(e.Name)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// One tree per component instance (and board) of the named component or collection, named
        /// as callers address it ("serialport_1:0" when the board is part of the name): the
        /// component's attributes, with its sub-components below; null when none is registered.
        /// </summary>
        public static IEnumerable<AlternatePropertyAttribute> GetAlternatePropertyAttributes(string name)
        {
            ServiceManager manager = m_Manager;
            if (manager == null || string.IsNullOrEmpty(name))
                return null;

            int boardId;
            string wanted = ParseName(name, out boardId);
            Dictionary<string, AlternatePropertyAttribute> components = new Dictionary<string, AlternatePropertyAttribute>(StringComparer.OrdinalIgnoreCase);
            foreach (ComponentAttribute entry in manager.GetEntries().OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase))
            {
                string top = TopComponentOf(entry.Name);
                if (!string.Equals(top, wanted, StringComparison.OrdinalIgnoreCase) && !string.Equals(CollectionOf(entry.Name), wanted, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (boardId >= 0 && entry.BoardId != boardId)
                    continue;

                AlternatePropertyAttribute component;
                string key = InstanceNameOf(entry, top);
                if (!components.TryGetValue(key, out component))
                {
                    component = NewAlternatePropertyAttribute(entry, key);
                    components[key] = component;
                }

                // Walk down to the entry's own (sub-)component.
                string[] parts = entry.ComponentName.Split('.');
                for (int i = 1; i < parts.Length; i++)
                {
                    if (component.SubAlternateAttributes == null)
                        component.SubAlternateAttributes = new Dictionary<string, AlternatePropertyAttribute>(StringComparer.OrdinalIgnoreCase);
                    AlternatePropertyAttribute sub;
                    if (!component.SubAlternateAttributes.TryGetValue(parts[i], out sub))
                    {
                        sub = NewAlternatePropertyAttribute(entry, parts[i]);
                        component.SubAlternateAttributes[parts[i]] = sub;
                    }
                    component = sub;
                }
                component.Attributes.Add(entry.Attribute);
            }
            return components.Count == 0 ? null : components.Values.ToList();
        }

        private static AlternatePropertyAttribute NewAlternatePropertyAttribute(ComponentAttribute entry, string name)
        {
            return new AlternatePropertyAttribute
            {
                Name = name,
                BoardId = entry.BoardId,
                HttpServiceName = entry.Attribute.HttpServiceName,
                ServiceName = entry.Attribute.ServiceName,
                MustIncludeBoardId = entry.IncludeBoardId,
                IsInstance = name.Contains('_')
            };
        }

        /// <summary>
        /// The registered service of the identifier ("SystemService"), or of the component name
        /// it publishes ("system"); null when none.
        /// </summary>
        public IService ResolveServiceName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            IService service = GetService(name);
            if (service != null)
                return service;
            return GetServices().FirstOrDefault(s =>
                s.Description != null && string.Equals(GetServiceComponentName(s.Description.Identifier), name, StringComparison.OrdinalIgnoreCase) ||
                s is BaseService && string.Equals(((BaseService)s).ComponentName, name, StringComparison.OrdinalIgnoreCase));
        }
        #endregion
    }
}
