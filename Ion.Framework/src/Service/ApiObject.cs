using System;
using System.Collections.Generic;
using System.Reflection;

using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Service
{
    /// <summary>
    /// Base for components that expose properties to the remote interface by name and register
    /// event subscriptions.
    /// </summary>
    public class ApiObject : IApiComponent, IEventSubscribers
    {
		//// Please note: All comments in this init file is used to build an HTML help file via Ionm.GenerateResources. Any comment changes will result in a new help file.

		private readonly object m_LockObject = new object();

        protected int m_BoardId = 0;
        protected String m_ComponentName = string.Empty;
        protected bool m_IncludeBoardId = false;
        protected object m_ObjectToRegister;
        protected Dictionary<String, PropertyRegInfo> m_PropertiesToRegister = new Dictionary<String, PropertyRegInfo>();
        protected List<EventSubscriberAttribute> m_EventSubscriberToRegister = new List<EventSubscriberAttribute>();
        protected IServiceManager m_SvcMgr;
        readonly Type m_Type;

        public ApiObject(int boardId, String componentName, bool includeBoardId)
        {
            m_BoardId = boardId;
            m_ComponentName = componentName;
            m_IncludeBoardId = includeBoardId;
            m_Type = this.GetType();
            // m_ObjectToRegister is null when the subclass does not implement IApiComponent, and
            // Dispose then skips unregistering.
            m_ObjectToRegister = this;
            m_SvcMgr = ServiceManager.GetInstance();
        }

        public ApiObject()
        {
            m_ObjectToRegister = this;
            m_Type = this.GetType();
            // This constructor leaves board id 0, an empty component name and no board-id suffix.
            m_SvcMgr = ServiceManager.GetInstance();
        }

        // Properties

        /// @InitTag: IAPI.DATAOBJECT.BOARDID
        /// Returns the physical board identifier of this object.
        public virtual int BoardId
        {
            get { return m_BoardId; }
            set { m_BoardId = value; }
        }

        // Returns the name of the component. 
        public String ComponentName
        {
            get { return m_ComponentName; }
            protected set { m_ComponentName = value; }
        }

        /// @InitTag: IAPI.DATAOBJECT.INCLUDEBOARDID
        /// Returns True if this object includes a board identifier.
        public bool IncludeBoardId
        {
            get { return m_IncludeBoardId; }
            protected set { m_IncludeBoardId = value; }
        }

        /// @InitTag: IAPI.DATAOBJECT.OBJECTTOREGISTER
        /// Returns the reference of the component that will be registered to expose its attributes.  The reference could be
		/// the object itself or a executing object returned by the OpenConnection API or to any other object.
        public virtual object ObjectToRegister
        {
            // Returns this even when m_ObjectToRegister was set to something else; DataObject
            // overrides it to return the field.
            get { return this; }
        }

        /// @InitTag: IAPI.DATAOBJECT.PROPERTIESTOREGISTER
        /// Returns a list of <see cref="PropertyRegInfo">PropertyRegInfo</see> that represents the attributes property information.
        public List<PropertyRegInfo> PropertiesToRegister
        {
            // Snapshot copy, so callers cannot add to or remove from the registry; it is not taken
            // under m_LockObject.
            get { return new List<PropertyRegInfo>(m_PropertiesToRegister.Values); }
        }

        /// @InitTag: IAPI.DATAOBJECT.ISCOMPONENTATTRIBUTEVALID
        /// Returns True if the dataobject component has the given attribute name, False otherwise.
        public bool IsComponentAttributeValid(String componentAttributeName)
        {
            // Reports every name as valid, whatever it is.
            return true;
        }

        // API Methods

        public virtual void Dispose()
        {
            // Unregisters the attributes before removing the event subscription, and only does the
            // latter when some subscriber was added.
            if (m_ObjectToRegister != null)
            {
                m_SvcMgr.UnregisterComponentAttributes(m_ObjectToRegister as IApiComponent);
            }
            if (m_EventSubscriberToRegister.Count > 0)
            {
                EventManager.GetInstance().Unregister(this);
            }
        }

        /// <summary>
        /// The shorter overloads all forward to the six-argument form, passing null for every
        /// callback and target they omit.
        /// </summary>
        public void AddPropertyRegInfo(String name)
        {
            AddPropertyRegInfo(name, null, null, null, null, null);
        }

        public void AddPropertyRegInfo(String name, string targetHttpService, string targetService)
        {
            AddPropertyRegInfo(name, null, null, null, targetHttpService, targetService);
        }

        public void AddPropertyRegInfo(String name, Func<bool> isAvailable)
        {
            AddPropertyRegInfo(name, isAvailable, null, null, null, null);
        }

        public void AddPropertyRegInfo(String name, Func<bool> isAvailable, Func<String> dynamicPossibleValues)
        {
            AddPropertyRegInfo(name, isAvailable, dynamicPossibleValues, null, null, null);
        }

        public void AddPropertyRegInfo(
            String name,
            Func<bool> isAvailable,
            Func<String> dynamicPossibleValues,
            Func<bool> publicValueDynamic)
        {
            AddPropertyRegInfo(name, isAvailable, dynamicPossibleValues, publicValueDynamic, null, null);
        }

		/// @InitTag: IAPI.DATAOBJECT.ADDPROPERTYREGINFO
		/// This method uses the name of an attribute and eventually functions to register its information that will exposed through IAPI.
		/// IAPI can access information of an attribute via the HTTP request. 
		/// <p>
		/// The following example shows an HTTP request that can be used to interrogate the IAPI service:<br>
        /// http://203.0.113.27/magic/?get.propinfo=dataobject:video.ipaddress:1:&type=1
		/// <br> <br>
		/// <b>Request Parameters</b> <br>
		/// get.propinfo: Is the HTTP request command <br>
		/// dataobject: Is the LACS/IAPI request command that reads the value of an attribute   <br>
		/// Video.IpAddress: Is the name of an attribute   <br>
		/// 1: Nonmandatory board ID parameter <br> <br>
		/// <b>Response Parameters</b> <br>
		/// get: Is the result of the operation  <br>
		/// dataobject: Is the LACS/IAPI request command that reads the property information of an attribute  <br>
		/// 203.0.113.158: Returns the value that was read by the get propinfo request.  <br>
		/// Service.DataObject.Video.IpAddress/1: Returns the attribute name.  <br>
		/// console_enabled: The console (OCX) can see this attribute. <br>
		/// 1: Returns the board ID. <br>
		/// String: Returns the attribute data type.  <br>
		/// valid values are 1 to 255: Returns the possible values for a read or write request. In some cases, the values will be provided by a DynamicPossibleValues. <br>
		/// 0: Returns the minimum value for a read or write request. If there is no minimum, MIN.64 is returned. In some cases the values will be provided by DynamicPossibleValues. <br>
		/// 64: Returns the width length of the responding value.  For a string type attribute, the return value is 64.  In some cases, the return value is mandatory and needs to be increased to avoid potential abort in the process. <br>
		/// This last parameter is not returned in the IAPI file.<br>
		/// normal: Returns the status of the request <br>
		/// This parameter is not returned in the IAPI file.
	    /// @param "String name" Is the name of the attribute to be registered.  The IONM framework uses reflection via the C# framework to retrieve and build a PropertyInfo object.
		///		An exception is raised if the name of the attribute is invalid (non-existent).  The attribute must be defined with the @PropertyAttribute tag, or specified in the IAPI file.
		/// @param "Func<bool> isAvailable" Is an optional C# function that is used to process some IAPI commands. This Callback is called to retrieve the board's availability (IAPI command "isboardlocked").
		/// @param "Func<String> dynamicPossibleValues" Is an optional C# function that is used to process some IAPI commands. This request is called to retrieve the attribute's possible values. This is useful where an attribute's 
		///		possible value must be dynamically calculated.
		/// @param "Func<bool> publicValueDynamic" Is an optional C# function that can be used to hide an attribute. The IONM framework calls this C# function to determine if an attribute is available to access via IAPI and
		///		the console (OCX). If the function return true, then the board's IAPI and OCX (console) can read and write to this attribute.
		/// @param "String targetHttpService" Is the URL where to redirect the IAPI request command, for instance "http://203.0.113.2/".
		/// @param "String targetService" Is the GUID of the service running the IAPI service name.
		public void AddPropertyRegInfo(String name, Func<bool> isAvailable, Func<String> dynamicPossibleValues, Func<bool> publicValueDynamic, String targetHttpService, String targetService)
        {
            try
            {
                lock (m_LockObject)
                {
                    // Name lookup is public-instance and case-sensitive on the runtime type.
                    // GetProperty throws AmbiguousMatchException when the name is ambiguous; the
                    // catch below swallows that after logging it.
                    PropertyInfo propInfo = m_Type.GetProperty(name);

                    if (propInfo != null)
                    {
                        // Keyed by the property's real name, so registering it again replaces the
                        // earlier callbacks instead of adding a duplicate.
                        m_PropertiesToRegister[propInfo.Name] = new PropertyRegInfo
                        {
                            PropInfo = propInfo,
                            IsAvailable = isAvailable,
                            DynamicPossibleValues = dynamicPossibleValues,
                            PublicValueDynamic = publicValueDynamic,
                            TargetHttpService = targetHttpService,
                            TargetService = targetService
                        };
                    }
                    else
                    {
                        // An unknown name is only logged, at Info level, and not thrown, so a
                        // misspelled property silently stays unexposed.
                        System.Console.WriteLine("Failed to create a PropertyRegInfo: {0} - PropertyInfo is null", name);
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Info, "Failed to create a PropertyRegInfo: {0} - PropertyInfo is null", name);
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, ex);
                System.Console.WriteLine(ex.ToString());
            }
        }

        public void RemovePropertyRegInfo(String name)
        {
            lock(m_LockObject)
            {
                // Removal uses the exact key. A name that differs from the registered property
                // name in case is not removed.
                if(m_PropertiesToRegister.ContainsKey(name))
                    m_PropertiesToRegister.Remove(name);
            }
        }

		/// @InitTag: IAPI.DATAOBJECT.ADDEVENTSUBSCRIBER
		///  This API is used to subscriber to an event or a list of events on behalf of a dataobject. 
		///  @param "String topic" This is the name of the the events that will be subscribed to, for instance FaultManagement,Video.Mjpeg
		///  @param "Action<object, string, EventArgs" This is the C# method to execute when the event is fired
		/// @return This function does not return a value
		public void AddEventSubscriber(String topic, Action<Object, String, EventArgs> target)
        {
            // Not locked, unlike the property registry, so subscribers should be added from one
            // thread, before the object is registered with the event manager.
            m_EventSubscriberToRegister.Add(new EventSubscriberAttribute(topic, target));
        }

		/// @InitTag: IAPI.DATAOBJECT.ADDEVENTSUBSCRIBER
		///  This API is used to subscriber to an event or a list of events on behalf of a dataobject. 
		///  @param "String topic" This is the name of the the events that will be subscribed to, for instance FaultManagement,Video.Mjpeg
		///  @param "Action<object, string, EventArgs "  This is the C# method to execute when the event is fired
		///  @param "Action<object, string, EventArgs" This is the C# method to execute when the event is completed
		/// @return This function does not return a value
		public void AddEventSubscriber(String topic, Action<Object, String, EventArgs> target, Action<Object, String, EventArgs> postTarget)
        {
            m_EventSubscriberToRegister.Add(new EventSubscriberAttribute(topic, target, postTarget));
        }

		/// @InitTag: IAPI.DATAOBJECT.ADDEVENTSUBSCRIBER
		///  This API is used to subscriber to an event or a list of events on behalf of a dataobject. 
		///  @param "String topic" This is the name of the events that will be subscribed to, for instance FaultManagement,Video.Mjpeg
		///  @param "Action<Object, String, EventArgs" This is the C# that will be executed
		///  @param "bool isBackground" If set to true, this indicates that the events will be sent on a background thread
		/// @return This function does not return a value
		public void AddEventSubscriber(String topic, Action<Object, String, EventArgs> target, bool isBackground)
        {
            m_EventSubscriberToRegister.Add(new EventSubscriberAttribute(topic, target, isBackground));
        }

        public virtual IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Live enumerator over the list; adding a subscriber while it is being walked makes
            // the enumeration throw.
            return m_EventSubscriberToRegister.GetEnumerator();
        }

    }
}
