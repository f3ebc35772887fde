/*
 * Lets a description attribute hold a resource key and resolve it, on the first read of
 * Description, to the localized string from the given resources type. The static ResourceManager
 * and Culture properties of that type are found by reflection.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;

namespace Ion.Framework.Helpers
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        //---Attributes---
        private readonly Type m_ResType;

        private bool m_IsLocalized;

        public LocalizableDescriptionAttribute(string description, Type resourcesType) : base(description)
        {
            m_ResType = resourcesType;
        }

        public override string Description
        {
            get
            {
                // The flag is set only after both reflection lookups return, so a successful
                // lookup runs once per attribute instance. When no ResourceManager is obtained,
                // the key itself stays as the description.
                if (!m_IsLocalized)
                {
                    ResourceManager resman = m_ResType.InvokeMember("ResourceManager",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty,
                        null, null, new Object[] { }) as ResourceManager;

                    CultureInfo culture = m_ResType.InvokeMember("Culture",
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty,
                        null, null, new Object[] { }) as CultureInfo;

                    m_IsLocalized = true;
                    // GetString returns null for an unknown key, and that null then replaces the
                    // description.
                    if (resman != null)
                        DescriptionValue = resman.GetString(DescriptionValue, culture);
                }
                return DescriptionValue;
            }
        }
    }
}
