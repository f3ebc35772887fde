using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using Ion.Framework.Logging;

namespace Ion.Framework.Service
{
    /// <summary>
    /// ApiObject whose settings live in an IConfiguration; the indexer and most properties read and
    /// write that store by name.
    /// </summary>
    public class DataObject : ApiObject, IDisposable, IDataObject
    {
        protected IConfiguration m_Configuration;
        protected ILogger m_Logger = IonLogger.GetInstance(); // assiging to default to assure that a value is always assigned

		//// Please note: All comments in this init file is used to build an HTML help file via Ionm.GenerateResources. Any comment changes will result in a new help file.

        // Object can be either dataobject or configuration attribute.
        // Ex. dataobject:networkconfiguration.ipaddress  for dataobject as well as <Name="Ethenet0.IpAddress"...> for configuration attribute.
        public object this[string name]
        {
            get
            {
                // Missing names give whatever the configuration returns; MemoryConfiguration
                // returns null.
                return m_Configuration[name];
            }

            set
            {
                m_Configuration[name] = value;
            }
        }

        public DataObject()
        {

        }

        public DataObject(string componentName, bool registerProperties)
            : this(componentName, 0, new MemoryConfiguration(0), registerProperties)
        {
        }

        public DataObject(string componentName, bool registerProperties, bool includeBoardId)
            : this(componentName, 0, new MemoryConfiguration(0), registerProperties, includeBoardId)
        {
        }

        public DataObject(string componentName, int boardId, IConfiguration configuration, bool registerProperties)
            : this(componentName, boardId, configuration, registerProperties, false)
        {
        }

