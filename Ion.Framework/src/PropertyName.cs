using System;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Framework
{
    /// <summary>
    /// Stores a property name and its include equivalent alternate name.
    /// </summary>
    [Serializable]
    public class PropertyName
    {
        private string m_PropertyName;
        private string m_AlternatePropertyName;
        private bool m_IncludePossibleValues;
        private bool m_IncludeMeasuringUnits;
        private object m_Owner;
        private int m_BoardId;

        /// <summary>
        /// Create a new instance of PropertyName
        /// </summary>
        /// <param name="propertyName">Property name</param>
        public PropertyName(string propertyName)
        {
            // Null or empty input leaves the name null, not empty.
            if (propertyName != null && propertyName != "")
            {
                m_PropertyName = propertyName;
            }
        }

        /// <summary>
        /// Create a new instance of PropertyName
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="alternatePropertyName">An alternate interface name</param>
        public PropertyName(string propertyName, string alternatePropertyName)
        {
            if (propertyName != null && propertyName != "")
            {
                m_PropertyName = propertyName;
            }

            // Alternate names may embed a board id between ':' and the next '.', e.g. "dev:2.gain"
            // yields 2 and "dev:*.gain" yields -1 for every board.
            if (alternatePropertyName != null && alternatePropertyName != string.Empty)
            {
                m_AlternatePropertyName = alternatePropertyName;

                int boardIdTermCharIdx = m_AlternatePropertyName.IndexOf(':');

                if (boardIdTermCharIdx >= 0)
                {
                    // If no '.' follows the ':', IndexOf returns -1 and the computed length goes
                    // negative, so Substring throws.
                    string boardIdTerm = m_AlternatePropertyName.Substring(boardIdTermCharIdx + 1,
                        m_AlternatePropertyName.IndexOf('.', boardIdTermCharIdx) - boardIdTermCharIdx - 1);

                    if (string.Compare(boardIdTerm, "*") == 0)
                    {
                        m_BoardId = -1;
                    }
                    else
                    {
                        // A term that does not parse, such as "dev:x.gain", leaves board id 0
                        // because TryParse writes 0 on failure.
                        int.TryParse(boardIdTerm, out m_BoardId);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the property name
        /// </summary>
        public string Name
        {
            get { return m_PropertyName; }
        }

        /// <summary>
        /// Gets this property's alternate name.
        /// </summary>
        public string AlternateName
        {
            get { return m_AlternatePropertyName; }
        }

        /// <summary>
        /// Obtains or sets whether a PropertyAttribute should include
        /// the possible value while returning a PropertyDescription.
        /// </summary>
        public bool IncludePossibleValues
        {
            get { return m_IncludePossibleValues; }
            set { m_IncludePossibleValues = value; }
        }

        /// <summary>
        /// Obtains or sets whether a PropertyAttribute should include
        /// the measuring units while returning a PropertyDescription.
        /// 'Measuring units' is associated with PropertyAttribute.
        /// </summary>
        public bool IncludeMeasuringUnits
        {
            get { return m_IncludeMeasuringUnits; }
            set { m_IncludeMeasuringUnits = value; }
        }

        /// <summary>
        /// Gets or sets the owner of the property.
        /// </summary>
        public object Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }

        /// <summary>
        /// Gets the board id associated with the PropertyName
        /// </summary>
        public int BoardId
        {
            get { return m_BoardId; }
        }
    }
    
    /// <summary>
    /// A collection of properties with consideration of owner
    /// and include flags.
    /// </summary>
    [Serializable]
    public class PropertyNameList
    {
        private List<PropertyName> m_PropertyNames = new List<PropertyName>();

        /// <summary>
        /// Create a new instance of PropertyNameList.
        /// </summary>
        public PropertyNameList()
        {
        }

        /// <summary>
        /// Create a new instance of PropertyNameList.  Each property will not have
        /// an owner or alternate name.
        /// </summary>
        /// <param name="propertyNames">A set of property names.</param>
        public PropertyNameList(params string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
            {
                m_PropertyNames.Add(new PropertyName(propertyName));
            }
        }

        /// <summary>
        /// Adds a property to the list.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <returns>Returns the added property</returns>
        public PropertyName AddPropertyName(string propertyName)
        {
            PropertyName property = new PropertyName(propertyName);
            m_PropertyNames.Add(property);
            return property;
        }

        /// <summary>
        /// Adds a property to the list.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="alternatePropertyName">Alternate property name</param>
        /// <returns>Returns the added property</returns>
        public PropertyName AddPropertyName(string propertyName, string alternatePropertyName)
        {
            PropertyName property = new PropertyName(propertyName, alternatePropertyName);
            m_PropertyNames.Add(property);
            return property;
        }

        /// <summary>
        /// Gets a subset of the current list whose property owner 
        /// matches a given owner.
        /// </summary>
        /// <param name="owner">A property name's owner</param>
        /// <returns>Returns subset of PropertyNames</returns>
        public PropertyNameList GetSubPropertyNameList(object owner)
        {
            PropertyNameList subPropertyNameList = new PropertyNameList();
            // A null owner returns an empty list rather than matching properties without owners.
            if (owner != null)
            {
                foreach (PropertyName property in m_PropertyNames)
                {
                    // Matching uses the owner's Equals, so reference identity applies unless the
                    // owner type overrides it.
                    if (property.Owner != null && property.Owner.Equals(owner) == true)
                    {
                        // The subset shares the same PropertyName objects, so changing flags or
                        // owner on an item affects both lists.
                        subPropertyNameList.m_PropertyNames.Add(property);
                    }
                }
            }

            return subPropertyNameList;
        }

        /// <summary>
        /// Gets the number of properties in the collection.
        /// </summary>
        public int Count
        {
            get { return m_PropertyNames.Count; }
        }

        /// <summary>
        /// Gets an enumerablee list of properties.
        /// </summary>
        /// <returns>Returns an enumerable list of properties.</returns>
        public List<PropertyName>.Enumerator GetEnumerator()
        {
            return m_PropertyNames.GetEnumerator();
        }

        /// <summary>
        /// Gets the set of property names.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                string[] propertyNames = new string[m_PropertyNames.Count];
                
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    propertyNames[i] = m_PropertyNames[i].Name;
                }

                return propertyNames;
            }
        }

        /// <summary>
        /// Gets the set of alternate property names.
        /// </summary>
        public string[] AlternatePropertyNames
        {
            get
            {
                string[] propertyNames = new string[m_PropertyNames.Count];

                for (int i = 0; i < propertyNames.Length; i++)
                {
                    // Entries added without an alternate name produce null, so the array keeps one
                    // slot per property with positions aligned to PropertyNames.
                    propertyNames[i] = m_PropertyNames[i].AlternateName;
                }

                return propertyNames;
            }
        }

        /// <summary>
        /// Gets a property from the collection by name.
        /// </summary>
        /// <param name="name">Property name</param>
        /// <returns>Returns a given property by name</returns>
        public PropertyName this[string name]
        {
            get
            {
                PropertyName theProperty = null;

                foreach (PropertyName property in m_PropertyNames)
                {
                    // Comparison is case-sensitive and the first match wins when names repeat;
                    // null is returned when nothing matches.
                    if (string.Compare(property.Name, name, false) == 0)
                    {
                        theProperty = property;
                        break;
                    }
                }

                return theProperty;
            }
        }

        /// <summary>
        /// Removes every property of that name (case-sensitive) from the list.
        /// </summary>
        /// <returns>Whether a property was removed</returns>
        public bool RemovePropertyName(string name)
        {
            return m_PropertyNames.RemoveAll(property => string.Compare(property.Name, name, false) == 0) > 0;
        }
    }
}
