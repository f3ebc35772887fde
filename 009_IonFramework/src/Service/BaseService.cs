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
   public abstract class BaseService : WatchdogClient, IService
   {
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
      protected Configuration m_configuration;

      protected Ion.Framework.Logging.ILogger m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();

      /// <summary>
      /// Cleared by CreateDatabase when any file had to be written from defaults; Initialize then
      /// persists the configuration once.
      /// </summary>
      protected bool m_DatabaseAlreadyCreated;

      #endregion Members

      #region Properties

      /// <summary>
      /// Overrided the underlying properties of the watch dog
      /// WatchDogName
      /// </summary>

      public override string WatchdogClientName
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
            return m_sd;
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
         if (m_configuration == null)
         {
            return;
         }
         m_configuration.Export(writer, memory);
      }

      /// <summary>
      /// Initialise the database : perform some initialisation processes.
      /// </summary>
      /// <param name="resetConfiguration">if true, reset the configuration and set it to default.</param>
      /// <param name="toDefault">if true, the database will default</param>
      /// <returns>true is the method succeeded</returns>
      public virtual bool InitializeDatabase(bool resetConfiguration, bool toDefault)
      {
         return true;
      }

      public virtual void PostInitialize()
      {
      }

      /// <summary>
      /// Handlers are attached on every call, so calling Initialize twice subscribes them twice and
      /// each change is then reported twice.
      /// </summary>
      public virtual bool Initialize(ServiceDescription serviceDescription)
      {
         lock (m_LockService)
         {
            m_sd = serviceDescription;

            if (m_configuration != null)
            {
               m_configuration.PropertyChanged += new PropertyChangedEventHandler(OnConfigurationChanged);
               m_configuration.ReloadPropertyChanged += new PropertyChangedEventHandler(OnReloadConfigurationChanged);
            }

            // Persisting runs only when CreateDatabase wrote at least one file from defaults, or
            // was never called, so the fresh file receives the in-memory values.
            if (!m_DatabaseAlreadyCreated && m_configuration != null)
            {
               m_configuration.Persist();
            }

         }

         // The health check is set outside the lock, and only for services that are not their own
         // provider.
         if (serviceDescription.ProviderIdentifier != serviceDescription.Identifier)
         {
            Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
         }

         return true;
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

                  // if there's no change on the old value, mark the status as such
                  if (!p.GetValue(childInstance, null).Equals(value))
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
                  iterator.Current.Value = p.GetValue(childInstance, null).ToString();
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
         if (m_configuration != null)
         {
            // Without a configuration object nothing is saved and null is returned, not an empty
            // list.
            return m_configuration.Persist(propertyNames);
         }
         return null;
      }

      /// <summary>
      /// Reload the property values hold on the service with a in-database version values
      /// <param name="propertyNames">the list of property to update in the service</param>
      /// <returns>the list of property description update in the service</returns>
      /// </summary>
      public virtual List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
      {
         List<PropertyDescription> propDescs = null;
         if (m_configuration != null)
         {
            // The refreshed list is indexed in step with propertyNames, so Refresh must return one
            // entry per name, in the same order.
            propDescs = m_configuration.Refresh(propertyNames);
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
      }

      /// <summary>
      /// Both the loop and the final lookup search GetType() and its public base properties, so the
      /// result comes from the final lookup. The alternate name is ignored and the instance is
      /// always this.
      /// </summary>
      protected virtual PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
      {
         //retrieve the service attributes
         PropertyInfo propertyInfo = null;

         Type type = GetType();
         instance = (object)this;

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

      protected virtual void CreateDatabase(string file, string resource, ResourceManager resMgr, bool resetConfiguration)
      {
         CreateDatabase(new string[] { file }, new string[] { resource }, resMgr, resetConfiguration);
      }

      /// <summary>
      /// Reinitialise the configuration to default
      /// </summary>
      protected virtual void CreateDatabase(string[] file, string[] resource, ResourceManager resMgr, bool resetConfiguration)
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
                  DeleteDatabase(file[i]);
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
