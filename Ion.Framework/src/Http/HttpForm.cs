using System;
using System.Collections;
using System.Collections.Generic;

namespace Ion.Framework.Http
{
    /// <summary>
    /// The decoded form of a request: its fields, by name (compared ignoring case), and its
    /// uploaded files.
    /// </summary>
    public class HttpForm : IHttpInput
    {
        /// <summary>
        /// A form without fields or files, returned when a body cannot be decoded.
        /// </summary>
        public static readonly HttpForm EmptyForm = new HttpForm(true);

        private readonly Dictionary<string, HttpInputItem> m_Items = new Dictionary<string, HttpInputItem>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> m_Order = new List<string>();
        private readonly Dictionary<string, HttpFile> m_Files = new Dictionary<string, HttpFile>(StringComparer.OrdinalIgnoreCase);
        private readonly bool m_ReadOnly;

        public HttpForm()
        {
        }

        private HttpForm(bool readOnly)
        {
            m_ReadOnly = readOnly;
        }

        /// <summary>
        /// Adds a field value; a name added again gets one more value.
        /// </summary>
        public void Add(string name, string value)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            CheckWritable();

            HttpInputItem item;
            if (m_Items.TryGetValue(name, out item))
            {
                item.Add(value);
            }
            else
            {
                m_Items[name] = new HttpInputItem(name, value);
                m_Order.Add(name);
            }
        }

        /// <summary>
        /// The field of that name; null when the form has none.
        /// </summary>
        public HttpInputItem this[string name]
        {
            get
            {
                HttpInputItem item;
                return name != null && m_Items.TryGetValue(name, out item) ? item : null;
            }
        }

        public bool Contains(string name)
        {
            return name != null && m_Items.ContainsKey(name);
        }

        public string[] AllKeys
        {
            get { return m_Order.ToArray(); }
        }

        public void AddFile(HttpFile file)
        {
            if (file == null)
                throw new ArgumentNullException("file");
            CheckWritable();
            m_Files[file.Name] = file;
        }

        /// <summary>
        /// The uploaded file of that field name; null when there is none.
        /// </summary>
        public HttpFile GetFile(string name)
        {
            HttpFile file;
            return name != null && m_Files.TryGetValue(name, out file) ? file : null;
        }

        /// <summary>
        /// The field names of the uploaded files.
        /// </summary>
        public string[] GetFiles()
        {
            return new List<string>(m_Files.Keys).ToArray();
        }

        public bool ContainsFile(string name)
        {
            return name != null && m_Files.ContainsKey(name);
        }

        public IEnumerable<HttpFile> Files
        {
            get { return m_Files.Values; }
        }

        public IEnumerator<HttpInputItem> GetEnumerator()
        {
            foreach (string name in m_Order)
            {
                yield return m_Items[name];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void CheckWritable()
        {
            if (m_ReadOnly)
                throw new InvalidOperationException("The empty form cannot be changed.");
        }
    }
}
