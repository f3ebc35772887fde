/*
 * Lets a property carry, once or several times, a browsable flag, a display name and a
 * description, which the single constructor stores as given in private fields.
 */
using System;

namespace Ion.Framework
{
        [Serializable, AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
        public class ActionPropertyAttribute : Attribute
        {
            string m_displayName = string.Empty;
            string m_description = string.Empty;
            bool m_browsable = true;

            public ActionPropertyAttribute(Boolean browsable, String displayName, String description)
            {
                m_displayName = displayName;
                m_description = description;
                m_browsable = browsable;
            }
        }
}