        // Constructor for multi instance data object. Include board id to prevent
        // name clash with other instance.
        public DataObject(string componentName, int boardId, IConfiguration configuration, bool registerProperties, bool includeBoardId)
            : base(boardId, componentName, includeBoardId)
        {
            m_Configuration = configuration;
            // Board id is stored in the configuration as well as the base field; the BoardId
            // override reads only the configuration copy.
            m_Configuration["BoardId"] = boardId;

            if (registerProperties)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, "*** FIX ME, DataObject registering {0} with registerProperties set to true, please m_PropertiesToRegister member to avoid using reflexion to find the attributes to expose in the IONAPI", m_ComponentName);
                // Registration runs inside the constructor, before any derived constructor body,
                // so derived fields are still unset when it happens.
                m_SvcMgr.RegisterComponentAttributes(this);
            }
        }

        public DataObject(string componentName, int boardId, IConfiguration configuration, bool registerProperties, object objectToRegister)
            : base(boardId, componentName, true)
        {
            m_Configuration = configuration;
            m_Configuration["BoardId"] = boardId;
            m_ObjectToRegister = objectToRegister;

            if (registerProperties) m_SvcMgr.RegisterComponentAttributes(this);
        }

        // Properties

        /// @InitTag: IAPI.DATAOBJECT.OBJECTTOREGISTER
        /// Returns the reference of the component that will be registered to expose its attributes.  The reference could be
        /// the object itself or a executing object returned by the OpenConnection API or to any other object.
        public override object ObjectToRegister
        {
            get { return m_ObjectToRegister; }
        }

        // Return configuration member variable
        public IConfiguration DataConfiguration
        {
            get { return m_Configuration; }
            set { m_Configuration = value; }
        }

        /// @InitTag: IAPI.DATAOBJECT.ID
        /// When overloaded by a class, returns the unique identifier of the object.
        [PropertyAttribute(ComponentAttributeName = ("#.id"), IsPublic = false)]
        public virtual int Id
        {
            // Convert.ToInt32 throws FormatException when UniqueId is not numeric.
            get { return Convert.ToInt32(m_Configuration.UniqueId); }
        }

        /// @InitTag: IAPI.DATAOBJECT.BOARDID
        /// Returns or sets the physical board identifier of this object.
        [PropertyAttribute(ComponentAttributeName = ("#.boardid"), IsPublic = false)]
        public override int BoardId
        {
            get 
            {
                // A missing board id reads as 0.
                return m_Configuration["BoardId"] == null ? 0 : Convert.ToInt32(m_Configuration["BoardId"]);
            }

            set { m_Configuration["BoardId"] = value; }
        }

        /// @InitTag: IAPI.DATAOBJECT.ISINTERNAL
        /// When overloaded by a class, gets or sets whether this object is internal to the running
        /// instance.
        [PropertyAttribute(ComponentAttributeName = ("#.isinternal"), IsPublic = false)]
        public virtual Boolean IsInternal
        {
            // Convert.ToBoolean(null) is false, so an unset flag reads as false.
            get { return Convert.ToBoolean(m_Configuration["IsInternal"]); }
            set { m_Configuration["IsInternal"] = value; }
        }
        
        /// @InitTag: IAPI.DATAOBJECT.ENABLED
        /// When overloaded by a class, gets or sets whether this object is
        /// enabled or not.
        [PropertyAttribute(ComponentAttributeName = ("#.enabled"), IsPublic = false)]
        public virtual Boolean Enabled
        {
            get { return Convert.ToBoolean(m_Configuration["Enabled"]); }
            set { m_Configuration["Enabled"] = value; }
        }

        // Methods
        /// @InitTag: IAPI.DATAOBJECT.TOSTRING
        /// Returns the string representation of the object's componentname and boardId
        /// (optional - mainly needed for unique naming of objects).
        public override string ToString()
        {
            // A name that already contains ':' is taken as qualified and gets no suffix; for
            // example "video" on board 2 becomes "video:2".
            if (IncludeBoardId && (m_ComponentName.IndexOf(':') == -1))
                return String.Format("{0}:{1}", ComponentName, BoardId);
            else
                return ComponentName;
        }

        // Gets possible value for a component.
        protected String GetPossibleValues(String componentName)
        {
            PropertyDescription desc = m_SvcMgr.GetPropertyDescription(componentName);
            return (desc != null) ? desc.PossibleValues : String.Empty;
        }

        // Gets possible value for a component.
        protected void GetPossibleValues(string componentName, out int minValue, out int maxValue)
        {
            // When no description exists, the full Int32 range is returned.
            minValue = Int32.MinValue;
            maxValue = Int32.MaxValue;

            PropertyDescription desc = m_SvcMgr.GetPropertyDescription(componentName);
            if (desc != null)
            {
                minValue = desc.MinValue;
                maxValue = desc.MaxValue;
            }
        }

        protected void SetPossibleValues(string componentName, string possibleValues)
        {
            PropertyDescription desc = m_SvcMgr.GetPropertyDescription(componentName);

            if(desc != null)
                desc.PossibleValues = possibleValues;
        }

        protected void SetPossibleValues(string componentName, int minValue, int maxValue)
        {
            PropertyDescription desc = m_SvcMgr.GetPropertyDescription(componentName);

            if (desc != null)
            {
                desc.MinValue = minValue;
                desc.MaxValue = maxValue;
            }
        }

		public readonly static object s_UniqueIdLockObject = new object();

		/// @InitTag: IAPI.DATAOBJECT.CLEANUPCOMPONENTS
		/// This method releases the IONAPI components of a dataobject
        public void CleanUpComponents()
        {
            string componentName;
            // Make component name with board id if need be.
            if (m_IncludeBoardId == false)
                componentName = m_ComponentName;
            else if (m_ComponentName.IndexOf(':') < 0)
                componentName = m_ComponentName + ":" + m_Configuration["BoardId"];
            else
                componentName = m_ComponentName;

            m_SvcMgr.RemoveComponent(componentName, true);
        }

        // Exports configuration to specified file.
		/// @InitTag: IAPI.DATAOBJECT.EXPORT
        public virtual void Export(StreamWriter writer, Boolean memory)
        {
			if (m_Configuration != null)
				m_Configuration.Export(writer, memory);
        }

		/// @InitTag: IAPI.DATAOBJECT.REFRESH
        // Refresh configuration from persistent storage.
        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // A null status means nothing was refreshed, which is always the case for
            // MemoryConfiguration.
            List<PropertyDescription> status = m_Configuration.Refresh(propertyNames);
            if (status == null)
                return status;

            int index = 0;
            foreach( PropertyName name in propertyNames )
            {
                // Assumes status has one entry per name in the same order; a shorter status list
                // throws.
                if( status[ index ].Status == AttributeStatus.ok )
                {
                    PropertyInfo property = GetType().GetProperty( name.Name );
                    if( property != null && property.CanWrite )
                    {
                        // Writes each property back to itself so its setter side effects run
                        // against the reloaded values.
                        property.SetValue( this, property.GetValue( this, null ), null );
                    }
                }
                index++;
            }
            
            return status;
        }

		/// @InitTag: IAPI.DATAOBJECT.PERSIST
		/// Saves configuration to persistent storage.
        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
			if (m_Configuration != null)
				return m_Configuration.Persist(propertyNames);
			else
				return null;
        }

		/// <summary>
		/// Saves the whole configuration to persistent storage, through Persist(PropertyNameList)
		/// with no list; returns what that returns.
		/// </summary>
		public List<PropertyDescription> Persist()
		{
			return Persist(null);
		}

		/// @InitTag: IAPI.DATAOBJECT.REMOVE
        // Remove configuration from persistent storage.
        public virtual Boolean Remove()
        {
            // The components are cleaned up before the storage entry goes, so nothing stays
            // exposed for a removed configuration.
            CleanUpComponents();

            return m_Configuration.Remove();
        }

        // Interface IDisposable
        // Dispose the configuration.
        public override void Dispose()
        {
            // Runs CleanUpComponents and disposes the logger, then unregisters the attributes and
            // events in the base class.
            Dispose(true);
            base.Dispose();
        }

        // Dispose the configuration.
        protected virtual void Dispose(Boolean disposing)
        {
            // When called from the finalizer, disposing is false and only the flag is set; no
            // managed objects are touched.
            if (!m_Disposed && disposing)
            {
                CleanUpComponents();
                // m_Logger defaults to the shared IonLogger instance, which is left open for
                // other objects; only a logger assigned in its place is disposed here.
                if (!ReferenceEquals(m_Logger, IonLogger.GetInstance()))
                    m_Logger?.Dispose();
            }

            m_Disposed = true;
        }

        // Dispose the configuration - destructor.
        ~DataObject()
        {
            Dispose(false);
        }

        // Private member variables
        private bool m_Disposed = false;       // Set to true if disposed      
    }
}
