using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    /// <summary>
    /// Properties of one media object gathered from a multiple set: the descriptions received for
    /// it, and the names of those that were applied and must be pushed to the hardware.
    /// </summary>
    public abstract class MediaObjects : IMediaObjects
    {
        private readonly List<PropertyDescription> m_PropertyDescriptions = new List<PropertyDescription>();
        private PropertyNameList m_PropertyNames;

        /// <summary>
        /// Instance the properties are addressed to, e.g. "1:0" or "1:0.videosource_1".
        /// </summary>
        public string InstanceName { get; set; }

        public void AddPropDesc(PropertyDescription propDesc)
        {
            m_PropertyDescriptions.Add(propDesc);
        }

        /// <summary>
        /// Returns the description of the named property, or null when none was received.
        /// </summary>
        public PropertyDescription GetPropDesc(string name)
        {
            return m_PropertyDescriptions.Find(pd => string.Compare(pd.Name, name, true) == 0);
        }

        public IEnumerator<PropertyDescription> GetPropertyDescEnumerator()
        {
            return m_PropertyDescriptions.GetEnumerator();
        }

        public void AddPropertyName(string propertyName, string alternateName)
        {
            if (m_PropertyNames == null)
            {
                m_PropertyNames = new PropertyNameList();
            }
            m_PropertyNames.AddPropertyName(propertyName, alternateName);
        }

        /// <summary>
        /// Returns the names applied so far, or null when none was.
        /// </summary>
        public PropertyNameList GetPropertyNameList()
        {
            return m_PropertyNames;
        }
    }

    /// <summary>
    /// Properties of a multiple set sorted by input id, then by instance name.
    /// </summary>
    public class SortedPropList : SortedList<int, Dictionary<string, MediaObjects>>
    {
    }
}
