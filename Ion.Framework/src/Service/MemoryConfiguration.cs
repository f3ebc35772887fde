/*
 * Keeps configuration values in memory only: the string indexer reads and writes a dictionary,
 * while Export, Refresh, Persist, Remove, Enlist, CopyConfigurationAttributes and the encryption
 * methods do no storage work and return fixed results. CreateNewFromTemplate is the one path that
 * loads data, by having a stored template Configuration copy its attributes into a fresh instance.
 * PropertyChanged subscriptions are kept and raised only through OnPropertyChanged; the indexer
 * setter does not raise them.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.ComponentModel;

namespace Ion.Framework.Service
{
	// This class implements an in-memory persistable storage for configuration and state.
    public class MemoryConfiguration : IConfiguration
    {
		///
		/// @InitTag: CONFIGURATION.HEADER
		/// Header object.
		/// 
        #region Private attributes
        private PropertyChangedEventHandler m_PropertyChanged;
        private PropertyChangedEventHandler m_ReloadPropertyChanged;
        #endregion

        #region Private attributes
        private string m_UniqueId = "";
        /// <summary>
        /// Uses the default string comparer, so names are case-sensitive: "Enabled" and "enabled"
        /// are separate entries.
        /// </summary>
        private Dictionary<string, Object> m_NameValueCache = new Dictionary<string, Object>();
        #endregion

        #region Constructors
        public MemoryConfiguration(int id)
		{
			// Stored as decimal text; DataObject's shorter constructors pass 0, giving "0", and
			// DataObject.Id converts it back with Convert.ToInt32.
			m_UniqueId = id.ToString();
		}
        #endregion

        #region Public methods
		// Creates a new in-memory configuration from a stored template.
		public static IConfiguration CreateNewFromTemplate(string uniqueId, string uniqueIdTemplate, string serviceType, Type configurationType)
		{
			Configuration configurationTemplate = Configuration.Retrieve(uniqueIdTemplate, serviceType, configurationType, false);

			// If no template is found under uniqueIdTemplate, the result is null, not an empty
			// configuration.
			if (configurationTemplate == null)
			{
				return null;
			}
			else
			{
				// uniqueId must parse as an Int32 because the constructor takes a number; "12"
				// round-trips to UniqueId "12".
				MemoryConfiguration configuration = new MemoryConfiguration(Convert.ToInt32(uniqueId));

				configurationTemplate.CopyConfigurationAttributes(configuration);

				return configuration;
			}
		}

        public Object this[string name]
        {
            get
            {
                // An unset name reads as null, so DataObject.BoardId falls back to 0 and
                // Convert.ToBoolean(null) gives false for IsInternal and Enabled.
                if (m_NameValueCache.ContainsKey(name))
                {
                    return m_NameValueCache[name];
                }
                
                return null;
            }

            set
            {
                m_NameValueCache[name] = value;
            }
        }

        public string UniqueId
        {
            get
            {
                return m_UniqueId;
            }
        }

        public void Export(StreamWriter writer, Boolean memory)
        {
			
        }

        /// <summary>
        /// Returns null rather than a status list, and DataObject.Refresh returns that null at
        /// once.
        /// </summary>
        public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            return null;
        }

        public List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return null;
        }

        public void Persist()
        {
        }

        public void Persist(bool force)
        {
        }

        public Boolean Remove()
        {
            return true;
        }

        public Boolean Enlist(Boolean automaticSave)
        {
            return true;
        }

        public void CopyConfigurationAttributes(IConfiguration target)
        {

        }

		public Boolean IsEncrypted(String name)
		{
			return false;
		}

		public void SetEncrypted(String name)
		{

		}

		public event PropertyChangedEventHandler PropertyChanged 
		{
			add
			{ 
				m_PropertyChanged += value;
			}
			remove 
			{
				m_PropertyChanged -= value;
			}
		}

		public event PropertyChangedEventHandler ReloadPropertyChanged
		{
			add
			{
				m_ReloadPropertyChanged += value;
			}
			remove
			{
				m_ReloadPropertyChanged -= value;
			}
		}

		#endregion

		#region PropertyChanged event handler
		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (m_PropertyChanged != null)
			{
				m_PropertyChanged(this, e);
			}
		}
		#endregion
    }
}
