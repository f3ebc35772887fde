using System;
using System.Collections.Generic;

namespace Ion.Framework.Http
{
    /// <summary>
    /// One named input of a request (query string or form field) with its values; a name sent
    /// several times keeps every value, in order.
    /// </summary>
    public class HttpInputItem
    {
        private readonly string m_Name;
        private readonly List<string> m_Values = new List<string>();

        public HttpInputItem(string name, string value)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            m_Name = name;
            if (value != null)
                m_Values.Add(value);
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The first value; null when the item has none.
        /// </summary>
        public string Value
        {
            get { return m_Values.Count > 0 ? m_Values[0] : null; }
        }

        public IList<string> Values
        {
            get { return m_Values.AsReadOnly(); }
        }

        public void Add(string value)
        {
            if (value != null)
                m_Values.Add(value);
        }

        /// <summary>
        /// The values separated by commas.
        /// </summary>
        public override string ToString()
        {
            return string.Join(",", m_Values);
        }
    }
}
