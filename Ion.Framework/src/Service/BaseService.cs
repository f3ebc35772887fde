using System;
using System.Collections.Generic;
using System.Reflection;

using System.IO;
using System.ComponentModel;
using System.Security.Permissions;
using System.Resources;

using System.Transactions;

using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Watchdog;

namespace Ion.Framework.Service
{
   /// <summary>
   /// Must be derived from to create a service
   /// </summary>
   public abstract class BaseService : ApiObject, IService, IWatchdogClient, IDisposable
   {
      #region Constructors

      protected BaseService()
      {
         m_WatchdogClient = new ServiceWatchdogClient(this);
      }

      /// <summary>
      /// A service published under a component name: when boolIsPublished is set, the service
      /// manager registers its attributes (those added with AddPropertyRegInfo, else its
      /// [Property] properties) when it registers the service; otherwise the service registers
      /// them itself.
      /// </summary>
      protected BaseService(string componentName, bool boolIsPublished)
         : base(0, componentName, false)
      {
         m_WatchdogClient = new ServiceWatchdogClient(this);
         m_IsPublished = boolIsPublished;
      }

      #endregion Constructors

      #region Watchdog

      /// <summary>
      /// The watchdog entry of the service: the watchdog validates the service through it.
      /// </summary>
      private sealed class ServiceWatchdogClient : WatchdogClient
      {
         private readonly BaseService m_Service;

         public ServiceWatchdogClient(BaseService service)
         {
            m_Service = service;
         }

         public override bool Validate()
         {
            return m_Service.Validate();
         }

         public override string WatchdogClientName
         {
            get { return m_Service.WatchdogClientName; }
         }
      }

      private readonly ServiceWatchdogClient m_WatchdogClient;

      /// <summary>
      /// Validate the service (the watchdog calls it periodically).
      /// </summary>
      public abstract bool Validate();

      #endregion Watchdog

      #region Events

      /// <summary>
      /// Raised by RaiseOnEventFired with a string sender and a topic name alongside the event
      /// args.
      /// </summary>
      public event GenericEventHandler OnEventFired;

      /// <summary>
      /// Fire an event to all listeners
      /// </summary>
      /// <param name="sender">the sender object</param>
      /// <param name="e">the event args</param>
    
      public void RaiseOnEventFired(string sender, string topicName, System.EventArgs e)
      {
         // Checked before the call so that raising with no subscriber does nothing instead of
         // throwing.
         if (OnEventFired != null)
         {
            OnEventFired(sender, topicName, e);
         }
      }


      #endregion Events

      #region Members

      /// <summary>
      /// Guards Initialize, so the description and the configuration handlers are set up under one
      /// lock.
      /// </summary>
      protected object m_LockService = new object();

      //the service description
      protected ServiceDescription m_sd;

      // Configuration object
      protected Configuration m_Configuration;

      /// <summary>
      /// The configuration that the service's registered properties read and write (its own
      /// configuration, as on a DataObject).
      /// </summary>
      public IConfiguration DataConfiguration
      {
         get { return m_Configuration; }
         set { m_Configuration = (Configuration)value; }
      }

      /// <summary>
      /// Reset flag of the current InitializeDatabase call, used by the CreateDatabase overloads
      /// without one.
      /// </summary>
      private bool m_ResetConfiguration;

      private bool m_IsPublished;

      private bool m_Enabled = true;

      protected Ion.Framework.Logging.ILogger m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();

      /// <summary>
      /// Cleared by CreateDatabase when any file had to be written from defaults; Initialize then
      /// persists the configuration once.
      /// </summary>
      protected bool m_DatabaseAlreadyCreated;

      /// <summary>
      /// The database files CreateDatabase had to write from defaults (missing, or recreated)
      /// during the current InitializeDatabase call.
      /// </summary>
      protected List<string> m_MissingDatabaseFiles = new List<string>();

      /// <summary>
      /// The service's data objects (components such as "illuminator_1"), by id; GetPropertyInfo
      /// resolves the properties of their components on them.
      /// </summary>
      protected List<Dictionary<int, IDataObject>> m_DataObjectCollections = new List<Dictionary<int, IDataObject>>();

