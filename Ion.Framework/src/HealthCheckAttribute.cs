/*
 * Describes one health check entry: an identifier, a description, a category, an optional
 * sub-category and an initial state, all read-only once built. Each constructor fills more of
 * these than the last, and the four- and five-argument forms chain to shorter ones before adding
 * the sub-category.
 */
using System;

namespace Ion.Framework
{
    public class HealthCheckAttribute : Attribute
    {
        String m_Identifier;
        string m_Category = string.Empty;
        string m_Description = string.Empty;
        /// <summary>
        /// Left at the enum's default (zero) value by every constructor except the two that take a
        /// state.
        /// </summary>
        HealthCheckState m_State;

        public HealthCheckAttribute()
        {
        }

        public HealthCheckAttribute(String identifier, String category)
        {
            m_Identifier = identifier;
            m_Category = category;
        }

        public HealthCheckAttribute(String identifier, String description, String category)
        {
            m_Identifier = identifier;
            m_Description = description;
            m_Category = category;
        }

        public HealthCheckAttribute(String identifier, String description, String category, HealthCheckState state)
        {
            m_Identifier = identifier;
            m_Description = description;
            m_Category = category;
            m_State = state;
        }

        /// <summary>
        /// The service's health entry as the services declare it: its name, and the group it is
        /// shown in (groupQualifier, with groupQualifierDisplayName as the group's name).
        /// </summary>
        public HealthCheckAttribute(String identifier, String displayName, String groupQualifier, String groupQualifierDisplayName)
            : this(identifier, displayName, groupQualifier)
        {
            // Field initializers run before any constructor body, so the empty default below is
            // already in place and this overrides it. Through the three-string constructor,
            // displayName lands in Description and groupQualifier in Category.
            m_SubCategory = groupQualifierDisplayName;
        }

        public HealthCheckAttribute(String identifier, String displayName, String groupQualifier, String groupQualifierDisplayName, HealthCheckState state)
            : this(identifier, displayName, groupQualifier, state)
        {
            m_SubCategory = groupQualifierDisplayName;
        }

        /// <summary>
        /// Name of the group (Category) the entry is shown in.
        /// </summary>
        public String SubCategory
        {
            get { return m_SubCategory; }
        }

        /// <summary>
        /// Declared after the property but initialized to empty, so SubCategory is empty rather
        /// than null for the constructors that don't set it.
        /// </summary>
        string m_SubCategory = string.Empty;

        public String Identifier
        {
            get { return m_Identifier; }
        }

        public String Description
        {
            get { return m_Description; }
        }

        public String Category
        {
            get { return m_Category; }
        }

        public HealthCheckState State
        {
            get { return m_State; }
        }
    }
}
