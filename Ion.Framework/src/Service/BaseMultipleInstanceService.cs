/*
 * Manages a service made of many instances of T, kept in two dictionaries: one keyed by int, one
 * keyed by an "id:sub" string. A property request names its instance through the alternate name.
 * GetInstance parses that name into the string key, and GetPropertyInfo reflects on the matching
 * instance, so GetProperties and SetProperties read and write on it. Export, reload and save walk
 * the int-keyed dictionary and cast each instance to IDatabase. Reload and save also first tag
 * every requested name with its owning instance through SetPropertyOwner. This class never adds to
 * either dictionary, so derived classes must fill both before these calls find anything.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Collections;
using System.Transactions;

using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Service
{
   /// <summary>
   /// Must be derived from to create a service which have many instances.
   /// </summary>
   public abstract class BaseMultipleInstanceService<T> : BaseService
   {
      #region Members

      /// <summary>
      /// Instances by int key; ExportConfiguration, ReloadProperties and SaveProperties iterate
      /// this one, so every value here must implement IDatabase or their casts throw
      /// InvalidCastException.
      /// </summary>
      protected Dictionary<int, T> m_InstanceDictionaryUID = new Dictionary<int, T>();

      /// <summary>
      /// Instances by "id:sub" key (for example "1:0"); GetInstance looks instances up here and
      /// GetInstanceNames lists them.
      /// </summary>
      protected Dictionary<string, T> m_InstanceDictionary = new Dictionary<string, T>();

      #endregion Members

      #region Constructors

      protected BaseMultipleInstanceService()
      {
      }

      protected BaseMultipleInstanceService(string componentName, bool boolIsPublished)
         : base(componentName, boolIsPublished)
      {
      }

      #endregion Constructors

      #region methods

      /// <summary>
      /// Export the configuration of all instances
      /// </summary>
      /// <param name="writer"></param>
      public override void ExportConfiguration(StreamWriter writer, bool memory)
      {
         Dictionary<int, T>.Enumerator enumerator = m_InstanceDictionaryUID.GetEnumerator();

         while (enumerator.MoveNext())
         {
            ((IDatabase)enumerator.Current.Value).Export(writer, memory);
            // With memory false the loop stops after the first instance in dictionary enumeration
            // order, so only that instance is exported; with memory true every instance is
            // exported.
            if (memory == false)
            {
               return;
            }
         }
      }

      /// <summary>
      /// Fetch the values of the properties
      /// </summary>
      /// <param name="propertyNames">the property names</param>
      /// <param name="includePropertyAttribute">if true, include the property description in the returned definition</param>
      public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
      {
         List<PropertyDescription> properties = new List<PropertyDescription>(propertyNames.Count);

         foreach (PropertyName pn in propertyNames)
         {
            PropertyDescription pDesc = null;
            PropertyInfo prop = null;
            object childInstance = null;
            try
            {
               // Resolves the property on the instance named by the alternate name, and
               // childInstance receives that instance.
               prop = GetPropertyInfo(pn.Name, pn.AlternateName, out childInstance);

               // try the service configuration : we may fetch a property that does not bellong to an instance
               if (prop == null)
               {
                  // Fallback for a property of the service itself rather than of an instance; the
                  // service (this) then becomes the owner.
                  prop = GetType().GetProperty(pn.Name);
                  if (prop == null)
                  {
                     pDesc = GenerateUnknownPropertyDesc(pn.Name, pn.AlternateName);
                  }
                  else
                  {
                     pDesc = new PropertyDescription(prop, pn, this, includePropertyAttribute);
                  }
               }
               else
               {
                  pDesc = new PropertyDescription(prop, pn, childInstance, includePropertyAttribute);
               }
            }
            catch
            {
               // An exception thrown before pDesc is assigned still yields one entry, so the
               // result always has one description per requested name, in request order.
               if (pDesc == null)
               {
                  pDesc = new PropertyDescription(pn, null);
               }

               pDesc.Status = AttributeStatus.invalid;
            }

            properties.Add(pDesc);
         }
         return properties;
      }

      /// <summary>
      /// Set a list of given named properties with specific values
      /// </summary>
      /// <param name="properties">a list of property descriptions to set</param>
      public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
      {
         // Loop the different properties and check
         // if the value can be converted to the right
         // format.
         IEnumerator<PropertyDescription> iterator = properties.GetEnumerator();
         PropertyInfo p = null;
         object childInstance = null;
         while (iterator.MoveNext())
         {
            PropertyDescription pd = iterator.Current;
            // Lookup failures inside GetPropertyInfo are swallowed and come back as null, which
            // this loop reports as unknown.
            p = GetPropertyInfo(pd.Name, pd.AlternateName, out childInstance);
            if (p == null)
            {
               pd.Status = AttributeStatus.unknown;
               continue;
            }

            // A description already marked invalid by the caller is left untouched and keeps its
            // status.
            if (iterator.Current.Status == AttributeStatus.invalid)
            {
               continue;
            }

            if (p.CanWrite)
            {
               try
               {
                  object value = null;

                  if (p.PropertyType.IsEnum)
                  {
                     // The cast to string throws for a non-string value; the catch below then
                     // marks the entry invalid.
                     value = Enum.Parse(p.PropertyType, (string)pd.Value);
                  }
                  else
                  {
                     // Converts to the property's type, for example the string "5" becomes the int
                     // 5 for an int property; a value that cannot be converted throws and lands in
                     // the catch.
                     value = Convert.ChangeType(pd.Value, p.PropertyType);
                  }

                  // if there's no change on the old value, mark the status as such
                  if (!object.Equals(p.GetValue(childInstance, null), value))
                  {
                     p.SetValue(childInstance, value, null);
                     pd.Status = AttributeStatus.ok;
                  }
                  else
                  {
                     pd.Status = AttributeStatus.nochange;
                  }
               }
               catch
               {
                  pd.Status = AttributeStatus.invalid;
                  // On failure the submitted value is replaced by the instance's current value as
                  // a string, so the caller sees what is still in effect.
                  pd.Value = Convert.ToString(p.GetValue(childInstance, null));
               }
            }
            else
            {
               pd.Status = AttributeStatus.notwritable;
            }

            // Set for every resolved property, whatever its status, so the caller learns the type
            // that declared it.
            pd.Namespace = p.ReflectedType.FullName;
         }

         return properties;
      }

      public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
      {
         List<PropertyDescription> propertyDescriptions = new List<PropertyDescription>(propertyNames.Count);

         // Fills in each name's Owner so that GetSubPropertyNameList can split the list per
         // instance.
         SetPropertyOwner(propertyNames);

         Dictionary<int, T>.Enumerator enumerator = m_InstanceDictionaryUID.GetEnumerator();

         // An exception leaves Complete uncalled, so the scope rolls the transaction back, and the
         // descriptions gathered before the failure are still returned.
         using (TransactionScope scope = new TransactionScope())
         {
            try
            {
               while (enumerator.MoveNext())
               {
                  // Only the names owned by the current instance are passed to its Refresh.
                  PropertyNameList instancePropertyNames = propertyNames.GetSubPropertyNameList(enumerator.Current.Value);
                  List<PropertyDescription> currentPropertyDescriptions = ((IDatabase)enumerator.Current.Value).Refresh(instancePropertyNames);
                  propertyDescriptions.AddRange(currentPropertyDescriptions);
               }

               scope.Complete();
            }
            catch
            {

            }
         }
         return propertyDescriptions;
      }

      public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
      {
         // Stays null when propertyNames is null, so a full save returns null instead of a list.
         List<PropertyDescription> propertyDescriptions = null;
         if (propertyNames != null)
         {
            propertyDescriptions = new List<PropertyDescription>(propertyNames.Count);
            SetPropertyOwner(propertyNames);
         }

         // Joins an ambient transaction if there is one. A failure rolls the whole save back and
         // reaches the caller, as it does for a single-instance service.
         using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
         {
            try
            {
               Dictionary<int, T>.Enumerator enumerator = m_InstanceDictionaryUID.GetEnumerator();
               while (enumerator.MoveNext())
               {
                  if (propertyNames != null)
                  {
                     PropertyNameList instancePropertyNames = propertyNames.GetSubPropertyNameList(enumerator.Current.Value);
                     {
                        List<PropertyDescription> currentPropertyDescriptions = ((IDatabase)enumerator.Current.Value).Persist(instancePropertyNames);
                        propertyDescriptions.AddRange(currentPropertyDescriptions);
                     }
                  }
                  else
                  {
                     ((IDatabase)enumerator.Current.Value).Persist(null);
                  }
               }

               scope.Complete();
            }
            catch
            {
               throw;
            }
         }
         return propertyDescriptions;
      }

      public override string[] GetInstanceNames()
      {
         // Enumerates m_InstanceDictionary, so names follow that dictionary's order and come from
         // each instance's ToString, not from the keys.
         Dictionary<string, T>.Enumerator enumerator = m_InstanceDictionary.GetEnumerator();

         string[] instanceNames = new string[m_InstanceDictionary.Count];

         int index = 0;
         while (enumerator.MoveNext())
         {
            instanceNames[index] = enumerator.Current.Value.ToString();
            index++;
         }

         return instanceNames;
      }

      protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
      {
         //retrieve the service attributes
         PropertyInfo propertyInfo = null;
         instance = null;

         try
         {
            T cInstance = default(T);
            // Throws when the alternate name is null or its key is absent; the catch below turns
            // either case into a null result.
            GetInstance(alternatePropertyName, out cInstance);
            if (cInstance == null)
            {
               return null;
            }

            // Reflects on the instance's runtime type, so properties declared only on derived
            // instance types are found too.
            propertyInfo = cInstance.GetType().GetProperty(propertyName);
            instance = cInstance;
         }
         catch
         {
         }

         return propertyInfo;
      }

      /// <summary>
      /// Set the owner of each properties.
      /// </summary>
      /// <param name="propertyNames">the property names</param>
      protected virtual void SetPropertyOwner(PropertyNameList propertyNames)
      {
         // GetInstance is called outside any catch, so an alternate name that does not resolve
         // throws out of this method and out of the reload or save that called it.
         IEnumerator<PropertyName> iterator = propertyNames.GetEnumerator();

         while (iterator.MoveNext())
         {
            T instance = default(T);

            GetInstance(iterator.Current.AlternateName, out instance);
            iterator.Current.Owner = instance;
         }
      }

      /// <summary>
      /// Split alternatePropertyName to retrieve the instance
      /// </summary>
      /// <param name="alternatePropertyName">alternatePropertyName</param>
      /// <param name="instance">instance</param>
      protected virtual void GetInstance(string alternatePropertyName, out T instance)
      {
         // Stays default(T) when the name does not split into exactly one underscore pair.
         instance = default(T);

         string[] alternatePropertyNameAsSplit = null;

         // A leading slash is dropped, so "/illuminator_1.intensity" and "illuminator_1.intensity"
         // parse alike.
         if (alternatePropertyName.StartsWith("/"))
         {
            alternatePropertyName = alternatePropertyName.Remove(0, 1);
         }

         // Path-style names split on '/', all others on '.'; only the first segment names the
         // instance.
         if (alternatePropertyName.IndexOf('/') > 0)
         {
            alternatePropertyNameAsSplit = alternatePropertyName.Split(new char[] { '/' });
         }
         else
         {
            alternatePropertyNameAsSplit = alternatePropertyName.Split(new char[] { '.' });
         }

         // Example: "illuminator_1" gives ["illuminator", "1"]; a segment with no underscore, or
         // with two, returns early with no instance.
         string[] components = alternatePropertyNameAsSplit[0].Split(new char[] { '_' });

         if (components.Length != 2)
         {
            return;
         }

         string[] ids = null;

         if (components[1].Contains(":"))
         {
            ids = components[1].Split(new char[] { ':' });
         }
         else
         {
            // Without a sub-id the second part defaults to "0", so "illuminator_1" maps to key
            // "1:0", while "illuminator_2:3" maps to "2:3".
            ids = new string[2];
            ids[0] = components[1];
            ids[1] = "0";
         }

         string key = ids[0] + ":" + ids[1];
         // The Dictionary indexer throws KeyNotFoundException when no instance has this key.
         instance = m_InstanceDictionary[key];
      }

      #endregion methods
   }
}