      /// <summary>
      /// The service's data objects keyed by their component name (the controllers of the
      /// extension manager); GetPropertyInfo resolves their components' properties on them too.
      /// </summary>
      protected List<Dictionary<string, IDataObject>> m_DataObjectCollections2 = new List<Dictionary<string, IDataObject>>();

      #endregion Members

      #region Properties

      /// <summary>
      /// Overrided the underlying properties of the watch dog
      /// WatchDogName
      /// </summary>

      public virtual string WatchdogClientName
      {
         get
         {
            // Before Initialize has run there is no description, so a fixed label is returned
            // instead of dereferencing null.
            if (m_sd == null)
            {
               return "(uninitialised service)";
            }

            return Description.DisplayName;
         }
      }


      /// <summary>
      /// Get the description of the service I hold
      /// <returns>the service description of the service I hold</returns>
      /// </summary>
      public ServiceDescription Description
      {
         get
         {
            // Before Initialize hands the registered description over (InitializeDatabase runs
            // first), the one of the service's own attributes.
            return m_sd ?? (m_sd = new ServiceDescription(this));
         }
      }

      #endregion Properties

      #region Methods

      /// <summary>
      /// Invoke a method of a specific service
      /// <param name="methodName">the method name</param>
      /// <param name="parameters">the list of parameters</param>
      /// <returns>a object which is the results of the invoked method</returns>
      /// </summary>
      public virtual object Invoke(string methodName, params object[] parameters)
      {
         //invoke the method from .Net reflection helper
         return Reflection.Invoke(this, methodName, parameters);
      }


      /// <summary>
      /// Does nothing when the service has no configuration object.
      /// </summary>
      public virtual void ExportConfiguration(StreamWriter writer, bool memory)
      {
         if (m_Configuration == null)
         {
            return;
         }
         m_Configuration.Export(writer, memory);
      }

      /// <summary>
      /// Initialise the database : perform some initialisation processes. The service manager
      /// calls this form; it keeps the reset flag for the CreateDatabase overloads without one and
      /// runs the parameterless InitializeDatabase.
      /// </summary>
      /// <param name="resetConfiguration">if true, reset the configuration and set it to default.</param>
      /// <param name="toDefault">if true, the database will default</param>
      /// <returns>true is the method succeeded</returns>
      public virtual bool InitializeDatabase(bool resetConfiguration, bool toDefault)
      {
         m_ResetConfiguration = resetConfiguration;
         m_MissingDatabaseFiles.Clear();
         return InitializeDatabase();
      }

      /// <summary>
      /// Creates the service's database (CreateDatabase) and retrieves its configuration.
      /// </summary>
      public virtual bool InitializeDatabase()
      {
         return true;
      }

      public virtual void PostInitialize()
      {
      }

      /// <summary>
      /// The service manager calls this form: it keeps the description and runs the
      /// parameterless Initialize.
      /// </summary>
      public virtual bool Initialize(ServiceDescription serviceDescription)
      {
         lock (m_LockService)
         {
            m_sd = serviceDescription;
         }

         return Initialize();
      }

      /// <summary>
      /// Handlers are attached on every call, so calling Initialize twice subscribes them twice and
      /// each change is then reported twice.
      /// </summary>
      public virtual bool Initialize()
      {
         lock (m_LockService)
         {
            if (m_Configuration != null)
            {
               m_Configuration.PropertyChanged += new PropertyChangedEventHandler(OnConfigurationChanged);
               m_Configuration.ReloadPropertyChanged += new PropertyChangedEventHandler(OnReloadConfigurationChanged);
            }

            // Persisting runs only when CreateDatabase wrote at least one file from defaults, or
            // was never called, so the fresh file receives the in-memory values.
            if (!m_DatabaseAlreadyCreated && m_Configuration != null)
            {
               m_Configuration.Persist();
            }

         }

         // The health check is set outside the lock, and only for services that are not their own
         // provider.
         if (m_sd != null && m_sd.ProviderIdentifier != m_sd.Identifier)
         {
            Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
         }

         return true;
      }

