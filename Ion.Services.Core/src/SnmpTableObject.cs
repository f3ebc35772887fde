using System.Collections.Generic;

using Lextm.SharpSnmpLib.Pipeline;

namespace Ion.Services.Core
{
    /// <summary>
    /// SNMP table object derived from TableObject
    /// </summary>
    public sealed class SnmpTableObject : TableObject
    {
        /// <summary>
        /// Columns are kept in insertion order until Sort is called; duplicates are not rejected.
        /// </summary>
        readonly List<ScalarObject> m_Objects = new List<ScalarObject>();

        /// <summary>
        /// Constructor
        /// </summary>
        public SnmpTableObject()
        {
        }

        /// <summary>
        /// Add a column to the SNMP table
        /// </summary>
        /// <param name="obj">column to add</param>
        public void Add(ScalarObject obj)
        {
            m_Objects.Add(obj);
        }

        /// <summary>
        /// Orders the columns by their object identifiers, as SNMP walks expect. Call it after the
        /// last Add, since Add appends in call order and never re-sorts.
        /// </summary>
        public void Sort()
        {
            m_Objects.Sort(delegate(ScalarObject obj1, ScalarObject obj2) { return obj1.Id.Compare(obj2.Id); });
        }

        protected override IEnumerable<ScalarObject> Objects => m_Objects;
    }
}
