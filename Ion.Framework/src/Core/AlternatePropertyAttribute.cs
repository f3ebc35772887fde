/*
 * Holds a list of PropertyAttribute entries, an optional string-keyed map of nested alternates,
 * and settable identification values and flags used alongside them.
 */
using System.Collections.Generic;

namespace Ion.Framework.Core
{
    public class AlternatePropertyAttribute
    {
        public readonly List<PropertyAttribute> Attributes = new List<PropertyAttribute>();
        /// <summary>
        /// Starts null, unlike Attributes, so it has to be assigned before entries can be added.
        /// </summary>
        public Dictionary<string, AlternatePropertyAttribute> SubAlternateAttributes;


        public int BoardId { get; set; }
        public string Name { get; set; }
        public string HttpServiceName { get; set; }
        public string ServiceName { get; set; }
        public bool MustIncludeBoardId { get; set; }

        public bool IsInstance { get; set; }
    }
}