      /// <summary>
      /// A health condition (temperature, signal, ...) changed.
      /// </summary>
      public virtual void HealthConditionChanged(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
      {
      }

      /// <summary>
      /// Whether the service is switched on; kept in the "Enabled" entry of the configuration when
      /// the service has one.
      /// </summary>
      public virtual bool Enabled
      {
         get
         {
            if (m_Configuration != null && m_Configuration["Enabled"] != null)
            {
               return Convert.ToBoolean(m_Configuration["Enabled"]);
            }
            return m_Enabled;
         }
         set
         {
            m_Enabled = value;
            if (m_Configuration != null)
            {
               m_Configuration["Enabled"] = value;
            }
         }
      }

      /// <summary>
      /// Whether the product enables the service (its feature).
      /// </summary>
      public virtual bool IsServiceEnabled()
      {
         return true;
      }

      /// <summary>
      /// Whether the service manager registers the service's attributes itself.
      /// </summary>
      public bool IsPublished
      {
         get { return m_IsPublished; }
      }

      /// <summary>
      /// Fires the event topic through the event manager, and to the listeners of OnEventFired
      /// (the HTTP services that hand the service's events on to their clients).
      /// </summary>
      public void RaiseEvent(object sender, string topicName, EventArgs e)
      {
         EventManager.GetInstance().Fire(sender, topicName, e);
         RaiseOnEventFired(Convert.ToString(sender), topicName, e);
      }

      /// <summary>
      /// Shutdown the service and do some cleaning
      /// </summary>
      public virtual void Shutdown()
      {
      }

      /// <summary>
      /// Get a list of given properties (given by their names)
      /// <params name="propertyNames">a list of property names</params>
      /// <params name="includePropertyAttribute">if true, include the property description in the returned definition</params>
      /// <returns>a collection containing the values</returns>
      /// </summary>
      public virtual List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
      {
         // One description is returned per requested name, in the same order, even for names that
         // cannot be resolved.
         List<PropertyDescription> properties = new List<PropertyDescription>(propertyNames.Count);

         //various declaration
         object childInstance = this;

         foreach (PropertyName pn in propertyNames)
         {
            PropertyDescription pDesc = null;
            // The lookup runs outside the try, so an exception from GetPropertyInfo escapes
            // instead of marking the entry invalid.
            PropertyInfo prop = GetPropertyInfo(pn.Name, pn.AlternateName, out childInstance);
            try
            {
               //found the property in the config;
               if (prop == null)
               {
                  pDesc = new PropertyDescription(pn, null);
                  pDesc.Status = AttributeStatus.unknown;
               }
               else
               {
                  pDesc = new PropertyDescription(prop, pn, childInstance, includePropertyAttribute);
               }
            }
            catch
            {
               if (pDesc == null)
               {
                  pDesc = new PropertyDescription(pn, null);
               }

               // A failure while building the description is reported as an invalid entry, not
               // rethrown.
               pDesc.Status = AttributeStatus.invalid;
            }

            properties.Add(pDesc);
         }
         return properties;
      }

      /// <summary>
      /// Set a list of given named properties with specific values
      /// <param name="properties">a list of property descriptions to set</param>
      /// <returns>a collection containing the values validation</returns>
      /// </summary>
      public virtual List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
      {
         try
         {
            // Loop the different properties and check
            // if the value can be converted to the right
            // format.
            IEnumerator<PropertyDescription> iterator = properties.GetEnumerator();
            while (iterator.MoveNext())
            {
               object childInstance = this;
               PropertyInfo p = GetPropertyInfo(iterator.Current.Name, iterator.Current.AlternateName, out childInstance);
               if (p == null)
               {
                  iterator.Current.Status = AttributeStatus.unknown;
                  continue;
               }

               // Entries already marked invalid or notwritable by the caller are left untouched.
               if (iterator.Current.Status == AttributeStatus.invalid)
               {
                  continue;
               }

               if (iterator.Current.Status == AttributeStatus.notwritable)
               {
                  continue;
               }

               if (!p.CanWrite)
               {
                  iterator.Current.Status = AttributeStatus.notwritable;
                  continue;
               }

               try
               {
                  object value = null;

                  if (p.PropertyType.IsEnum)
                  {
                     // Enum values must arrive as strings; any other value type fails the cast and
                     // the entry is marked invalid.
                     value = Enum.Parse(p.PropertyType, (string)iterator.Current.Value);
                  }
                  else
                  {
                     value = Convert.ChangeType(iterator.Current.Value, p.PropertyType);
                  }

                  // if there's no change on the old value, mark the status as such (unless the
                  // caller forces the update)
                  if (iterator.Current.ForceUpdate || !object.Equals(p.GetValue(childInstance, null), value))
                  {
                     p.SetValue(childInstance, value, null);
                     iterator.Current.Status = AttributeStatus.ok;
                  }
                  else
                  {
                     iterator.Current.Status = AttributeStatus.nochange;
                  }
               }
               catch
               {
                  iterator.Current.Status = AttributeStatus.invalid;
                  // On a failed conversion the entry value is replaced with the current value, so
                  // the caller sees what is still in effect.
                  iterator.Current.Value = Convert.ToString(p.GetValue(childInstance, null));
               }
            }
         }
         catch (Exception)
         {
            throw;
         }
         return properties;
      }

      /// <summary>
      /// Update the database with the property values hold on the service
      /// <param name="propertyNames">the list of property to update in the database</param>
      /// <returns>the list of property description updates in the database</returns>
      /// </summary>
      public virtual List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
      {
         if (m_Configuration != null)
         {
            // Without a configuration object nothing is saved and null is returned, not an empty
            // list.
            return m_Configuration.Persist(propertyNames);
         }
         return null;
      }

      /// <summary>
      /// Update the database with all the property values hold on the service
      /// </summary>
      public List<PropertyDescription> SaveProperties()
      {
         return SaveProperties(null);
      }

      /// <summary>
      /// Saves the listed entries of the configuration (all of them for null).
      /// </summary>
      protected List<PropertyDescription> Persist(PropertyNameList propertyNames)
      {
         return m_Configuration != null ? m_Configuration.Persist(propertyNames) : null;
      }

      /// <summary>
      /// Fires Configuration/ConfigurationChanged with these changes once more after delayMs
      /// milliseconds (for values the system recomputes after a change).
      /// </summary>
      protected void SendDelayedConfigurationChanged(List<ConfigurationChangedInfo> changes, int delayMs)
      {
         System.Threading.Tasks.Task.Delay(delayMs).ContinueWith(t =>
         {
            EventManagerArgs args = new EventManagerArgs(ToString());
            args["ChangedList"] = changes;
            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", args);
         });
      }

      /// <summary>
      /// Saves the whole configuration.
      /// </summary>
      protected List<PropertyDescription> Persist()
      {
         return Persist(null);
      }

      /// <summary>
      /// Set one property (SetProperties with a single description).
      /// </summary>
      public virtual PropertyDescription SetProperty(PropertyDescription property)
      {
         return SetProperties(new List<PropertyDescription> { property })[0];
      }

      /// <summary>
      /// Reload the property values hold on the service with a in-database version values
      /// <param name="propertyNames">the list of property to update in the service</param>
      /// <returns>the list of property description update in the service</returns>
      /// </summary>
      public virtual List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
      {
         List<PropertyDescription> propDescs = null;
         if (m_Configuration != null)
         {
            // The refreshed list is indexed in step with propertyNames, so Refresh must return one
            // entry per name, in the same order.
            propDescs = m_Configuration.Refresh(propertyNames);
            int index = 0;
            foreach (PropertyName pn in propertyNames)
            {
               object childInstance = this;
               if (propDescs[index].Status == AttributeStatus.ok)
               {
                  PropertyInfo p = GetPropertyInfo(pn.Name, pn.AlternateName, out childInstance);

                  if ((p != null) && p.CanWrite)
                  {
                     // Writing a property back with its own value runs its setter, so any side
                     // effects of the reload take place.
                     p.SetValue(childInstance, p.GetValue(childInstance, null), null);
                  }
               }
               index++;
            }
         }
         return propDescs;
      }

      public virtual string[] GetInstanceNames()
      {
         return null;
      }

      /// <summary>
      /// Instance names of the component; by default those of GetInstanceNames().
      /// </summary>
      public virtual string[] GetInstanceNames(string componentName)
      {
         return GetInstanceNames();
      }

      /// <summary>
      /// The description of one property (GetProperties with a single name).
      /// </summary>
      public virtual PropertyDescription GetProperty(PropertyName propertyName, bool includePropertyAttribute)
      {
         PropertyNameList propertyNames = new PropertyNameList();
         propertyNames.AddPropertyName(propertyName.Name, propertyName.AlternateName);
         return GetProperties(propertyNames, includePropertyAttribute)[0];
      }

      public virtual bool IsComponentValid(string alternatePropertyName)
      {
         return true;
      }

      /// <summary>
      /// Dispose
      /// </summary>
      public override void Dispose()
      {
         base.Dispose();
         m_WatchdogClient.Dispose();
      }

      /// <summary>
      /// The property of a data object of m_DataObjectCollections when the alternate name names its
      /// component. Otherwise both the loop and the final lookup search GetType() and its public
      /// base properties, so the result comes from the final lookup, and the instance is this.
      /// </summary>
      protected virtual PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
      {
         // A property of one of the service's data objects: the component of the alternate name
         // ("system.illuminator_1.intensity", "illuminator_1:0.intensity") is its ComponentName.
         if (!string.IsNullOrEmpty(alternatePropertyName) && m_DataObjectCollections.Count > 0)
         {
            int dot = alternatePropertyName.LastIndexOf('.');
            if (dot > 0)
            {
               int boardId;
               string component = ServiceManager.ParseName(alternatePropertyName, out boardId);
               component = component.Substring(0, Math.Min(component.Length, component.LastIndexOf('.') < 0 ? component.Length : component.LastIndexOf('.')));
               string lastComponent = component.Substring(component.LastIndexOf('.') + 1);
               foreach (Dictionary<int, IDataObject> collection in m_DataObjectCollections)
               {
                  foreach (IDataObject dataObject in collection.Values)
                  {
                     if (string.Equals(dataObject.ComponentName, component, StringComparison.OrdinalIgnoreCase) ||
                         string.Equals(dataObject.ComponentName, lastComponent, StringComparison.OrdinalIgnoreCase))
                     {
                        instance = dataObject;
                        return dataObject.GetType().GetProperty(propertyName);
                     }
                  }
               }
            }
         }

         if (!string.IsNullOrEmpty(alternatePropertyName) && m_DataObjectCollections2.Count > 0)
         {
            int boardId;
            string component = ServiceManager.ParseName(alternatePropertyName, out boardId);
            int dot = component.LastIndexOf('.');
            if (dot > 0)
            {
               component = component.Substring(0, dot);
               string lastComponent = component.Substring(component.LastIndexOf('.') + 1);
               foreach (Dictionary<string, IDataObject> collection in m_DataObjectCollections2)
               {
                  foreach (IDataObject dataObject in collection.Values)
                  {
                     if (string.Equals(dataObject.ComponentName, component, StringComparison.OrdinalIgnoreCase) ||
                         string.Equals(dataObject.ComponentName, lastComponent, StringComparison.OrdinalIgnoreCase))
                     {
                        instance = dataObject;
                        return dataObject.GetType().GetProperty(propertyName);
                     }
                  }
               }
            }
         }

         //retrieve the service attributes
         PropertyInfo propertyInfo = null;

         Type type = GetType();
         instance = this;

         // walk up the inherited classes until the property is found
         while (propertyInfo == null && type != null)
         {
            propertyInfo = type.GetProperty(propertyName);
            type = type.BaseType;
         }

         //get the info
         propertyInfo = GetType().GetProperty(propertyName);

         return propertyInfo;
      }

      protected virtual void OnConfigurationChanged(object obj, PropertyChangedEventArgs e)
      {

      }

      protected virtual void OnReloadConfigurationChanged(object obj, PropertyChangedEventArgs e)
      {

      }

      /// <summary>
      /// Check that the database exists
      /// </summary>
      /// <returns></returns>
      protected virtual bool DatabaseExist(string file)
      {
         DirectoryInfo databaseDirectory = EnvironmentInfo.GetDatabaseDirectory();
         string fileName = Path.Combine(databaseDirectory.FullName, file);
         return File.Exists(fileName);
      }

      /// <summary>
      /// CreateDatabase with the reset flag of the current InitializeDatabase call.
      /// </summary>
      protected virtual void CreateDatabase(string file, string resource, ResourceManager resMgr)
      {
         CreateDatabase(file, resource, resMgr, m_ResetConfiguration);
      }

      protected virtual void CreateDatabase(string[] file, string[] resource, ResourceManager resMgr)
      {
         CreateDatabase(file, resource, resMgr, m_ResetConfiguration);
      }

      protected virtual void CreateDatabase(string file, string resource, ResourceManager resMgr, bool resetConfiguration)
      {
         CreateDatabase(new string[] { file }, new string[] { resource }, resMgr, resetConfiguration);
      }

      /// <summary>
      /// CreateDatabase with the reset flag of the current InitializeDatabase call; a reset keeps
      /// the files listed in filesToKeep (they are recreated only when missing or corrupted).
      /// </summary>
      protected virtual void CreateDatabase(string[] file, string[] resource, ResourceManager resMgr, List<string> filesToKeep)
      {
         CreateDatabase(file, resource, resMgr, m_ResetConfiguration, filesToKeep);
      }

      /// <summary>
      /// Reinitialise the configuration to default
      /// </summary>
      protected virtual void CreateDatabase(string[] file, string[] resource, ResourceManager resMgr, bool resetConfiguration)
      {
         CreateDatabase(file, resource, resMgr, resetConfiguration, null);
      }

      /// <summary>
      /// Reinitialise the configuration to default, except the files of filesToKeep on a reset.
      /// </summary>
      private void CreateDatabase(string[] file, string[] resource, ResourceManager resMgr, bool resetConfiguration, List<string> filesToKeep)
      {
         try
         {
            DirectoryInfo databaseDirectory = EnvironmentInfo.GetDatabaseDirectory();

            // A single malformed file marks the whole set for recreation, so related files stay
            // consistent.
            bool fileIsGoodXml = true;
            if (resetConfiguration)
            {
               for (int i = 0, c = file.Length; i < c; i++)
               {
                  if (filesToKeep == null || !filesToKeep.Contains(file[i]))
                  {
                     DeleteDatabase(file[i]);
                  }
               }
            }
            else
            {
               for (int i = 0, c = file.Length; i < c; i++)
               {
                  string fileName = Path.Combine(databaseDirectory.FullName, file[i]);
                  if (File.Exists(fileName))
                  {
                     if (XmlHelper.IsXmlFileWellFormed(fileName) == false)
                     {
                        m_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "The database {0} is corrupted. This database has been recreated with its default values", file[i]);
                        fileIsGoodXml = false;
                        // The corrupted file is kept beside the original as a ".corrupted" copy,
                        // overwritten on each occurrence, before the set is deleted.
                        File.Copy(fileName, fileName + ".corrupted", true);
                     }
                  }
               }
            }

            if (fileIsGoodXml == false)
            {
               for (int i = 0, c = file.Length; i < c; i++)
               {
                  DeleteDatabase(file[i]);
               }
            }

            // Set first and cleared again for each file written from defaults, so it ends true
            // only when every file already existed.
            m_DatabaseAlreadyCreated = true;

            for (int i = 0, c = file.Length; i < c; i++)
            {
               string fileName = Path.Combine(databaseDirectory.FullName, file[i]);
               if (!File.Exists(fileName))
               {
                  m_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Create the database: " + fileName);
                  using (StreamWriter writer = File.CreateText(fileName))
                  {
                     // A resource index is paired with each file index, so both arrays must have
                     // the same length.
                     writer.Write(resMgr.GetString(resource[i]));
                  }

                  m_DatabaseAlreadyCreated = false;
                  m_MissingDatabaseFiles.Add(file[i]);
               }
            }
         }
         catch (Exception e)
         {
            // Every failure here is logged and swallowed, so callers cannot tell that the files
            // were not created.
            m_Logger.Log(TraceModule.Framework, e);
         }
      }

      /// <summary>
      /// Delete a database
      /// </summary>
      protected virtual void DeleteDatabase(string file)
      {
         DirectoryInfo databaseDirectory = EnvironmentInfo.GetDatabaseDirectory();
         string fileName = Path.Combine(databaseDirectory.FullName, file);

         File.Delete(fileName);
      }

      protected virtual PropertyDescription GenerateUnknownPropertyDesc(string propertyName, string alternatePropertyName)
      {
         PropertyDescription pDesc = new PropertyDescription(propertyName, alternatePropertyName, null);
         pDesc.Status = AttributeStatus.unknown;

         return pDesc;
      }
      #endregion Methods
   }
}
